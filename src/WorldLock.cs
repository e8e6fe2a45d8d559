/*
 * Enables the unlock animation on request and, when it reports finishing, runs the stored callback
 * once and destroys the lock object.
 */
using System;
using UnityEngine;

public class WorldLock : MonoBehaviour
{
	[SerializeField] private Animator _animator;
	
	private Action _completion;
	
	void Awake()
	{
	}
	
	public void Unlock(Action completion)
	{
		_animator.enabled = true;
		this._completion = completion;
	}
	
	public void UnlockAnimationDidFinish()
	{
		Action completion = this._completion;
		
		// Cleared before the call, so a second finish report finds no callback.
		this._completion = null;

		if(completion != null)
		{
			completion();
		}

		Destroy(this.gameObject);
	}
}
