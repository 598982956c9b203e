/// <summary>
/// Names the General and UI camera roles, numbered from one with no zero member.
/// </summary>
public enum CameraType
{
    General = 1,
    UI = 2
}
