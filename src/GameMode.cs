/// <summary>
/// Round modes, numbered as LevelPanel's mode buttons 0 to 4.
/// </summary>
public enum GameMode
{
    Kill,
    Team,
    Bomb,
    Life,
    Rescue
}
