/*
 * Persistent owner of the game's data. Awake loads the static level layout from Resources and the
 * player's progress from a file under persistentDataPath, falling back to an empty record. It also
 * subscribes to a cloud sync event that replaces progress with any data it can deserialize.
 * Progress is written back on pause, on quit or on Save, and ResetProgress deletes the file and
 * starts fresh. Accessors route world and level indexes into the current player's records, whose
 * level arrays grow on demand, and into the static arrays, which do not grow.
 */
using UnityEngine;
using System.IO;

using System;
using Object = UnityEngine.Object;

using System.Xml.Serialization;


using System.Security;
using System.Security.Cryptography;

public class GameDataManager : PersistentSingleton<GameDataManager>
{
    private const string kGameStaticDataFileName = "GameStaticData";

    private const string kGameDynamicDataFileName = "GameDynamicData.dat";
    private const string kGameDynamicDataKey = "GameDynamicData";

    #region fields

    private GameStaticData _gameStaticData;
    private GameDynamicData _gameDynamicData;
    #endregion
    #region properties

    public GameStaticData GameStaticData
    {
        get { return _gameStaticData; }
    }

    public GameDynamicData GameDynamicData
    {
        get { return _gameDynamicData; }
    }

    public int LastPlayedLevelNumForCurrentPlayer
    {
        get { return _gameDynamicData.CurrentPlayerData.LastPlayedLevelNum; }
    }

    public int LastPlayedWorldNumForCurrentPlayer
    {
        get { return _gameDynamicData.CurrentPlayerData.LastPlayedWorldNum; }
    }

    public int NumberOfWorlds
    {
        get { return _gameStaticData.Worlds.Length; }
    }
    #endregion

    void Awake()
    {
        // This is an explicit cast: a resource of another type throws, while a missing one leaves
        // null, and later static lookups then fail.
        _gameStaticData = (GameStaticData)Resources.Load(kGameStaticDataFileName);

        _gameDynamicData = LoadGameDynamicData();

        // When loading gives null, progress starts from an empty record instead.
        if (_gameDynamicData == null)
            _gameDynamicData = new GameDynamicData();

        NorbeDor.ICloudSyncManager.Instance.ICloudSyncManagerDidReceiveNewDataEvent += HandleICloudSyncManagerDidReceiveNewDataEvent;
    }

	public override void OnDestroy()
	{
		base.OnDestroy();
	}
	
    void OnApplicationPause(bool pauseStatus)
    {
        // Saves only when pauseStatus is true, meaning the app is going into pause, and not when
        // it resumes.
        if(pauseStatus)
            SaveGameDynamicData(_gameDynamicData);
    }

    void OnApplicationQuit()
    {
        SaveGameDynamicData(_gameDynamicData);
    }

    /// <summary>
    /// Combines two records field by field. Each objective is set if either record has it, progress
    /// is the larger, and the result is finished if either is. Time is the smaller of two finished
    /// times, the finished one's time if only one is finished, or 0. For example, finished 42 with
    /// unfinished 30 gives 42, and finished 42 with finished 38 gives 38.
    /// </summary>
    public static LevelDynamicData MergeLevelDynamicData(LevelDynamicData data0, LevelDynamicData data1)
    {
        bool coins = data0.Objective(LevelDynamicData.ObjectiveEnum.Coins) || data1.Objective(LevelDynamicData.ObjectiveEnum.Coins);
        bool crystals = data0.Objective(LevelDynamicData.ObjectiveEnum.Crystals) || data1.Objective(LevelDynamicData.ObjectiveEnum.Crystals);
        bool noCamSwitch = data0.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch) || data1.Objective(LevelDynamicData.ObjectiveEnum.NoColorSwitch);

        float time = 0f;
        if (data0.IsFinished && data1.IsFinished)
            time = Mathf.Min(data0.Time, data1.Time);
        else if (data0.IsFinished && !data1.IsFinished)
            time = data0.Time;
        else if (data1.IsFinished)
            time = data1.Time;

        float progress = Math.Max(data0.Progress, data1.Progress);

        bool finished = data0.IsFinished || data1.IsFinished;
        return new LevelDynamicData(finished, progress, coins, crystals, noCamSwitch, time);
    }

    void HandleICloudSyncManagerDidReceiveNewDataEvent(byte[] data)
    {
        GameDynamicData newData = SerializationHelpers.DeserializeData<GameDynamicData>(data);
        // If the incoming bytes deserialize to null, the current data stays; otherwise it is
        // replaced wholesale, without merging.
        if (newData != null)
            _gameDynamicData = newData;
    }

    #region Public methods

    public LevelDynamicData LevelDynamicDataForCurrentPlayer(int worldNum, int levelNum)
    {
        // LevelData grows the level array and fills an empty slot, so reading an unplayed level
        // returns a new record rather than null.
        return _gameDynamicData.CurrentPlayerData.WorldData(worldNum).LevelData(levelNum);
    }

    public LevelDynamicData PresentedLevelDynamicDataForCurrentPlayer(int worldNum, int levelNum)
    {
        return _gameDynamicData.CurrentPlayerData.WorldData(worldNum).PresentedLevelData(levelNum);
    }

    public WorldDynamicData WorldDynamicDataForCurrenctPlayer(int worldNum)
    {
        return _gameDynamicData.CurrentPlayerData.WorldData(worldNum);
    }

    public WorldStaticData WorldStaticData(int worldNum)
    {
        // Static lookups index the asset arrays directly, so an out-of-range world or level
        // throws.
        return _gameStaticData.Worlds[worldNum];
    }

    public LevelStaticData LevelStaticData(int worlNum, int levelNum)
    {
        return _gameStaticData.Worlds[worlNum].Levels[levelNum];
    }

    public void SetLevelDynamicDataForCurrentPlayer(int worldNum, int levelNum, LevelDynamicData data)
    {
        _gameDynamicData.CurrentPlayerData.WorldData(worldNum).SetLevelData(levelNum, data);
    }

    public void SetPresentedLevelDynamicDataForCurrentPlayer(int worldNum, int levelNum, LevelDynamicData data)
    {
        _gameDynamicData.CurrentPlayerData.WorldData(worldNum).SetPresentedLevelData(levelNum, data);
    }

    public void SetLastPlayedLevelForCurrentPlayer(int worldNum, int levelNum)
    {
        _gameDynamicData.CurrentPlayerData.SetLastPlayedLevel(worldNum, levelNum);
    }

    public void ResetProgress()
    {
        string path = Application.persistentDataPath + "/" + kGameDynamicDataFileName;
        // File.Delete does not throw when the file is absent, so a reset with no save file still
        // works.
        File.Delete(path);
        _gameDynamicData = new GameDynamicData();
    }

    public void Save()
    {
        SaveGameDynamicData(_gameDynamicData);
    }

    private static void SaveGameDynamicData(GameDynamicData gameDynamicData)
    {
        // Save, pause and quit all overwrite the same path that Awake reads from.
        SerializationHelpers.SerializeObjectToFile<GameDynamicData>(Application.persistentDataPath + "/" + kGameDynamicDataFileName, gameDynamicData);
    }

    private static GameDynamicData LoadGameDynamicData()
    {
        return SerializationHelpers.DeserializeDataFromFile<GameDynamicData>(Application.persistentDataPath + "/" + kGameDynamicDataFileName);
    }

    #endregion
}
