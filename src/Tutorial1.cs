/*
 * Tutorial that hides the HUD top bar after the base setup and adds nothing per region.
 */
using UnityEngine;

public class Tutorial1 : Tutorial
{
    const string kTapToJumpRegionID = "TapToJump";
    
    // Use this for initialization
    public override void Start()
    {
        base.Start();

        _HUDManager.ShowTopBar = false;
    }

    protected override void HandleRegionChange(TutorialRegion region)
    {

    }
}
