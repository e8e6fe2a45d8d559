/*
 * Trigger collider that registers with TutorialTriggerManager on Start. When a collider on one of
 * the player layers enters it, it raises its event and passes itself.
 */
using System;
using UnityEngine;

public class TutorialTrigger : MonoBehaviour
{
    public string _ID;
    public LayerMask _playerLayerMask;

    public event Action<TutorialTrigger> TutorialTriggerWasHitByPlayerEvent;

    void Awake ()
    {
		
	}

    void Start()
    {
        Singleton<TutorialTriggerManager>.Instance.RegisterTrigger(this);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Only objects whose layer is in _playerLayerMask count.
        bool collidedWithPlayer = _playerLayerMask.ContainsLayer(col.gameObject.layer);

        if (collidedWithPlayer)
        {
            if (TutorialTriggerWasHitByPlayerEvent != null)
            {
                TutorialTriggerWasHitByPlayerEvent(this);
            }
        }
    }
}
