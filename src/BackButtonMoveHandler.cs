/*
 * Handles UI navigation on its object: a rightward move gives selection to the assigned canvas
 * object, and other directions do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BackButtonMoveHandler : MonoBehaviour, IMoveHandler
{
    public GameObject canvas;

    public void OnMove(AxisEventData eventData)
    {
        if (eventData.moveDir == MoveDirection.Right)
        {
            EventSystem.current.SetSelectedGameObject(canvas);
        }
    }
}
