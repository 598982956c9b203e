/// <summary>
/// Declares a save store of bool, int and float values keyed by Savekey and split by DataFileType,
/// kept as session data that can be loaded from disk, written to it, cleared or deleted per
/// numbered slot.
/// </summary>
public interface ISaveService
{
    void SetBool(Savekey key, bool value, DataFileType dataType, bool writeImmediately = false);
    void SetInt(Savekey key, int value, DataFileType dataType, bool writeImmediately = false);
    void SetFloat(Savekey key, float value, DataFileType dataType, bool writeImmediately = false);
    bool GetBool(Savekey key, DataFileType dataType);
    int GetInt(Savekey key, DataFileType dataType);
    float GetFloat(Savekey key, DataFileType dataType);

    /// <summary>
    /// Unlike the getters, this existence check takes no DataFileType.
    /// </summary>
    bool DoesSavekeyExist(Savekey key);

    void LoadSessionDataFromDisk(int slot, DataFileType dataType);
    void WriteSessionToDisk(int slot, DataFileType dataType);
    void WriteSessionForCurrentSlotToDisk(DataFileType dataType);

    void ClearSessionData(DataFileType dataType);
    void ClearAllSessionData();
    void DeleteDataFromDisk(int slot, DataFileType dataType);
    void DeleteAllDataFromDisk();
}
