using System;
using UnityEngine;

/* An event relay from animEvents 
 * - to other scripts on the character main GameObject */
public class CharacterAnimEvents : MonoBehaviour
{
    public event Action CharacterFootDidTouchGroundEvent;

// Event relay to Main script
    public void LeftFootDidTouchTheGround()
    {
        if (CharacterFootDidTouchGroundEvent != null)
        {
            CharacterFootDidTouchGroundEvent();
        }
    }

// Event relay to Main script
    public void RightFootDidTouchTheGround()
    {
        if (CharacterFootDidTouchGroundEvent != null)
        {
            CharacterFootDidTouchGroundEvent();
        }
    }
}
