/*
 * Carries a finished run into the level-complete scene through static properties, which persist
 * across scene loads. Setup fills them, and LevelCompleteController reads them. With the test flag
 * set in the inspector, Awake fills the same statics from serialized fields and also stores new
 * level data for the current player, so the scene can run on its own. OnDestroy clears _isSet, so
 * each visit needs a fresh Setup call, or Awake logs a warning and the previous values remain.
 */
using UnityEngine;

public class LevelCompleteSetup : MonoBehaviour
{
    [SerializeField] private bool _useTestSetup = false;
    [SerializeField] private int _worldNum = 0;
    [SerializeField] private int _levelNum = 0;
    [SerializeField] private float _time = 0;
    [SerializeField] private int _pickedCoinsCount = 0;
    [SerializeField] private int _totalCoins = 0;
    [SerializeField] private int _pickedCrystalsCount = 0;
    [SerializeField] private int _totalCrystals = 0;

    /// <summary>
    /// The "New" fields become the current player's stored level data, and the "Old" fields become
    /// the snapshot from before the run; the controller compares the two.
    /// </summary>
    [SerializeField][Header("New")] private bool _newFinished = false;
    [SerializeField] private float _newProgress = 0;
    [SerializeField] private bool _newCoinsObjective = false;
    [SerializeField] private bool _newCrystalsObjective = false;
    [SerializeField] private bool _newNoColorSwitchObjective = false;
    [SerializeField] private float _newTime = 0;

    [SerializeField][Header("Old")] private bool _oldFinished = false;
    [SerializeField] private float _oldProgress = 0;
    [SerializeField] private bool _oldCoinsObjective = false;
    [SerializeField] private bool _oldCrystalsObjective = false;
    [SerializeField] private bool _oldNoColorSwitchObjective = false;
    [SerializeField] private float _oldTime = 0;

    /// <summary>
    /// Static, so a Setup call made before this component exists is seen by its Awake.
    /// </summary>
    private static bool _isSet = false;

    public bool UseTestSetup { get { return _useTestSetup; } }
    /// <summary>
    /// Set only by the test path and not reset in this class.
    /// </summary>
    public static bool IsUsingTestSetup { get; private set; }

    public static LevelDynamicData OldLevelDynamicData { get; private set; }
    public static int WorldNum { get; private set; }
    public static int LevelNum { get; private set; }
    public static float Time { get; private set; }
    public static int PickedCoinsCount { get; private set; }
    public static int TotalCoins { get; private set; }
    public static int PickedCrystalsCount { get; private set; }
    public static int TotalCrystals { get; private set; }

    public static void Setup(int worldNum, int levelNum, float time, int pickedCoinsCount, int totalCoins, int pickedCrystalsCount, int totalCrystals, LevelDynamicData oldLevelDynamicData)
    {
        WorldNum = worldNum;
        LevelNum = levelNum;
        Time = time;
        PickedCoinsCount = pickedCoinsCount;
        TotalCoins = totalCoins;
        PickedCrystalsCount = pickedCrystalsCount;
        TotalCrystals = totalCrystals;
        OldLevelDynamicData = oldLevelDynamicData;
        _isSet = true;
    }

    void Awake()
    {
        if (_useTestSetup)
        {
            Debug.LogWarning("Using test setup");
            IsUsingTestSetup = true;

            WorldNum = _worldNum;
            LevelNum = _levelNum;
            Time = _time;
            PickedCoinsCount = _pickedCoinsCount;
            TotalCoins = _totalCoins;
            PickedCrystalsCount = _pickedCrystalsCount;
            TotalCrystals = _totalCrystals;

            // The test path overwrites the current player's stored data for this level with the
            // "New" values.
            PersistentSingleton<GameDataManager>.Instance.SetLevelDynamicDataForCurrentPlayer(WorldNum, LevelNum, new LevelDynamicData(_newFinished, _newProgress, _newCoinsObjective, _newCrystalsObjective, _newNoColorSwitchObjective, _newTime));
            OldLevelDynamicData = new LevelDynamicData(_oldFinished, _oldProgress, _oldCoinsObjective, _oldCrystalsObjective, _oldNoColorSwitchObjective, _oldTime);
        }
        else
        {
            // Without Setup the statics keep whatever an earlier visit or test left, so only a
            // warning is logged.
            if (!_isSet) { Debug.LogWarning("LevelCompleteSetup is not set."); }
        }
    }

    private void OnDestroy()
    {
        _isSet = false;
    }
}
