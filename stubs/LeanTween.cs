// Stand-in for the LeanTween tweening plug-in: only the calls the scripts make. Tweens run frame
// by frame in the engine stand-in's loop, linearly, and end exactly on their final value.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, pingPong }

public class LTDescr
{
	internal GameObject target;
	internal float time, delay;
	// Called when the delay is over; gives what sets the tween's value at each fraction of its time.
	internal Func<Action<float>> begin;
	Action<float> apply;
	float passed;
	int loops = 1;
	bool pingPong, backwards;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	// Linear is the only ease here.
	public LTDescr setEase(LeanTweenType ease) { return this; }
	public LTDescr setLoopType(LeanTweenType type) { pingPong = type == LeanTweenType.pingPong; return this; }
	// How many runs, each way counting as one for a ping-pong.
	public LTDescr setLoopCount(int count) { loops = count; return this; }

	// Moves on by one frame; false once the tween has ended.
	internal bool update(float deltaTime)
	{
		if (target == null) return false;
		if (delay > 0)
		{
			delay -= deltaTime;
			return true;
		}
		if (apply == null) apply = begin();
		passed += deltaTime;
		float fraction = Math.Min(passed / time, 1);
		apply(backwards ? 1 - fraction : fraction);
		if (passed < time) return true;
		passed = 0;
		backwards = pingPong && !backwards;
		return --loops > 0;
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	static readonly List<LTDescr> tweens = new List<LTDescr>();

	static LTDescr add(GameObject target, float time, Func<Action<float>> begin)
	{
		if (runner == null)
		{
			tweens.Clear();
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		LTDescr tween = new LTDescr { target = target, time = time, begin = begin };
		tweens.Add(tween);
		return tween;
	}

	public static LTDescr value(GameObject target, Action<float> callback, float from, float to, float time)
	{
		return add(target, time, () => fraction => callback(from + (to - from) * fraction));
	}

	// From the scale the object has when the tween starts.
	public static LTDescr scale(GameObject target, Vector3 to, float time)
	{
		return add(target, time, () =>
		{
			Vector3 from = target.transform.localScale;
			return fraction => target.transform.localScale = from + (to - from) * fraction;
		});
	}

	// Nothing here pauses a tween, so there is none to resume.
	public static void resumeAll() { }

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
			if (!tween.update(Time.deltaTime)) tweens.Remove(tween);
	}
}
