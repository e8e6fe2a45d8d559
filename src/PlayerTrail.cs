/*
 * Clears the trail whenever the player controller reports a teleport, deferring the trail's reset
 * until the end of that frame through a coroutine.
 */
using UnityEngine;
using System.Collections;


public class PlayerTrail : MonoBehaviour {
	public HMTrail _trail;

	public PlayerController _playerController;



	void Awake () {

	}

	void Start() {
		_playerController.PlayerDidTeleportEvent += () => {
			ResetTrail();
		};
	}

    private void ResetTrail() {
        base.StartCoroutine(this.ResetTrailCoroutine());
    }

    private IEnumerator ResetTrailCoroutine() {
        yield return new WaitForEndOfFrame();
        this._trail.ResetTrail();
    }
}
