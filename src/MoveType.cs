/// <summary>
/// Three move kinds, numbered 0 to 2 in the order declared.
/// </summary>
public enum MoveType {
	finishMove, mapMove, isMove
}
