using UnityEngine;

public static class SmoothRandom
{
    /// <summary>
    /// A vector in [0,1] on each axis that changes smoothly with time at that speed.
    /// </summary>
    public static Vector3 GetVector3(float speed)
    {
        float time = Time.time * speed;
        return new Vector3(Mathf.PerlinNoise(time, 0.1f), Mathf.PerlinNoise(time, 10.3f), Mathf.PerlinNoise(time, 20.7f));
    }
}
