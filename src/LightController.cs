using UnityEngine;

public class LightController : MonoBehaviour {

	public Transform Light_sphere;
	
	// Update is called once per frame
	void Update () {
		// Copies the sphere's world rotation every frame, so turning the sphere turns this light.
		transform.rotation = Light_sphere.rotation;
	}
}
