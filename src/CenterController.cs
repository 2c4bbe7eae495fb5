using UnityEngine;

/// <summary>
/// Each frame, places this object at 30% of the parent's world position. A parent at (10,0,0) puts
/// it at (3,0,0).
/// </summary>
public class CenterController : MonoBehaviour {

	private Transform parent_transform;

	// Use this for initialization
	void Awake () {
		parent_transform = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = parent_transform.position*0.3f;
	}
}
