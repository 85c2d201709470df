/// <summary>
/// A board piece's kind. Piece defaults to Taoxin, which the hearts use.
/// </summary>
public enum TargetType {
	Taoxin, Dici, Luosi
}
