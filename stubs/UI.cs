// Stand-in for Unity's UI and event system (namespaces UnityEngine.UI, UnityEngine.EventSystems).
// Nothing is drawn or raycast: the host tells the event system which control a finger pressed.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public override string ToString() { return "Image color " + color + (sprite == null ? "" : " sprite " + sprite.name); }
	}

	public class Text : Graphic
	{
		public string text = "";
		public override string ToString() { return "Text \"" + text + "\" color " + color; }
	}

	public class Slider : MonoBehaviour
	{
		float current;
		// Bound by the scene; runs when the value changes.
		public Action<float> onValueChanged;

		public float value
		{
			get { return current; }
			set
			{
				value = Mathf.Clamp(value, 0, 1);
				if (value == current) return;
				current = value;
				onValueChanged?.Invoke(value);
			}
		}

		public override string ToString() { return Mathf.format("Slider value {0:F2}", current); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
		// The UI control that each finger pressed, by finger id, set by the host.
		public readonly Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();

		void OnEnable() { current = this; }
		public bool IsPointerOverGameObject(int pointerId) { return pressed.ContainsKey(pointerId); }
	}

	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
