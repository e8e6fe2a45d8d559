// Scene Credits: the credits text in a view that scrolls by itself, the support id, and Back to Settings.
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class CreditsScene
    {
        public static void Build()
        {
            Kit.Camera();
            GameObject canvas = Kit.Canvas();
            GameObject menu = Kit.Ui("CreditsMenu", canvas.transform);
            CreditsMenuManager manager = menu.AddComponent<CreditsMenuManager>();
            Kit.Set(manager, "_animator", menu.AddComponent<Animator>());
            GameObject view = Kit.Ui("Credits", menu.transform);
            ((RectTransform)view.transform).sizeDelta = new Vector2(600f, 800f);
            ScrollRect scroll = view.AddComponent<ScrollRect>();
            Text text = Kit.Text("CreditsText", view.transform);
            ((RectTransform)text.transform).sizeDelta = new Vector2(600f, 1200f);
            scroll.content = (RectTransform)text.transform;
            scroll.horizontal = false;
            Kit.Set(text.gameObject.AddComponent<CreditsText>(), "_text", text);
            view.AddComponent<CreditsController>();
            Kit.Text("CreditsID", menu.transform).gameObject.AddComponent<CreditsID>();
            Button back = Kit.Button("Back", menu.transform, manager.BackButtonPressed);
            Kit.EventSystem(back.gameObject);
        }
    }
}
