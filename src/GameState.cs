/// <summary>
/// Three states a game can be in: Start, End and Normal.
/// </summary>
public enum GameState {
	Start, End, Normal
}
