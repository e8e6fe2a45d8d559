/*
 * Marks a horizontal tutorial span that starts at this transform's x and runs _width units, with
 * an ID and a time scale applied while the player is inside.
 */
using UnityEngine;

public class TutorialRegion : MonoBehaviour
{
    public string _ID;
    public float _width = 1f;
    public float _timeScale = 1f;

    void Awake()
    {

    }

    void OnDrawGizmos()
    {
        Vector3 startPoint = transform.position;
        Gizmos.DrawLine(startPoint, startPoint + new Vector3(_width, 0f, 0f));
        // Draws three lines, at y, y - 0.1 and y + 0.1; adding 0.2 undoes the first step and goes
        // one step beyond.
        startPoint.y -= 0.1f;
        Gizmos.DrawLine(startPoint, startPoint + new Vector3(_width, 0f, 0f));
        startPoint.y += 0.2f;
        Gizmos.DrawLine(startPoint, startPoint + new Vector3(_width, 0f, 0f));
    }
}
