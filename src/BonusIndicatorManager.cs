/*
 * Spawns bonus indicators from a prefab under this transform, each with its own text and color.
 */
using UnityEngine;
using UnityEngine.UI;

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
        Text bonusText = goBonusIndicator.GetComponentInChildren<Text>();
        bonusText.text = text;
        bonusText.color = color;
        // The tilt alternates sides: one call gets a random -4 to 0 degrees, the next 0 to 4, so
        // consecutive indicators lean opposite ways.
        goBonusIndicator.transform.localEulerAngles = new Vector3(0f, 0f, _sideSwitch ? Random.Range(-4f, 0f) : Random.Range(0f, 4f));
        _sideSwitch = !_sideSwitch;
    }
}
