using UnityEngine;

public static class TransformUtils{

	/// <summary>
	/// Snapshot of the values at call time. Parent is still a reference to the live Transform.
	/// </summary>
	public static TransformData Clone(this Transform transform){

		return new TransformData() {
			position = transform.position,localPosition = transform.localPosition, rotation = transform.rotation, localRotation = transform.localRotation, localScale = transform.localScale, parent = transform.parent
		};
	}
}
