/*
 * Tutorial that runs the base region polling, hides the top bar, and ignores region changes beyond
 * the base handling.
 */
using UnityEngine;

public class Tutorial2 : Tutorial
{
    private const string kTapToJumpRegionID = "TapToJump";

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
