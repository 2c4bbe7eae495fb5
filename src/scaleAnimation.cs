/*
 * Tweens this object's scale from its starting scale to scaleVector with LeanTween, using the set
 * ease, loop type, loop count and delay.
 */
using UnityEngine;

public class scaleAnimation : MonoBehaviour {

	public Vector3 iniScaleVector;
	public Vector3 scaleVector;
	public float time;
	public bool init_on_enable;
	
	void Start () {
		iniScaleVector = transform.localScale;
	}
	
	void OnEnable()
	{
		// On the first enable, OnEnable runs before Start, so iniScaleVector still holds its
		// inspector value.
		if(init_on_enable)
			animScale();
	}
	
	public void animScale()
	{
		transform.localScale = iniScaleVector;
		
		LeanTween.resumeAll();
		
		LeanTween.scale(gameObject, scaleVector, time).setEase(tween_anim).setLoopType(lean_tween_type).setLoopCount(loop_count).setDelay(delay);
	}

	public float delay;
	public LeanTweenType tween_anim = LeanTweenType.linear;
	public LeanTweenType lean_tween_type = LeanTweenType.pingPong;
	public int loop_count = 2;
}
