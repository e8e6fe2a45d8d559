/// <summary>
/// Setup keeps the world and level numbers in static fields, so they outlast scene loads and any
/// instance. GameplayManager reads them through Instance.
/// </summary>
public class MainGameSetup : Singleton<MainGameSetup>
{
    private static int _worldNum;
    private static int _levelNum;

    public int WorldNum
    {
        get { return _worldNum; }
    }

    public int LevelNum
    {
        get { return _levelNum; }
    }

    public static void Setup(int worldNum, int levelNum)
    {
        _worldNum = worldNum;
        _levelNum = levelNum;
    }
}
