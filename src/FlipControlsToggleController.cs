/*
 * Start copies the FlipControls setting into the toggle, and ToggleValueHasChanged copies the
 * toggle's state back.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlipControlsToggleController : MonoBehaviour
{
	[SerializeField] private Toggle _toggle;
	
	void Start()
	{
		this._toggle.isOn = LocalSettings.FlipControls;
	}
	
	public void ToggleValueHasChanged()
	{
		LocalSettings.FlipControls = _toggle.isOn;
	}
}
