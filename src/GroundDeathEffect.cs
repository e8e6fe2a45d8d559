/*
 * Plays a ground-impact burst at a point: ten smoke particles nudged 0.05 along the normal and
 * 0.08 along x, and five displacement particles facing along the normal. It also spawns debris at
 * a fixed power of 7 with zero velocity, setting positions as local positions.
 */
using UnityEngine;

public class GroundDeathEffect : MonoBehaviour
{
    [SerializeField]
    private GroundHitDebrisManager _groundHitDebrisManager;

    [SerializeField]
    private ParticleSystem _displacementPS;

    [SerializeField]
    private ParticleSystem _smokePS;

    private void Awake ()
    {
    }

	public void Present(ChameleonColor playerColor, Vector3 pos, Vector3 normal, Vector2 prevRigidbody2DVelocity)
	{
        _smokePS.transform.localPosition = pos + normal * 0.05f + new Vector3(0.08f, 0f, 0f);
        _smokePS.Emit(10);

        _displacementPS.transform.localPosition = pos + normal * 0.05f;
        _displacementPS.transform.LookAt(pos + normal);
        _displacementPS.Emit(5);

        float power = 7f;

        _groundHitDebrisManager.SpawnGroundDebris(playerColor, pos, normal, power, Vector3.zero);
	}
}
