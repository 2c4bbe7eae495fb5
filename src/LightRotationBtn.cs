/*
 * Tracks whether a UI element is held down: pressed is true from pointer down until pointer up.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LightRotationBtn : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public bool pressed;

	public void OnPointerDown(PointerEventData eventData)
	{
		pressed = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		pressed = false;
	}
}
