using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The input lines of the start, as the device and the player would give them. Each input line
/// runs one frame, in which the device reports it.
/// </summary>
public static class Commands
{
	static readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();

	/// <summary>Runs one line; false once the line asks to quit.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return true;
		try
		{
			if (!Run(line, w))
				return false;
		}
		catch (Exception e)
		{
			// As the stand-in logs a script's exception; the run goes on.
			EngineHost.Print("exception: " + e.GetType().Name + ": " + e.Message + " in " + line.Trim());
		}
		return !EngineHost.QuitRequested;
	}

	static bool Run(string line, string[] w)
	{
		switch (w[0])
		{
		case "frames":
			EngineHost.Frames(int.Parse(w[1]));
			break;
		case "mouse":
			Mouse(F(w[1]), F(w[2]), w[3]);
			break;
		case "touch":
			Finger(int.Parse(w[1]), F(w[2]), F(w[3]), w[4]);
			break;
		case "key":
			EngineHost.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			EngineHost.Frame();
			break;
		case "click":
			Click(w[1]);
			break;
		case "show":
			Show(w[1]);
			break;
		case "food":
			Food(w[1]);
			break;
		case "tool":
			SingleBehaviour<ToolLoader>.Instance.Load((string)typeof(ToolLoader).GetField(w[1] + "Scene").GetValue(SingleBehaviour<ToolLoader>.Instance));
			EngineHost.Frame();
			break;
		case "quit":
			return false;
		default:
			EngineHost.Print("unknown line: " + line);
			break;
		}
		return true;
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void Mouse(float x, float y, string what)
	{
		EngineHost.SetMousePosition(new Vector3(x, y, 0));
		if (what != "move")
			EngineHost.SetMouseButton(0, what == "down");
		EngineHost.Frame();
	}

	/// <summary>A finger as the device reports it: Began and Moved turn Stationary after their frame, Ended leaves.</summary>
	public static void Finger(int id, float x, float y, string phase)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.position = new Vector2(x, y);
		touch.phase = phase == "began" ? TouchPhase.Began : phase == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
		fingers[id] = touch;
		SendFingers();
		EngineHost.Frame();
		if (touch.phase == TouchPhase.Ended)
			fingers.Remove(id);
		else
		{
			touch.phase = TouchPhase.Stationary;
			fingers[id] = touch;
		}
		SendFingers();
	}

	static void SendFingers()
	{
		Touch[] touches = new Touch[fingers.Count];
		fingers.Values.CopyTo(touches, 0);
		EngineHost.SetTouches(touches);
	}

	/// <summary>Press and release on the named object's screen point, with a finger on a handheld, else the mouse.</summary>
	public static void Click(string name)
	{
		GameObject target = Find(name);
		if (target == null)
			return;
		Vector3 point = target.collider != null ? target.collider.bounds.center : target.transform.position;
		Vector3 screen = Camera.main.WorldToScreenPoint(point);
		if (SystemInfo.deviceType == DeviceType.Handheld)
		{
			Finger(0, screen.x, screen.y, "began");
			Finger(0, screen.x, screen.y, "ended");
		}
		else
		{
			Mouse(screen.x, screen.y, "down");
			Mouse(screen.x, screen.y, "up");
		}
	}

	public static GameObject Find(string name)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.name == name)
				return t.gameObject;
		}
		EngineHost.Print("no object named " + name);
		return null;
	}

	/// <summary>A food from the example's blueprints comes into the current tool, as the fridge would hand it.</summary>
	public static FoodGameObject Food(string name)
	{
		FoodGameObject fgo = SingleBehaviour<FoodController>.Instance.SpawnFood(new FoodInstance(Foods.Get(name)));
		EngineHost.Print(string.Format("food: {0} at {1} scale {2}", name, fgo.trans.position, fgo.Scale.x));
		EngineHost.Frame();
		return fgo;
	}

	/// <summary>Prints the place of each object of that name and its components' public fields and properties.</summary>
	public static void Show(string name)
	{
		bool found = false;
		foreach (Transform each in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (each.name == name)
			{
				Show(each.gameObject);
				found = true;
			}
		}
		if (!found)
			EngineHost.Print("no object named " + name);
	}

	static void Show(GameObject go)
	{
		string name = go.name;
		Transform t = go.transform;
		EngineHost.Print(string.Format("{0}: position {1} rotation {2} scale {3}", name, t.position, t.eulerAngles, t.localScale));
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform)
				continue;
			StringBuilder sb = new StringBuilder("  " + c.GetType().Name + ":");
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(Behaviour) || m.DeclaringType == typeof(MonoBehaviour) || m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(object))
					continue;
				object value;
				if (m is FieldInfo)
					value = ((FieldInfo)m).GetValue(c);
				else if (m is PropertyInfo && ((PropertyInfo)m).CanRead && ((PropertyInfo)m).GetIndexParameters().Length == 0 && m.Name != "material" && m.Name != "mesh")
					value = ((PropertyInfo)m).GetValue(c, null);
				else
					continue;
				sb.Append(" ").Append(m.Name).Append("=").Append(Format(value));
			}
			EngineHost.Print(sb.ToString());
		}
	}

	static string Format(object value)
	{
		// A material as drawn; a renderer's shows through sharedMaterial, as reading material makes a copy.
		Material material = value as Material;
		if (material)
			return string.Format("{0} (color {1} queue {2} texture {3})", material.name, material.color, material.renderQueue, Format(material.mainTexture)).TrimStart();
		FoodInstance food = value as FoodInstance;
		if (food != null)
			return string.Format("{0} (cooked {1} tastes {2})", food.OriginBlueprint.name, Format(food.Cooked), Format(food.SpiceTastes));
		if (value is UnityEngine.Object)
			return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
		if (value == null)
			return "null";
		if (value is IEnumerable && !(value is string))
		{
			List<string> items = new List<string>();
			foreach (object item in (IEnumerable)value)
				items.Add(Format(item));
			return "[" + string.Join(", ", items) + "]";
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
