/*
 * Invokes the serialized UnityEvent on each frame the named input button goes down. Awake only
 * logs a warning when no event is set.
 */
using UnityEngine;

public class OnButtonDown : MonoBehaviour {

    [SerializeField]
    private UnityEngine.Events.UnityEvent _action;

	[SerializeField]
	private string _buttonName;

    private void Awake()
    {
        if (_action == null)
        {
            Debug.LogWarning("Action for OnButtonDown not set");
        }
    }

    private void Update()
    {
		if (Input.GetButtonDown(_buttonName))
		{
			_action.Invoke();
		}
    }
}
