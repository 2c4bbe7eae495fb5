// The player: does Unity's part for the viewer's scripts on the engine stand-in, and no more. It
// builds the scene, runs its frames and takes one user action a line from standard input:
//   call TYPE.METHOD [ARG]   a button: METHOD of the scene's TYPE component
//   slide PATH VALUE         moves the slider at PATH
//   click PATH X Y           a finger presses and lifts at X,Y on the UI control at PATH
//   drag DX DY [PATH]        one finger drags, on the 3D view or from the control at PATH
//   pinch D                  two fingers spread (D > 0) or close (D < 0) by D pixels
//   key escape               the back key
//   wait SECONDS             frames run for that much game time
//   show [PATH]              prints the active objects under PATH, or all, and the ambient light
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Player
{
	public const float FRAME = 1 / 30f;
	// The frames that a gesture's fingers move over.
	const int STEPS = 8;
	static readonly Touch[] none = new Touch[0];

	public static void Main()
	{
		Player player = new Player();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			player.run(line);
	}

	public Player()
	{
		Engine.Reset();
		ViewerScene.build();
		wait(0.2f);
	}

	// Runs one action, then frames for a short while so that what it started can show.
	public void run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			act(words);
		}
		catch (Exception e)
		{
			Console.WriteLine("cannot run \"" + line + "\": " + (e.InnerException ?? e).Message);
		}
		wait(0.2f);
	}

	void act(string[] w)
	{
		switch (w[0])
		{
			case "call": call(w[1], w.Length > 2 ? w[2] : null); break;
			case "slide": find(w[1]).GetComponent<UnityEngine.UI.Slider>().value = number(w[2]); break;
			case "click": click(find(w[1]), new Vector2(number(w[2]), number(w[3]))); break;
			case "drag": drag(new Vector2(number(w[1]), number(w[2])), w.Length > 3 ? find(w[3]) : null); break;
			case "pinch": pinch(number(w[1])); break;
			case "key":
				if (w[1] != "escape") throw new ArgumentException("the only key is escape");
				frame(none, KeyCode.Escape);
				break;
			case "wait": wait(number(w[1])); break;
			case "show": show(w.Length > 1 ? find(w[1]) : null); break;
			default: throw new ArgumentException("no such action");
		}
	}

	static float number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject find(string path)
	{
		return GameObject.Find(path) ?? throw new ArgumentException("no active object at " + path);
	}

	// Every object of the scene, active or not: a button may call into a hidden panel.
	public static IEnumerable<GameObject> all()
	{
		return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(g => tree(g.transform));
	}

	static IEnumerable<GameObject> tree(Transform t)
	{
		return Enumerable.Range(0, t.childCount).SelectMany(i => tree(t.GetChild(i))).Prepend(t.gameObject);
	}

	public static Component component(string type)
	{
		return all().SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == type)
			?? throw new ArgumentException("no " + type + " in the scene");
	}

	// ARG as the method takes it: a number, or the name of a GameObject.
	void call(string target, string arg)
	{
		string[] names = target.Split('.');
		Component c = component(names[0]);
		MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == (arg == null ? 0 : 1))
			?? throw new ArgumentException(names[0] + " has no method " + names[1] + (arg == null ? " without" : " with one") + " argument");
		object[] args = null;
		if (arg != null)
		{
			Type type = method.GetParameters()[0].ParameterType;
			args = new[] { type == typeof(GameObject)
				? all().FirstOrDefault(g => g.name == arg) ?? throw new ArgumentException("no object named " + arg)
				: Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
		}
		method.Invoke(c, args);
	}

	void frame(Touch[] touches, KeyCode key = KeyCode.None)
	{
		Input.Set(touches, key);
		Engine.RunFrame(FRAME);
		Input.Set(none);
	}

	public void wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FRAME); i > 0 && !Engine.quit; i--)
			frame(none);
	}

	static Touch touch(int finger, Vector2 at, Vector2 moved, TouchPhase phase)
	{
		return new Touch { fingerId = finger, position = at, deltaPosition = moved, phase = phase };
	}

	static Vector2 centre { get { return new Vector2(Screen.width / 2, Screen.height / 2); } }

	// A finger on a control is that control's: the event system tells the scripts so.
	static void press(GameObject control, Vector2 at, bool down)
	{
		PointerEventData data = new PointerEventData(EventSystem.current) { position = at };
		if (down)
		{
			EventSystem.current.pressed[0] = control;
			foreach (IPointerDownHandler handler in control.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
		}
		else
		{
			foreach (IPointerUpHandler handler in control.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
			EventSystem.current.pressed.Remove(0);
		}
	}

	void click(GameObject control, Vector2 at)
	{
		press(control, at, true);
		press(control, at, false);
		foreach (IPointerClickHandler handler in control.GetComponents<IPointerClickHandler>())
			handler.OnPointerClick(new PointerEventData(EventSystem.current) { position = at });
	}

	void drag(Vector2 by, GameObject control)
	{
		Vector2 at = control == null ? centre : (Vector2)control.transform.position;
		Vector2 step = new Vector2(by.x / STEPS, by.y / STEPS);
		if (control != null) press(control, at, true);
		frame(new[] { touch(0, at, new Vector2(0, 0), TouchPhase.Began) });
		for (int i = 0; i < STEPS; i++)
		{
			at += step;
			frame(new[] { touch(0, at, step, TouchPhase.Moved) });
		}
		frame(new[] { touch(0, at, new Vector2(0, 0), TouchPhase.Ended) });
		if (control != null) press(control, at, false);
	}

	// The fingers start far enough apart to end 50 pixels apart at the least.
	void pinch(float by)
	{
		float gap = 50 + Math.Max(0, -by);
		frame(fingers(gap, 0, TouchPhase.Began));
		for (int i = 0; i < STEPS; i++)
		{
			gap += by / STEPS;
			frame(fingers(gap, by / STEPS, TouchPhase.Moved));
		}
		frame(fingers(gap, 0, TouchPhase.Ended));
	}

	static Touch[] fingers(float gap, float moved, TouchPhase phase)
	{
		return new[] {
			touch(0, centre - new Vector2(gap / 2, 0), new Vector2(-moved / 2, 0), phase),
			touch(1, centre + new Vector2(gap / 2, 0), new Vector2(moved / 2, 0), phase) };
	}

	static void show(GameObject at)
	{
		foreach (GameObject g in at != null ? new[] { at } : SceneManager.GetActiveScene().GetRootGameObjects())
			print(g.transform, "");
		Console.WriteLine("ambient light " + RenderSettings.ambientLight);
	}

	static void print(Transform t, string indent)
	{
		if (!t.gameObject.activeSelf) return;
		Console.WriteLine(indent + t.name + "  " + t);
		foreach (Component c in t.gameObject.GetComponents<Component>().Skip(1))
			Console.WriteLine(indent + "  - " + c);
		for (int i = 0; i < t.childCount; i++)
			print(t.GetChild(i), indent + "    ");
	}
}
