using UnityEngine;

public class BonusIndicatorManager : MonoBehaviour
{
    public GameObject _bonusIndicatorPrefab;

    bool _sideSwitch;

    void Awake()
    {
    }

    public void ShowBonus(string text, Color color)
    {
        GameObject goBonusIndicator = _bonusIndicatorPrefab.Spawn();
        goBonusIndicator.transform.SetParent(transform, false);
        goBonusIndicator.transform.localEulerAngles = new Vector3(0f, 0f, _sideSwitch ? Random.Range(-4f, 0f) : Random.Range(0f, 4f));
        _sideSwitch = !_sideSwitch;
    }
}
