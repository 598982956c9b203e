/// <summary>
/// Enumerates world-space reference points; values start at 1, so the default zero matches no
/// member.
/// </summary>
public enum ScreenCoordinate
{
    WorldSpaceZero = 1,
    WorldSpaceTop,
    WorldSpaceRight,
    WorldSpaceBottom,
    WorldSpaceLeft,
}
