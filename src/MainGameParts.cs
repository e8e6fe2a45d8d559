/*
 * Hands out the level's main parts: the player's body and controller, the main camera, the camera
 * follow and the main camera's screenshake.
 */
using UnityEngine;

public class MainGameParts : Singleton<MainGameParts>
{
    public Rigidbody2D _playerRigidbody2D;
    public PlayerController _playerController;
    public Camera _mainCamera;
    public GameCameraFollow _gameCameraFollow;
    public Screenshake _mainCameraScreenshake;
}
