/*
 * Carries the hint to show, and the scene to load after it, into the hint menu scene. The values
 * are static, so Setup can be called before any instance exists, and the instance properties read
 * them later.
 */
using UnityEngine;

public class HintMenuSetup : Singleton<HintMenuSetup>
{
    #region inspector members

    [SerializeField]
    private HintsManager.HintsEnum _testHint = HintsManager.HintsEnum.None;

    #endregion

    #region vars

    static HintsManager.HintsEnum _hint;

    public HintsManager.HintsEnum Hint
    {
        get { return _hint; }
    }

    static string _nextSceneName;

    public string NextSceneName
    {
        get { return _nextSceneName; }
    }

    #endregion

    #region methods

    // Use this for initialization
    void Awake()
    {
        // A test hint set in the inspector overrides the static values when this object wakes, and
        // leaves the next scene name empty.
        if (_testHint != HintsManager.HintsEnum.None)
        {
            Debug.LogWarning("Using test setup.");

            Setup(_testHint, string.Empty);
        }

    }

    #endregion


    static public void Setup(HintsManager.HintsEnum hint, string nextSceneName)
    {
        _hint = hint;
        _nextSceneName = nextSceneName;
    }
}
