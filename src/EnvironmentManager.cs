/*
 * The level's environment: its type (which picks the background and fog colours) and the level
 * finish object the player runs through.
 */
using UnityEngine;

public class EnvironmentManager : Singleton<EnvironmentManager>
{
    public enum EnvironmentTypeEnum
    {
        Ocean,
        Jungle,
        Halloween
    }

    public EnvironmentTypeEnum _environmentType;

    public GameObject _levelFinish;
}
