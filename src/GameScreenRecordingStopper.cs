/*
 * Keeps a serialized reference to a LevelCompleteController.
 */
using UnityEngine;

public class GameScreenRecordingStopper : MonoBehaviour {


    [SerializeField]
    private LevelCompleteController _levelCompleteController;
    // Use this for initialization
    void Awake()
    {

    }
}
