// Stand-in for Unity's rendering and animation components and assets (namespace UnityEngine).
// Nothing is drawn: each keeps the values the scripts set and tells them in ToString.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Color backgroundColor;

		// The first active camera tagged "MainCamera".
		public static Camera main
		{
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public override string ToString() { return Mathf.format("Camera fieldOfView {0:F1} background {1}", fieldOfView, backgroundColor); }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
		public LightShadows shadows;
		public override string ToString() { return Mathf.format("Light color {0} intensity {1:F1} shadows {2}", color, intensity, shadows); }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public readonly int width, height;
		readonly Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		// Coordinates beyond the edges are clamped to them.
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		public override string ToString() { return mainTexture == null ? name : name + " (" + mainTexture.name + ")"; }
	}

	public static class Resources
	{
		// The stand-in holds no assets: every one is missing, and Unity answers null for those.
		public static T Load<T>(string path) where T : Object { return null; }
	}

	public class SkinnedMeshRenderer : Component
	{
		public Material[] materials = new Material[0];
		public override string ToString() { return "SkinnedMeshRenderer materials " + string.Join(", ", materials.Select(m => m == null ? "none" : m.ToString())); }
	}

	public class LineRenderer : Component
	{
		public Material material;
		float width;
		Vector3[] points = new Vector3[0];
		public void SetWidth(float start, float end) { width = start; }
		public void SetVertexCount(int count) { points = new Vector3[count]; }
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
		public override string ToString() { return Mathf.format("LineRenderer width {0:F2} through {1}", width, string.Join(" ", points)); }
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float length;
		internal bool playing;
	}

	// Clips have only a name and a length; a playing clip's time runs with game time.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(string name, float length) { states[name] = new AnimationState { name = name, length = length }; }
		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }

		// Plays the clip on from its current time; the others stop.
		public void Play(string name)
		{
			AnimationState clip = states[name];
			float time = clip.time;
			Stop();
			clip.time = time;
			clip.playing = true;
		}

		// Stopping rewinds.
		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.playing = false;
				s.time = 0;
			}
		}

		internal void advance(float deltaTime)
		{
			foreach (AnimationState s in states.Values.Where(s => s.playing)) s.time += deltaTime;
		}

		internal override Component copy()
		{
			Animation a = (Animation)base.copy();
			a.states = states.Values.ToDictionary(s => s.name, s => new AnimationState { name = s.name, time = s.time, length = s.length, playing = s.playing });
			return a;
		}

		public override string ToString()
		{
			AnimationState s = states.Values.FirstOrDefault(c => c.playing);
			return s == null ? "Animation stopped" : Mathf.format("Animation playing {0} at {1:F2} s of {2:F2}", s.name, s.time, s.length);
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect;
	}

	public static class RectTransformUtility
	{
		// A screen-space canvas: the point less the rect's position.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}
}
