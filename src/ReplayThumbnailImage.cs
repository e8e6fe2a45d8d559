/*
 * Shows the latest replay thumbnail in a UI Image. On Start it builds a sprite from the manager's
 * last thumbnail, if there is one, then keeps the sprite current by listening to
 * NewRecordingTextureReadyEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayThumbnailImage : MonoBehaviour {
    [SerializeField]
    private Image _image;

    /// <summary>
    /// True once a thumbnail sprite has been assigned; a null texture clears it.
    /// </summary>
    public bool HasTexture { get { return _image.sprite != null; } }

    // Use this for initialization
    void Start () {
        var texture = ReplayRecordingManager.Instance.LastThumbnailTexture;

        if (texture != null)
        {
            //Make sprite from texture
            float squareDim = Mathf.Min(texture.width, texture.height);
            // Takes a horizontally centred square: 1280x720 gives squareDim 720 and rect (280, 0,
            // 720, 720). For a taller texture x is 0 and the square starts at the bottom row.
            _image.sprite = Sprite.Create(texture, new Rect(Mathf.FloorToInt((texture.width - squareDim) * .5f), 0, squareDim, squareDim), new Vector2(.5f, .5f));
        }
        else
        {
            _image.sprite = null;
        }

        //register for new thumbnail event
        ReplayRecordingManager.Instance.NewRecordingTextureReadyEvent += HandleNewRecordingTextureReadyEvent;
    }
    
    void OnDestroy()
    {
        // Unsubscribes only when the manager singleton reports itself available.
        if (ReplayRecordingManager.IsSingletonAvailable)
        {
            //Unregister
            ReplayRecordingManager.Instance.NewRecordingTextureReadyEvent -= HandleNewRecordingTextureReadyEvent;
        }
    }

    void HandleNewRecordingTextureReadyEvent(Texture2D texture)
    {
        // Same square crop as in Start; a null texture clears the image.
        if (texture != null)
        {
            //Make sprite from texture
            float squareDim = Mathf.Min(texture.width, texture.height);
            _image.sprite = Sprite.Create(texture, new Rect(Mathf.FloorToInt((texture.width - squareDim) * .5f), 0, squareDim, squareDim), new Vector2(.5f, .5f));
        }
        else
        {
            _image.sprite = null;
        }
    }
}
