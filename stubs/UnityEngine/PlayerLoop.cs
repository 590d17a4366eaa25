// Stand-in for Unity's player loop (UnityEngine, internal): what lives in the scene and the order of one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	internal static class PlayerLoop {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<MonoBehaviour> starts = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
		internal static int endsOfFrame;
		static double fixedTimeLeft;
		// While a scene builder runs, scripts wait here for their Awake and OnEnable, as a scene's objects are all
		// read before any of them wakes.
		internal static List<MonoBehaviour> building;

		// An exception in a script is logged, and the frame goes on, as on the engine.
		internal static void Report(Exception e, string where) {
			EngineHost.Print("exception: " + e.GetType().Name + ": " + e.Message + " in " + where);
		}

		// Active in the hierarchy, and enabled when it is a Behaviour.
		static bool Runs(Component c) {
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		static void Send(string message) {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour script = c as MonoBehaviour;
				if (script != null && script.started && Runs(script))
					script.Call(message, null);
			}
		}

		internal static void Frame() {
			Time.frameDelta = EngineHost.FrameTime;
			Time.now += EngineHost.FrameTime;
			Time.frameCount++;
			HashSet<KeyCode> keysUp = Input.keysUp;
			Input.keysUp = Input.released;
			Input.released = keysUp;

			for (fixedTimeLeft += EngineHost.FrameTime; fixedTimeLeft >= Time.fixedDeltaTime; fixedTimeLeft -= Time.fixedDeltaTime) {
				Time.inFixedStep = true;
				Send("FixedUpdate");
				foreach (Component c in components.ToArray())
					if (Runs(c))
						c.EngineFixedUpdate();
				Time.inFixedStep = false;
			}

			MonoBehaviour[] starting = starts.ToArray();
			starts.RemoveRange(0, starting.Length);
			foreach (MonoBehaviour script in starting) {
				if (!script.destroyed && script.live && !script.started) {
					script.started = true;
					script.Call("Start", null);
				}
			}
			Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (c.DueAfterUpdate())
					c.Step();
			foreach (Component c in components.ToArray())
				if (Runs(c))
					c.EngineUpdate();
			Send("LateUpdate");
			// Destroyed before rendering, so the end of the frame finds them gone; what the end of the frame
			// destroys goes after it.
			DestroyDue();
			endsOfFrame++;
			foreach (Coroutine c in coroutines.ToArray())
				if (c.DueAtEndOfFrame())
					c.Step();
			DestroyDue();

			KeyValuePair<string, bool>[] due = loads.ToArray();
			loads.Clear();
			foreach (KeyValuePair<string, bool> load in due) {
				if (!load.Value)
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parent == null)
							go.DestroyNow();
				building = new List<MonoBehaviour>();
				EngineHost.scenes[load.Key]();
				List<MonoBehaviour> built = building;
				building = null;
				foreach (MonoBehaviour script in built)
					script.UpdateState();
			}
			Input.keysUp.Clear();
		}

		static void DestroyDue() {
			for (int i = 0; i < destroys.Count; ) {
				if (destroys[i].Value > Time.time) {
					i++;
					continue;
				}
				Object obj = destroys[i].Key;
				destroys.RemoveAt(i);
				obj.DestroyNow();
			}
		}

		// Prints at once; the scene changes at the end of the frame.
		internal static void Load(string name, bool additive) {
			string line = (additive ? "load additive: " : "load: ") + name;
			if (!EngineHost.scenes.ContainsKey(name)) {
				EngineHost.Print(line + " (no such scene)");
				return;
			}
			EngineHost.Print(line);
			loads.Add(new KeyValuePair<string, bool>(name, additive));
		}

		internal static void Reset() {
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					go.DestroyNow();
			objects.Clear();
			components.Clear();
			starts.Clear();
			coroutines.Clear();
			destroys.Clear();
			loads.Clear();
			endsOfFrame = 0;
			fixedTimeLeft = 0;
			Time.now = 0;
			Time.frameDelta = 0f;
			Time.frameCount = 0;
		}
	}
}
