/// <summary>
/// What the fingers on the screen do in this frame: SLIDE while one of them moves.
/// </summary>
public enum TouchType{
	NONE,
	SLIDE,
}
