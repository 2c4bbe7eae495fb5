/*
 * Extension helpers on Transform: copying its pose into a TransformData value and searching its
 * descendants by name.
 */
using UnityEngine;

public static class TransformUtils{

	public static TransformData Clone(this Transform transform){

		return new TransformData() {
			position = transform.position,localPosition = transform.localPosition, rotation = transform.rotation, localRotation = transform.localRotation, localScale = transform.localScale, parent = transform.parent
		};
	}

	/// <summary>
	/// The first descendant with that name, at any depth, or null.
	/// </summary>
	public static Transform FindChildByName(this Transform transform, string name){

		// Depth-first: the whole subtree of child i is searched before child i+1, so a deep match
		// under an earlier child wins over a direct later child.
		for(int i = 0; i < transform.childCount; i++){
			Transform child = transform.GetChild(i);
			if(child.name == name)
				return child;

			Transform found = child.FindChildByName(name);
			if(found != null)
				return found;
		}
		return null;
	}
}
