/*
 * Shows what unlocks a level. A positive count shows the chameleon image and the number; zero
 * shows only the lock image.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelPanelLocked : MonoBehaviour
{
    public int ChameleonsToUnlock { set { _chameleonImageGO.SetActive(value > 0); _lockImageGO.SetActive(value == 0); _text.gameObject.SetActive(value > 0); _text.text = value.ToString(); } }


    [SerializeField]
    private Text _text;
    [SerializeField]
    private GameObject _chameleonImageGO;
    [SerializeField]
    private GameObject _lockImageGO;
}
