// Scene RateOnTheAppStore: the request with Rate, Ask later and No thanks, going on to the scene its setup names.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class RateOnTheAppStoreScene
    {
        public static void Build()
        {
            Kit.Camera();
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Ui("RateOnTheAppStore", canvas.transform);
            menu.AddComponent<RateOnTheAppStoreMenuSetup>();
            RateOnTheAppStoreMenuManager manager = menu.AddComponent<RateOnTheAppStoreMenuManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            Kit.Set(Kit.Text("RateRequest", menu.transform).gameObject.AddComponent<LocalizedUIText>(), "_key", "RateRequest");
            Button rate = Kit.Button("Rate", menu.transform, manager.RateButtonPressed);
            Kit.Button("AskLater", menu.transform, manager.AskLaterButtonPressed);
            Kit.Button("NoThanks", menu.transform, manager.NoThanksButtonPressed);
            Kit.Column(menu);
            Kit.EventSystem(rate.gameObject);
        }
    }
}
