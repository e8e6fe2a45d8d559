// Stand-in for the InControl input plug-in's manager and device: one active device whose
// controls are pressed only through InputDevice.Press, each press lasting exactly one frame.
using System;
using System.Collections.Generic;

namespace InControl
{
	public static class InputManager
	{
		private static InputDevice _activeDevice = new InputDevice();

		public static InputDevice ActiveDevice
		{
			get { return _activeDevice; }
		}

		// Negates the Y of both sticks (LeftStick, RightStick, LeftStickY); the DPad is unaffected.
		public static bool InvertYAxis { get; set; }

		// For tests: a fresh ActiveDevice (nothing pressed) and InvertYAxis false.
		public static void Reset()
		{
			_activeDevice = new InputDevice();
			InvertYAxis = false;
		}
	}

	public class InputDevice
	{
		public InputControl Action1 { get; private set; }
		public InputControl Action2 { get; private set; }
		public InputControl DPadLeft { get; private set; }
		public InputControl DPadRight { get; private set; }
		public InputControl DPadUp { get; private set; }
		public InputControl DPadDown { get; private set; }
		public TwoAxisInputControl DPad { get; private set; }
		public TwoAxisInputControl LeftStick { get; private set; }
		public TwoAxisInputControl RightStick { get; private set; }
		public InputControl LeftStickX { get { return LeftStick.XAxis; } }
		public InputControl LeftStickY { get { return LeftStick.YAxis; } }

		// Action1 or Action2 is pressed (the DPad and sticks are not buttons here).
		public bool AnyButtonIsPressed
		{
			get { return Action1.IsPressed || Action2.IsPressed; }
		}

		private Dictionary<string, InputControl> _pressable = new Dictionary<string, InputControl>();

		internal InputDevice()
		{
			Action1 = Button("Action1");
			Action2 = Button("Action2");
			DPadLeft = Button("DPadLeft");
			DPadRight = Button("DPadRight");
			DPadUp = Button("DPadUp");
			DPadDown = Button("DPadDown");
			DPad = new TwoAxisInputControl(DPadLeft, DPadRight, DPadDown, DPadUp, false);
			LeftStick = new TwoAxisInputControl(Button("LeftStickLeft"), Button("LeftStickRight"), Button("LeftStickDown"), Button("LeftStickUp"), true);
			RightStick = new TwoAxisInputControl(Button("RightStickLeft"), Button("RightStickRight"), Button("RightStickDown"), Button("RightStickUp"), true);
		}

		private InputControl Button(string name)
		{
			InputControl control = new InputControl();
			_pressable[name] = control;
			return control;
		}

		// Makes the control pressed (value 1) during the next frame only, the one whose
		// Time.frameCount is the current one + 1. Names: Action1, Action2, DPadLeft, DPadRight,
		// DPadUp, DPadDown, LeftStickLeft/Right/Up/Down, RightStickLeft/Right/Up/Down (a stick
		// direction pushes that stick fully that way).
		public void Press(string controlName)
		{
			InputControl control;
			if (controlName == null || !_pressable.TryGetValue(controlName, out control))
			{
				throw new ArgumentException("Unknown control: " + controlName);
			}
			control.PressNextFrame();
		}
	}
}
