// Stand-in for the InControl input plug-in's controls: a one-axis control (a button, or an axis
// made of two opposite buttons) and a two-axis control (DPad, sticks). State is worked out from
// the frames a button was pressed in compared with UnityEngine.Time.frameCount, so nothing needs
// a per-frame tick. A release is not reported as a change.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public class InputControl
	{
		// A button keeps the frames it is pressed in (only the last few matter); an axis reads
		// its two buttons.
		private List<int> _pressedFrames;
		private InputControl _negative;
		private InputControl _positive;
		private bool _invertable;

		internal InputControl()
		{
			_pressedFrames = new List<int>();
		}

		internal InputControl(InputControl negative, InputControl positive, bool invertable)
		{
			_negative = negative;
			_positive = positive;
			_invertable = invertable;
		}

		public float Value
		{
			get { return ValueAt(Time.frameCount); }
		}

		public bool IsPressed
		{
			get { return Value != 0f; }
		}

		// Pressed in this frame and not in the frame before.
		public bool WasPressed
		{
			get { return IsPressed && ValueAt(Time.frameCount - 1) == 0f; }
		}

		internal float ValueAt(int frame)
		{
			if (_pressedFrames != null)
			{
				return _pressedFrames.Contains(frame) ? 1f : 0f;
			}
			float value = _positive.ValueAt(frame) - _negative.ValueAt(frame);
			return (_invertable && InputManager.InvertYAxis) ? -value : value;
		}

		internal void PressNextFrame()
		{
			int frame = Time.frameCount;
			_pressedFrames.RemoveAll(f => f < frame - 1);
			if (!_pressedFrames.Contains(frame + 1)) { _pressedFrames.Add(frame + 1); }
		}
	}

	public class TwoAxisInputControl
	{
		internal InputControl XAxis { get; private set; }
		internal InputControl YAxis { get; private set; }

		// invertY: InputManager.InvertYAxis negates Y (the sticks).
		internal TwoAxisInputControl(InputControl left, InputControl right, InputControl down, InputControl up, bool invertY)
		{
			XAxis = new InputControl(left, right, false);
			YAxis = new InputControl(down, up, invertY);
		}

		public bool IsPressed
		{
			get { return XAxis.IsPressed || YAxis.IsPressed; }
		}

		// Pressed in this frame pointing another way than in the frame before.
		public bool HasChanged
		{
			get
			{
				int frame = Time.frameCount;
				return IsPressed && (XAxis.ValueAt(frame) != XAxis.ValueAt(frame - 1) || YAxis.ValueAt(frame) != YAxis.ValueAt(frame - 1));
			}
		}
	}
}
