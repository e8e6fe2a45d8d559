/*
 * Spawns coloured ground-hit debris from the pool. The contact-point overload turns one impact
 * into a number of pieces with scattered velocities. Each piece goes to the second overload, which
 * picks the prefab by colour and sets velocity and torque on its GroundHitDebris.
 */
using UnityEngine;

public class GroundHitDebrisManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _blueGroundHitDebrisPrefab;
    [SerializeField]
    private GameObject _redGroundHitDebrisPrefab;

    public void SpawnGroundDebris(ChameleonColor color, Vector3 contactPoint, Vector3 contactNormal, float hitVelocity, Vector2 playerVelocity)
    {
        // The tangent is the contact normal turned a quarter turn in the XY plane. Only the
        // player's velocity along it carries into the debris.
        Vector3 tangent = new Vector3(contactNormal.y, -contactNormal.x, 0f);
        Vector3 velFromTangent = Vector3.Project(playerVelocity, tangent);
        if (tangent.x < 0f || tangent.y < 0f)
        {
            tangent *= -1f;
        }

        // The piece count scales with impact speed: hitVelocity 4 gives (int)5 = 5 pieces, and any
        // hitVelocity below 2 gives none.
        for (int i = 0; i < (int)((hitVelocity - 1.5f) * 2); i++)
        {
            var randomDir = Random.onUnitSphere;
            randomDir.y = Mathf.Abs(randomDir.y);
            randomDir.x = Mathf.Abs(randomDir.x);

            Vector3 pos = contactPoint;
            Vector3 vel = (randomDir + contactNormal) * (hitVelocity * 0.23f + 0.4f) + velFromTangent * Random.Range(0.6f, 0.8f);
            vel.z = Random.Range(0, 2) == 0 ? -0.7f : 0.7f;
            Vector3 torque = Random.insideUnitCircle * 360f;

            SpawnGroundDebris(color, pos, vel, torque);
        }
    }

    public void SpawnGroundDebris(ChameleonColor color, Vector3 pos, Vector3 velocity, Vector3 torque)
    {
        GameObject hitDebrisPrefab = color == ChameleonColor.Blue ? _blueGroundHitDebrisPrefab : _redGroundHitDebrisPrefab;
        GameObject hitDebris = hitDebrisPrefab.Spawn(pos);
        var hitDebrisScript = hitDebris.GetComponent<GroundHitDebris>();
        hitDebrisScript.Velocity = velocity;
        hitDebrisScript.Torque = torque;
    }
}
