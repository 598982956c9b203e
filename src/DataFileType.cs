/// <summary>
/// Two data file kinds, Progress and Settings, with explicit values one and two.
/// </summary>
public enum DataFileType
{
    Progress = 1,
    Settings = 2
}
