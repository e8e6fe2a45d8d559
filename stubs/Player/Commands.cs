// The Player's typed commands: each drives the engine as a user would and runs the frames it takes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        private const int kGestureFrames = 6;

        public static void Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            try
            {
                Run(words[0], words.Skip(1).ToArray());
            }
            catch (FormatException)
            {
                Say("bad number in: " + line.Trim());
            }
            catch (IndexOutOfRangeException)
            {
                Say("missing argument in: " + line.Trim());
            }
        }

        private static void Run(string command, string[] args)
        {
            switch (command)
            {
                case "wait": Engine.RunSeconds(Number(args[0])); break;
                case "press": Press(args[0]); break;
                case "slide": Slide(args[0], Number(args[1])); break;
                case "key": Key(args[0], args.Skip(1).ToArray()); break;
                case "touch": TouchSide(args[0], args.Length > 1 ? Number(args[1]) : 0f, args.Length > 2 ? (int)Number(args[2]) : 1); break;
                case "pad": Pad(args[0]); break;
                case "drag": Drag(args[0], Number(args[1]), Number(args[2])); break;
                case "pinch": Pinch(args[0], Number(args[1])); break;
                case "look": Look(); break;
                case "trace": Engine.Trace = args[0] == "on"; break;
                case "quit": Application.Quit(); break;
                default: Say("unknown command: " + command); break;
            }
        }

        private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        private static void Say(string line) { Engine.Output(line); }

        /// <summary>The active object named NAME, or reached by a path Parent/Child, that has a T.</summary>
        public static T Find<T>(string name) where T : Component
        {
            string[] parts = name.Split('/');
            foreach (T c in UnityEngine.Object.FindObjectsOfType<T>())
            {
                Transform t = c.transform;
                bool match = true;
                for (int i = parts.Length - 1; i >= 0 && match; i--, t = t.parent)
                {
                    match = t != null && t.name == parts[i];
                }
                if (match)
                {
                    return c;
                }
            }
            return null;
        }

        public static void Press(string name)
        {
            Selectable target = (Selectable)Find<Button>(name) ?? Find<Toggle>(name);
            if (target == null)
            {
                Say("no active button or toggle named " + name);
                return;
            }
            if (!EventSystem.IsPointerTarget(target.gameObject) || (EventSystem.current == null && UnityEngine.Object.FindObjectOfType<EventSystem>() != null))
            {
                Say(name + " takes no touch now");
                Engine.RunFrame();
                return;
            }
            var data = new PointerEventData(EventSystem.current) { position = ScreenPoint(target.transform), button = PointerEventData.InputButton.Left };
            data.pointerPress = target.gameObject;
            ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerClickHandler);
            Engine.RunFrame();
        }

        public static void Slide(string name, float value)
        {
            Slider slider = Find<Slider>(name);
            if (slider == null)
            {
                Say("no active slider named " + name);
                return;
            }
            slider.value = value;
            Engine.RunFrame();
        }

        /// <summary>Holds the key or input button NAME, and any others given with it, for one frame.</summary>
        public static void Key(string name, params string[] others)
        {
            string[] names = others.Prepend(name).ToArray();
            Array.ForEach(names, n => Input.SetHeld(n, true));
            Engine.RunFrame();
            Array.ForEach(names, n => Input.SetHeld(n, false));
        }

        public static void Pad(string name)
        {
            try
            {
                InputManager.ActiveDevice.Press(name);
                Input.SetJoystickNames("Controller");
            }
            catch (ArgumentException)
            {
                Say("no controller control named " + name);
                return;
            }
            Engine.RunFrame();
            Engine.RunFrame(); // released, so that the next press is a new one
        }

        public static void TouchSide(string side, float seconds, int fingers)
        {
            if (side != "left" && side != "right")
            {
                Say("touch takes left or right");
                return;
            }
            var position = new Vector2(Screen.width * (side == "left" ? 0.25f : 0.75f), Screen.height * 0.5f);
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.kFrameDuration));
            for (int i = 0; i < frames; i++)
            {
                Input.SetTouches(Fingers(fingers, position, i == 0 ? TouchPhase.Began : TouchPhase.Stationary));
                Engine.RunFrame();
            }
            Input.SetTouches(Fingers(fingers, position, TouchPhase.Ended));
            Engine.RunFrame();
            Input.SetTouches();
        }

        // N fingers side by side on that half, in the same phase.
        private static Touch[] Fingers(int count, Vector2 position, TouchPhase phase)
        {
            var touches = new Touch[count];
            for (int i = 0; i < count; i++)
            {
                touches[i] = MakeTouch(i, position + new Vector2(i * 20f, 0f), Vector2.zero, phase);
            }
            return touches;
        }

        private static Touch MakeTouch(int fingerId, Vector2 position, Vector2 delta, TouchPhase phase)
        {
            return new Touch { fingerId = fingerId, position = position, deltaPosition = delta, phase = phase, deltaTime = Engine.kFrameDuration };
        }

        private static Vector2 ScreenPoint(Transform t)
        {
            if (t is RectTransform)
            {
                return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f) + (Vector2)t.position;
            }
            Camera camera = Camera.main;
            Vector3 viewport = camera != null ? camera.WorldToViewportPoint(t.position) : new Vector3(0.5f, 0.5f, 0f);
            return new Vector2(viewport.x * Screen.width, viewport.y * Screen.height);
        }

        private static GameObject FindObject(string name)
        {
            Transform t = Find<Transform>(name);
            if (t == null)
            {
                Say("no active object named " + name);
            }
            return t != null ? t.gameObject : null;
        }

        public static void Drag(string name, float dx, float dy)
        {
            GameObject go = FindObject(name);
            if (go == null)
            {
                return;
            }
            Vector2 start = ScreenPoint(go.transform);
            var data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start, button = PointerEventData.InputButton.Left };
            Vector2 step = new Vector2(dx, dy) / kGestureFrames;
            Input.SetTouches(MakeTouch(0, start, Vector2.zero, TouchPhase.Began));
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
            Engine.RunFrame();
            ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
            for (int i = 1; i <= kGestureFrames; i++)
            {
                data.delta = step;
                data.position = start + step * i;
                data.dragging = true;
                Input.SetTouches(MakeTouch(0, data.position, step, TouchPhase.Moved));
                ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
                Engine.RunFrame();
            }
            data.delta = Vector2.zero;
            Input.SetTouches(MakeTouch(0, data.position, Vector2.zero, TouchPhase.Ended));
            ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
            data.dragging = false;
            Engine.RunFrame();
            Input.SetTouches();
        }

        public static void Pinch(string name, float factor)
        {
            GameObject go = FindObject(name);
            if (go == null)
            {
                return;
            }
            Vector2 center = ScreenPoint(go.transform);
            const float kStartHalfDistance = 200f;
            float endHalfDistance = kStartHalfDistance * factor;
            Vector2 a = center + Vector2.left * kStartHalfDistance, b = center + Vector2.right * kStartHalfDistance;
            var data = new PointerEventData(EventSystem.current) { position = center, pressPosition = center, button = PointerEventData.InputButton.Left };
            Input.SetTouches(MakeTouch(0, a, Vector2.zero, TouchPhase.Began), MakeTouch(1, b, Vector2.zero, TouchPhase.Began));
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
            Engine.RunFrame();
            ExecuteEvents.Execute(go, data, ExecuteEvents.beginDragHandler);
            for (int i = 1; i <= kGestureFrames; i++)
            {
                float half = Mathf.Lerp(kStartHalfDistance, endHalfDistance, (float)i / kGestureFrames);
                Vector2 na = center + Vector2.left * half, nb = center + Vector2.right * half;
                Input.SetTouches(MakeTouch(0, na, na - a, TouchPhase.Moved), MakeTouch(1, nb, nb - b, TouchPhase.Moved));
                a = na;
                b = nb;
                ExecuteEvents.Execute(go, data, ExecuteEvents.dragHandler);
                Engine.RunFrame();
            }
            Input.SetTouches(MakeTouch(0, a, Vector2.zero, TouchPhase.Ended), MakeTouch(1, b, Vector2.zero, TouchPhase.Ended));
            ExecuteEvents.Execute(go, data, ExecuteEvents.endDragHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
            Engine.RunFrame();
            Input.SetTouches();
        }

        public static void Look()
        {
            Say("scene: " + Engine.ActiveSceneName);
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                if (text.enabled)
                {
                    Say(text.name + ": " + text.text);
                }
            }
            foreach (Toggle toggle in UnityEngine.Object.FindObjectsOfType<Toggle>())
            {
                Say(toggle.name + ": " + (toggle.isOn ? "on" : "off"));
            }
            foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
            {
                Say(slider.name + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            }
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            Say("selected: " + (selected != null ? selected.name : "none"));
        }
    }
}
