// Scene MobileDemo: the demo menu of the Demo scene for touch devices (MobileDemoManager, cursor kept).
namespace Player
{
    public static class MobileDemoScene
    {
        public static void Build()
        {
            DemoScene.Build(DemoMenuManager.DemoTypeEnum.Mobile);
        }
    }
}
