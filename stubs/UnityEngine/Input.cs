// Stand-in for UnityEngine's Input (legacy input manager), Touch, TouchPhase and KeyCode.
//
// There is no device: the host sets everything through its Host members below. Axes and held buttons stay as set
// until changed. A press or release (button, key, mouse button) shows as Down/Up during the next frame only:
// Input.EndFrame, called by the frame loop at the end of each frame, clears those flags. Touches stay as set,
// except that at the end of a frame a Began or Moved touch becomes Stationary and an Ended touch is removed.
// Mouse position is in screen pixels with y up (like touches and GUITexture insets).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		/// <summary>Host side: the finger lifted (removed after the frame).</summary>
		Ended = 3
	}

	public struct Touch
	{
		/// <summary>Host side: builds a touch to give to Host.SetTouches.</summary>
		public Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}

		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly HashSet<string> down = new HashSet<string>();
		static readonly HashSet<string> up = new HashSet<string>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3];
		static readonly bool[] mouseDown = new bool[3];
		static readonly bool[] mouseUp = new bool[3];
		static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		/// <summary>The value the host set for the axis, 0 if none.</summary>
		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static bool GetButton(string buttonName)
		{
			return held.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return down.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return up.Contains(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button >= 0 && button < 3 && mouseHeld[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button >= 0 && button < 3 && mouseDown[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button >= 0 && button < 3 && mouseUp[button];
		}

		internal static void SetAxis(string name, float value)
		{
			axes[name] = value;
		}

		internal static void SetButton(string name, bool pressed)
		{
			if (pressed)
			{
				if (held.Add(name)) down.Add(name);
			}
			else if (held.Remove(name))
			{
				up.Add(name);
			}
		}

		internal static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void SetMouse(Vector2 position, bool pressed, int button)
		{
			mousePosition = new Vector3(position.x, position.y, 0f);
			if (pressed && !mouseHeld[button]) mouseDown[button] = true;
			if (!pressed && mouseHeld[button]) mouseUp[button] = true;
			mouseHeld[button] = pressed;
		}

		internal static void SetTouches(Touch[] list)
		{
			touches.Clear();
			touches.AddRange(list);
		}

		internal static void SetAcceleration(Vector3 value)
		{
			acceleration = value;
		}

		/// <summary>Frame loop: ends the one-frame Down/Up flags and moves touches on (Began/Moved → Stationary, Ended → gone).</summary>
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			keysDown.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseDown[i] = false;
				mouseUp[i] = false;
			}
			for (int i = touches.Count - 1; i >= 0; i--)
			{
				Touch t = touches[i];
				if (t.phase == TouchPhase.Ended)
				{
					touches.RemoveAt(i);
				}
				else if (t.phase != TouchPhase.Stationary)
				{
					touches[i] = new Touch(t.fingerId, t.position, TouchPhase.Stationary);
				}
			}
		}

		/// <summary>Host side: no axes, buttons, keys, mouse, touches or tilt.</summary>
		internal static void ResetAll()
		{
			EndFrame();
			axes.Clear();
			held.Clear();
			for (int i = 0; i < 3; i++)
			{
				mouseHeld[i] = false;
			}
			touches.Clear();
			mousePosition = new Vector3(0f, 0f, 0f);
			acceleration = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>Host side: what the player's devices would give.</summary>
	public static partial class Host
	{
		/// <summary>Sets an axis ("Vertical", "Horizontal", ...); it keeps the value until set again.</summary>
		public static void SetAxis(string name, float value)
		{
			Input.SetAxis(name, value);
		}

		/// <summary>Holds a named button; GetButtonDown answers true during the next frame.</summary>
		public static void PressButton(string name)
		{
			Input.SetButton(name, true);
		}

		/// <summary>Lets a named button go; GetButtonUp answers true during the next frame.</summary>
		public static void ReleaseButton(string name)
		{
			Input.SetButton(name, false);
		}

		/// <summary>GetKeyDown(key) answers true during the next frame.</summary>
		public static void KeyDown(KeyCode key)
		{
			Input.PressKey(key);
		}

		/// <summary>Moves the mouse (screen pixels, y up) and sets a button (0 left) down or up.</summary>
		public static void SetMouse(Vector2 position, bool down, int button = 0)
		{
			Input.SetMouse(position, down, button);
		}

		/// <summary>Replaces the touches (screen pixels, y up).</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.SetTouches(touches);
		}

		public static void SetAcceleration(Vector3 value)
		{
			Input.SetAcceleration(value);
		}
	}
}
