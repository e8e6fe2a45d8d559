/*
 * Registers with CheckpointManager in Start. When a collider on the player layers enters its
 * trigger, it raises its event and passes itself. In the editor it draws a sphere coloured by its
 * chameleon colour.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	public LayerMask _playerLayerMask;

	public event System.Action<Checkpoint> CheckpointWasHitByPlayerEvent;

	public ChameleonColor _chameleonColor = ChameleonColor.Blue;

    private void Awake()
    {
    }

	private void Start()
	{
		Singleton<CheckpointManager>.Instance.RegisterCheckpoint(this);
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
		if (_playerLayerMask.ContainsLayer(col.gameObject.layer))
		{
			if (CheckpointWasHitByPlayerEvent != null)
			{
				CheckpointWasHitByPlayerEvent(this);
			}
		}
    }

	private void OnDrawGizmos()
	{
		Gizmos.color = _chameleonColor == ChameleonColor.Blue ? new Color(1f, 1f, 0f) : new Color(1f, 0f, 0.5f);
		Gizmos.DrawSphere(transform.position, 0.5f);
	}
}
