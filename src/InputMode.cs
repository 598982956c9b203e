/// <summary>
/// Enumerates input modes; None is the zero default value.
/// </summary>
public enum InputMode
{
	None,

	Hero,
	Menu,
	Dialogue,
}
