/*
 * Puts the menu character into a grounded skating pose and red colour on Awake; Update(0) applies
 * the parameters before the first frame.
 */
using UnityEngine;


[RequireComponent(typeof(Animator))]
public class MainMenuCharacterController : MonoBehaviour {
	public PlayerColor _playerColor;

	private Animator _animator;

	void Awake() {
		_animator = GetComponent<Animator>();

		_animator.SetBool("FloorGrounded", true);
		_animator.SetFloat("SkateAngle", 0.5f);

		_animator.SetTrigger("SwitchToSkating");
		_animator.Update(0);

		_playerColor.SetColor(ChameleonColor.Red);
	}
}
