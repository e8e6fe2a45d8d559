/*
 * Connects player events to GameSoundManager. Awake subscribes to jump, footstep, ground contact,
 * colour, pickup, boost, death and skating events, and each handler chooses a sound. Its only
 * state, _skating, records that a skate boost is active. The skating loop runs only while the
 * player is grounded: it starts on landing or when skating begins on the ground, and stops on
 * leaving the ground or when skating ends.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour 
{
	[SerializeField]
	PlayerJump _playerJump;

	[SerializeField]
	CharacterAnimEvents _characterAnimEvents;

	[SerializeField]
	GroundedCheck _groundedCheck;

	[SerializeField]
	PlayerColor _playerColor;

    [SerializeField]
    PlayerController _playerController;

	[SerializeField]
	SpeedUpPickupPlayerBoost _speedUpPickupPlayerBoost;

	GameSoundManager _gameSoundManager;
    bool _skating;

	void Awake ()
	{
		_gameSoundManager = Singleton<GameSoundManager>.Instance;

        _playerJump.PlayerDidJumpEvent += HandlePlayerDidJumpEvent;
        _playerJump.PlayerDidFinishJumpEvent += HandlePlayerDidFinishJumpEvent;

        _characterAnimEvents.CharacterFootDidTouchGroundEvent += HandleCharacterFootDidTouchGroundEvent;

        _groundedCheck.GroundCollisionEnterEvent += HandleGroundCollisionEnterEvent;
        _groundedCheck.NotGroundedEvent += HandleNotGroundedEvent;

        _playerColor.PlayerColorDidChangeEvent += HandlePlayerColorDidChangeEvent;

        Singleton<CoinManager>.Instance.CoinWasPickedUpEvent += HandleCoinWasPickedUpEvent;
		Singleton<CrystalManager>.Instance.CrystalWasPickedUpEvent += HandleCrystalWasPickedUpEvent;

		_playerController.PlayerDidPerformLateColorSwitchBoostEvent += HandleLateColorSwitchBoostEvent;
		_playerController.PlayerDidHitDeadlyElementEvent += HandlePlayerDidHitDeadlyElementEvent;

		Singleton<SpeedUpPickupManager>.Instance.SpeedUpWasPickedUpEvent += HandleSpeedUpWasPickedUpEvent;
		_speedUpPickupPlayerBoost.SkatingDidStartEvent += HandleSkatingDidStartEvent;
		_speedUpPickupPlayerBoost.SkatingDidFinishEvent += HandleSkatingDidFinishEvent;
	}

	private void HandleSpeedUpWasPickedUpEvent(SpeedUpPickup.SpeedUpPickupTypeEnum speedUpPickupType)
	{
		switch (speedUpPickupType)
		{
			case SpeedUpPickup.SpeedUpPickupTypeEnum.Bolt:
				_gameSoundManager.PlayBoltPickupSound();
				break;

			case SpeedUpPickup.SpeedUpPickupTypeEnum.Skate:
				_gameSoundManager.PlaySkatePickupSound();
				break;
		}
	}

	/// <summary>
	/// If skating starts in mid-air, the loop waits for HandleGroundCollisionEnterEvent, which
	/// checks _skating.
	/// </summary>
	private void HandleSkatingDidStartEvent()
	{
		_skating = true;

		if (_groundedCheck.IsGrounded)
		{
			_gameSoundManager.StartSkatingSound();
		}
	}

	private void HandleSkatingDidFinishEvent()
	{
		_skating = false;

		_gameSoundManager.StopSkatingSound();
	}

    /// <summary>
    /// Both loops are stopped, so neither keeps running after death.
    /// </summary>
    private void HandlePlayerDidHitDeadlyElementEvent(PlayerController playerController)
    {
        _gameSoundManager.StopFlyingSound();
		_gameSoundManager.StopSkatingSound();
        _gameSoundManager.PlayDeathSound();
    }

	private void HandleLateColorSwitchBoostEvent()
	{
		_gameSoundManager.PlayLateColorSwitchSound();
	}

	private void HandleCrystalWasPickedUpEvent()
	{
		_gameSoundManager.PlayCrystalPickupSound();
	}

    private void HandlePlayerColorDidChangeEvent(ChameleonColor color, bool initialChange)
    {
        // The initial colour assignment is silent; later switches to blue use the first clip, and
        // switches to any other colour use the second.
        if (initialChange)
        {
            return;
        }

		if (color == ChameleonColor.Blue)
		{
			_gameSoundManager.PlayColorSwitchSound0();
		}
		else
		{
			_gameSoundManager.PlayColorSwitchSound1();
		}
    }

    private void HandleCharacterFootDidTouchGroundEvent()
    {
        // Foot events from the animation are ignored while the player is airborne.
        if (_groundedCheck.IsGrounded)
        {
			_gameSoundManager.PlayStepSound();
        }
    }

    private void HandlePlayerDidJumpEvent(int numberOfJumpsSinceGrounded)
    {
        // A first jump plays the take-off sound when grounded and the jump-from-nowhere sound
        // otherwise; later jumps before landing play the double-jump sound. Every jump starts the
        // flying loop.
        if (numberOfJumpsSinceGrounded == 0)
        {
            if (_groundedCheck.IsGrounded)
            {
                _gameSoundManager.PlayJumpStart();
            }
            else
            {
                _gameSoundManager.PlayJumpFromNowhere();
            }
        }
        else
        {
            _gameSoundManager.PlayeDoubleJump();
        }

        _gameSoundManager.StartFlyingSound();
    }

    private void HandlePlayerDidFinishJumpEvent()
    {
        _gameSoundManager.StopFlyingSound();
    }

    private void HandleGroundCollisionEnterEvent(CastHitInfo2D coll, Vector2 velocity, int numberOfTouchingGrounds)
    {
        // Surfaces within 80° of straight up count as landings, and steeper ones count as body
        // hits.
        if (Vector3.Angle(_groundedCheck.GroundNormal, Vector3.up) < 80f)
        {
            // Takes the impact speed along the normal, subtracts 2, scales by 0.6 and clamps it. A
            // speed of 2 or less is silent, 3 gives 0.6, about 3.67 or more gives 1, and the gain
            // passed on is the square.
            float landingStrength = Mathf.Clamp01((Mathf.Abs(Vector3.Dot(_groundedCheck.GroundNormal, velocity)) - 2f) * 0.6f);

            if (landingStrength > 0f)
            {
                _gameSoundManager.PlayLanding(landingStrength * landingStrength);
            }
        }
        else
        {
            // Body hits have no dead zone: a speed of 1 gives 0.6, squared to 0.36, which
            // PlayBodyHit then halves to 0.18.
            float bodyHitStrength = Mathf.Clamp01(Mathf.Abs(Vector3.Dot(_groundedCheck.GroundNormal, velocity)) * 0.6f);
            _gameSoundManager.PlayBodyHit(bodyHitStrength * bodyHitStrength);
        }

        // Any ground contact ends the flying loop, and resumes skating if a boost is still active.
        _gameSoundManager.StopFlyingSound();

		if (_skating)
		{
			_gameSoundManager.StartSkatingSound();
		}
    }

    private void HandleNotGroundedEvent()
    {
        _gameSoundManager.StopSkatingSound();
    }

	private void HandleCoinWasPickedUpEvent()
	{
		_gameSoundManager.PlayCoinPickupSound();
	}
}
