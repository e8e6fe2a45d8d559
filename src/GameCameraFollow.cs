/*
 * Follows the player at _offset, smoothly; ResetCameraPos jumps straight there (at the start, after
 * a respawn, and when the finish effect changes the offset).
 */
using UnityEngine;

public class GameCameraFollow : MonoBehaviour
{
    public Vector3 _offset = new Vector3(0f, 0.5f, -6f);

    [SerializeField]
    private Transform _targetTransform;

    [SerializeField]
    private float _smooth = 6f;

    private void Start()
    {
        ResetCameraPos();
    }

    private void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, _targetTransform.position + _offset, Time.deltaTime * _smooth);
    }

    public void ResetCameraPos()
    {
        transform.position = _targetTransform.position + _offset;
    }
}
