/*
 * Collectible that registers with SpeedUpPickupManager in Start, which may hide it until enough
 * objectives are done. The first trigger contact plays the death animation and emits one burst
 * particle at this position from the circle system taken from GlobalEffects. It then raises
 * SpeedUpWasPickedUpEvent with its type and destroys the object 1.5 seconds later.
 */
using UnityEngine;

/*
SpeedUps are collectible objectives, registered with SpeedUpPickupManager.
*/
public class SpeedUpPickup : MonoBehaviour
{
    public enum SpeedUpPickupTypeEnum
    {
        Undefined = 0,
        Bolt,
        Skate,
        SlowTime
    }

    public event System.Action<SpeedUpPickupTypeEnum> SpeedUpWasPickedUpEvent;
    
    [SerializeField]
    private Animation _deathAnimation;

    [SerializeField]
    private SpeedUpPickupTypeEnum _speedUpPickupType = SpeedUpPickupTypeEnum.Bolt;

    [SerializeField]
    private int _numberOfObjectivesToUnlockThis;

    private ParticleSystem _pickedUpPS;
    private bool _pickedUp;

    private ParticleSystem.EmitParams _emitParams;

    public int NumberOfObjectivesToUnlockThis
    {
        get
        {
            return _numberOfObjectivesToUnlockThis;
        }
    }

    private void Awake()
    {
        _emitParams = new ParticleSystem.EmitParams();
	    _emitParams.startSize = 15f;
		_emitParams.startLifetime = 0.6f;
		// White at alpha 150 of 255, so the burst is semi-transparent.
		_emitParams.startColor = new Color32(255, 255, 255, 150);
    }

    private void Start()
    {
	    _pickedUpPS = Singleton<GlobalEffects>.Instance._circlePS;

        SpeedUpPickupManager.Instance.Register(this);
    }

    private void OnTriggerEnter2D()
    {
        // Covers the 1.5 second window before destruction, so further trigger contacts do not
        // report the pickup again.
        if (!_pickedUp)
        {
            _deathAnimation.enabled = true;
            _deathAnimation.Play();

            _emitParams.position = transform.position;
            _pickedUpPS.Emit(_emitParams, 1);

            _pickedUp = true;

            if (SpeedUpWasPickedUpEvent != null)
            {
                SpeedUpWasPickedUpEvent(_speedUpPickupType);
            }

            Destroy(gameObject, 1.5f);
        }
    }
}
