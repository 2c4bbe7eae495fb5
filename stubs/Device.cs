// Stand-in for the phone as Unity shows it to scripts (namespace UnityEngine): the touches and
// keys of the current frame, which the host sets frame by frame, the screen and the application.
using System.IO;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static KeyCode pressed;

		// What the device reports in the next frame: the fingers on the screen and the key pressed.
		public static void Set(Touch[] frameTouches, KeyCode keyDown = KeyCode.None)
		{
			touches = frameTouches;
			pressed = keyDown;
		}

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return key == pressed; }
		// Mouse button 0 mirrors the first touch, as on a phone.
		public static bool GetMouseButtonDown(int button) { return button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began; }
		public static bool GetMouseButton(int button) { return button == 0 && touches.Length > 0; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1334;
		public static int height { get; private set; } = 750;
		public static int sleepTimeout;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent-data");
		public static void Quit() { Engine.quit = true; }
		// There is no renderer: the shot is an empty image file.
		public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, new byte[0]); }
	}
}
