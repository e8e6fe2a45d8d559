/*
 * Registers with CoinManager. On the first trigger entry by any collider, it plays its death
 * animation, emits one particle from the shared GlobalEffects system, raises its pickup event and
 * destroys itself 1.5 s later.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public event System.Action CoinWasPickedUpEvent;

	[SerializeField]
	private Transform _modelTransform;

	[SerializeField]
	private Animation _deathAnimation;

	/// <summary>
	/// White at alpha 150 of 255, about 0.59 opacity.
	/// </summary>
	private Color _color = (Color)(new Color32(255, 255, 255, 150));
	private ParticleSystem _pickedUpPS;

	private bool _pickedUp;

	private ParticleSystem.EmitParams _emitParams;

    private void Awake()
    {
		_emitParams = new ParticleSystem.EmitParams();
		_emitParams.startSize = 2f;
		_emitParams.startLifetime = 1f;
		_emitParams.startColor = _color;
    }

    private void Start()
    {
		_pickedUpPS = Singleton<GlobalEffects>.Instance._circlePS;

		Singleton<CoinManager>.Instance.RegisterCoin(this);
    }

    private void OnTriggerEnter2D()
    {
		// Guards against repeat triggers during the 1.5 s before destruction, so the coin counts
		// only once.
		if (!_pickedUp)
		{
			_deathAnimation.enabled = true;
			_deathAnimation.Play();

			_emitParams.position = transform.position;
			_pickedUpPS.Emit(_emitParams, 1);

			_pickedUp = true;

			if (CoinWasPickedUpEvent != null)
			{
				CoinWasPickedUpEvent();
			}

			Destroy(this.gameObject, 1.5f);
		}
    }
}
