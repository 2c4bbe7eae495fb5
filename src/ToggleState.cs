/// <summary>
/// On/off state whose members map to 0 and 1.
/// </summary>
public enum ToggleState{
	OFF = 0,
	ON = 1,
}
