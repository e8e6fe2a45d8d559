/*
 * Logs the current number of touches each time a drag event reaches this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class TouchTester : MonoBehaviour, IDragHandler {
	[SerializeField]
	private Camera _camera;

    private void Awake()
    {

    }

    public void OnDrag(PointerEventData eventData)
    {
		Debug.Log(Input.touchCount);
    }
}
