/*
 * Plays an intro each time it is enabled, sliding the mesh from its start offset to its local
 * origin over the set duration, shaped by the animation curve.
 */
using UnityEngine;
using System.Collections;

public class BGMountain : MonoBehaviour {
	public Transform _meshTransform;
	public AnimationCurve _animationCurve;
	public Vector3 _startOffset = new Vector3(0f, -5f, 0f);
	public float _introDuration = 2f;

    private void OnEnable()
    {
		_meshTransform.localPosition = _startOffset;
		StartCoroutine(IntroAnimation());
    }

	private IEnumerator IntroAnimation()
	{
		float elapsedTime = 0f;

		YieldInstruction yieldInstruction = new WaitForEndOfFrame();

		while (elapsedTime < _introDuration)
		{
			_meshTransform.localPosition = Vector3.Lerp(_startOffset, Vector3.zero, _animationCurve.Evaluate(elapsedTime / _introDuration));

			elapsedTime += Time.deltaTime;

			yield return yieldInstruction;
		}

		// Snaps to the end position, because the loop exits before the curve is evaluated at 1.
		_meshTransform.localPosition = Vector3.zero;
	}
}
