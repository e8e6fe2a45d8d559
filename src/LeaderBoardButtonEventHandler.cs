/*
 * Redirects UI navigation away from its object. Left, right and up moves all select the event
 * system's first selected object. Left and right moves are also forwarded to that object's move
 * handler, so navigation continues from there in the same step. Start turns on Y-axis inversion in
 * the InControl input manager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LeaderBoardButtonEventHandler : MonoBehaviour, IMoveHandler
{
    void Start()
    {
        InControl.InputManager.InvertYAxis = true;
    }

    void Update()
    {

    }

    public void OnMove(AxisEventData eventData)
    {
        if (eventData.moveDir == MoveDirection.Left)
        {
            EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
            // The first selected object must carry an IMoveHandler component, or this call throws
            // on a null reference.
            EventSystem.current.firstSelectedGameObject.GetComponent<IMoveHandler>().OnMove(eventData);
        }
        else if (eventData.moveDir == MoveDirection.Right)
        {
            EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
            EventSystem.current.firstSelectedGameObject.GetComponent<IMoveHandler>().OnMove(eventData);
        }
        else if (eventData.moveDir == MoveDirection.Up)
        {
            EventSystem.current.SetSelectedGameObject(EventSystem.current.firstSelectedGameObject);
        }
    }
}
