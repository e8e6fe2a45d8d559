/*
 * Drives the review prompt screen: opening it records the request time and slides the panel up,
 * and each button slides it down and loads the scene stored in RateOnTheAppStoreMenuSetup after
 * 0.4 seconds. Rate and No Thanks also set the never-ask-again flag; Ask Later leaves it, so the
 * prompt can return after the interval.
 */
using UnityEngine;

public class RateOnTheAppStoreMenuManager : MonoBehaviour
{
	[SerializeField] private Animator _animator;

	void Awake()
	{
	}

	void Start()
	{
		RateOnTheAppStoreManager.MarkRequestWasShown();

		this._animator.SetTrigger("MoveUp");
	}	

	public void RateButtonPressed()
	{
		RateOnTheAppStoreManager.SetShouldNotShowReviewRequestAnymore();

		Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=APP_STORE_APP_ID&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8");
		
		this._animator.SetTrigger("MoveDown");
		
		GameScenesManager.LoadSceneAfterDelay(RateOnTheAppStoreMenuSetup.Instance.NextSceneName, 0.4f);
	}
	
	public void AskLaterButtonPressed()
	{
		this._animator.SetTrigger("MoveDown");
		
		GameScenesManager.LoadSceneAfterDelay(RateOnTheAppStoreMenuSetup.Instance.NextSceneName, 0.4f);
	}
	
	public void NoThanksButtonPressed()
	{
		RateOnTheAppStoreManager.SetShouldNotShowReviewRequestAnymore();

		this._animator.SetTrigger("MoveDown");

		GameScenesManager.LoadSceneAfterDelay(RateOnTheAppStoreMenuSetup.Instance.NextSceneName, 0.4f);
	}
}
