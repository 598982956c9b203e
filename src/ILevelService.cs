/// <summary>
/// Loads levels by LevelName or restarts one, initializes preloaded data and returns the
/// PlayerController.
/// </summary>
public interface ILevelService
{
    void LoadLevel(LevelName level);
    void InitializePreloadedData();
    void RestartLevel();
    PlayerController GetPlayerController();
}
