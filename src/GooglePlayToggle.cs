using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class GooglePlayToggle : MonoBehaviour
{
	[SerializeField] private Toggle _toggle;
	
	void Start()
	{
		this._toggle.onValueChanged.AddListener(ToggleValueHasChanged);
		
		this._toggle.isOn = PlayGameServices.isSignedIn();
	}
	
	void OnDestroy()
	{
		this._toggle.onValueChanged.RemoveListener(ToggleValueHasChanged);
	}
	
	private void ToggleValueHasChanged(bool value)
	{
		if (value) { GooglePlayManager.Instance.ForceAuthentication(); } else { GooglePlayManager.Instance.ForceSignout(); }
	}
}
