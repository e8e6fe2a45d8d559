/*
 * Moves a level button's Animator between locked, unlocked and finished looks, and remembers the
 * logical state. SetStateWithAnimation maps each state to an animator state hash that is computed
 * once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour 
{
	#region inpsector members
	
	[SerializeField]
	private Animator				_animator = null;
	
	[SerializeField]
	private Image[]					_starImages = null;
	
	#endregion
	
	#region public members
	
	public enum StateEnum
	{
		Undefined,
		Locked,
		Unlocked,
		Finished
	}
	
	private StateEnum _state;

	public StateEnum State 
	{
		get {
			return _state;
		}
	}

	
	#endregion

	int lockedAnimStateID;
	int unlockedAnimStateID;
	int finishedAnimStateID;

	private void Awake () {
		lockedAnimStateID = Animator.StringToHash("Locked");
		unlockedAnimStateID = Animator.StringToHash("Unlocked");
		finishedAnimStateID = Animator.StringToHash("Finished");
	}

	public void SetStateWithAnimation(StateEnum newState, bool animated)
	{
		// _state starts as Undefined, so the first call always plays; repeated calls with the same
		// state do nothing.
		if (_state == newState)
		{
			return;
		}

		int nextState = 0;
		
		switch (newState)
		{
			case StateEnum.Unlocked:
				nextState = unlockedAnimStateID;
			break;
			
			case StateEnum.Locked:
				nextState = lockedAnimStateID;
			break;
			
			case StateEnum.Finished:
				nextState = finishedAnimStateID;
			break;
		}

		// Normalized time 0 plays the state's animation from its start, while 1 jumps to its end
		// so the final look shows at once.
		_animator.Play(nextState, 0, animated ? 0.0f : 1.0f);

		_state = newState;
	}
}
