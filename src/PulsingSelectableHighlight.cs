/*
 * Scales the object to 1.5 on x and y when selected, and sets the scale back to exactly 1 on
 * deselect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PulsingSelectableHighlight : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    public void OnSelect(BaseEventData eventData)
    {
        transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
