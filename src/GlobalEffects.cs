/*
 * Effects shared by the level's objects: the circle particle system that pickups emit into.
 */
using UnityEngine;

public class GlobalEffects : Singleton<GlobalEffects>
{
    public ParticleSystem _circlePS;
}
