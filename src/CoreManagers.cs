/*
 * Hands out the level's core managers to the scripts that need them.
 */
using UnityEngine;

public class CoreManagers : Singleton<CoreManagers>
{
    public HUDManager _HUDManager;
}
