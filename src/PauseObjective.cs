/*
 * Write-only view of one objective row: Completed shows the checkmark, Locked shows the lock, and
 * ObjectiveText sets the detail text, hiding it for an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseObjective : MonoBehaviour
{
	public Image _checkmarkImage;
	public Text _detailText;
	public Image _lockImage;
	
	public bool Completed { set { _checkmarkImage.enabled = value; } }
	
	public string ObjectiveText
	{
		set
		{
			if(value == string.Empty)
			{
				_detailText.enabled = false;
			}
			else
			{
				_detailText.enabled = true;
				_detailText.text = value;
			}
		}
	}
	
	public bool Locked { set { _lockImage.enabled = value; } }

	void Awake()
	{

	}
}
