// Stand-in for the Unity engine: its player loop, and the few calls by which a host program
// (the example, the tests) plays the engine's part: run frames, reset, register assets, press keys.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation
		{
			internal string method;
			internal float due, rate;
		}

		internal class Routine
		{
			internal System.Collections.IEnumerator body;
			internal string name;
			internal int resumeFrame;
			internal float resumeTime;
			internal bool done;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>True while a scene is being built: its scripts wake on the first frame.</summary>
		internal static bool loading = true;

		/// <summary>The RPCs sent through NetworkView, in order: there is no peer to receive them.</summary>
		public static List<(string Name, RPCMode Mode, object[] Args)> Rpcs = new List<(string, RPCMode, object[])>();

		/// <summary>Empties the scene and the engine's statics, ready to build the next scene.</summary>
		public static void Reset()
		{
			scene.Clear();
			destroyQueue.Clear();
			assets.Clear();
			keys.Clear();
			Rpcs.Clear();
			loading = true;
			Time.time = Time.realtimeSinceStartup = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			PlayerPrefs.values.Clear();
			Network.isServer = Network.isClient = false;
			Application.loadedLevelName = string.Empty;
			QualitySettings.level = (int)QualityLevel.Good;
			QualitySettings.shadowDistance = 150;
			LightmapSettings.lightmaps = new LightmapData[0];
			Shader.globals.Clear();
			Input.acceleration = Vector3.zero;
			Random.InitState(0);
		}

		/// <summary>Makes the object loadable by Resources.Load under the path; a game object becomes an asset, out of the scene.</summary>
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject)
			{
				foreach (Transform t in ((GameObject)asset).GetComponentsInChildren<Transform>(true))
					scene.Remove(t.gameObject);
			}
		}

		/// <summary>The key reads as pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static void Run(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i > 0; i--)
				Frame();
		}

		/// <summary>One frame: one physics step, then the frame's updates, invokes, coroutines and destroys.</summary>
		public static void Frame()
		{
			if (loading)
			{
				loading = false;
				foreach (GameObject go in scene.ToArray())
				{
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
					{
						if (!mb.awoken && go.activeInHierarchy)
							Awaken(mb);
					}
				}
			}
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Time.fixedDeltaTime;
			Broadcast("FixedUpdate");
			foreach (Rigidbody rb in Live().SelectMany(go => go.components.OfType<Rigidbody>()).ToArray())
			{
				if (!rb.isKinematic)
					rb.transform.position += rb.velocity * Time.deltaTime;
			}
			Broadcast("Update");
			foreach (MonoBehaviour mb in Scripts())
			{
				foreach (Invocation i in mb.invocations.ToArray())
				{
					if (!mb.invocations.Contains(i) || Time.time < i.due - 1e-4f || !mb.gameObject.activeInHierarchy)
						continue;
					if (i.rate < 0)
						mb.invocations.Remove(i);
					else
						i.due += i.rate;
					mb.Call(i.method, null);
				}
				foreach (Routine r in mb.routines.ToArray())
				{
					if (!r.done && Time.frameCount >= r.resumeFrame && Time.time >= r.resumeTime - 1e-4f && mb.gameObject.activeInHierarchy)
						Step(mb, r);
				}
				mb.routines.RemoveAll(r => r.done);
			}
			Broadcast("LateUpdate");
			foreach (Camera camera in Live().SelectMany(go => go.components.OfType<Camera>()).Where(c => c.enabled).ToArray())
			{
				foreach (MonoBehaviour mb in camera.gameObject.components.OfType<MonoBehaviour>().Where(m => m.enabled && m.started).ToArray())
					mb.Call("OnPreCull", null);
			}
			while (destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj is GameObject)
					DestroyNow((GameObject)obj);
				else if (obj is Component && obj)
				{
					MonoBehaviour mb = obj as MonoBehaviour;
					if (mb != null && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy)
						mb.Call("OnDisable", null);
					obj.destroyed = true;
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
			}
			keys.Clear();
			Time.frameCount++;
		}

		static IEnumerable<GameObject> Live() { return scene.Where(go => go.activeInHierarchy); }

		static MonoBehaviour[] Scripts() { return scene.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray(); }

		/// <summary>Calls the method on every enabled script of the active objects, starting first those not started yet.</summary>
		static void Broadcast(string methodName)
		{
			foreach (MonoBehaviour mb in Scripts())
			{
				if (!mb.destroyed && mb.enabled && mb.awoken && !mb.started && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					mb.Call("Start", null);
				}
			}
			foreach (MonoBehaviour mb in Scripts())
			{
				if (!mb.destroyed && mb.enabled && mb.started && mb.gameObject.activeInHierarchy)
					mb.Call(methodName, null);
			}
		}

		internal static void Awaken(MonoBehaviour mb)
		{
			mb.awoken = true;
			mb.Call("Awake", null);
			if (mb.enabled && mb.gameObject.activeInHierarchy)
				mb.Call("OnEnable", null);
		}

		/// <summary>The object and its children have just become active.</summary>
		internal static void Activate(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
			{
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!mb.awoken)
						Awaken(mb);
					else if (mb.enabled)
						mb.Call("OnEnable", null);
				}
			}
		}

		/// <summary>The object and its children are about to become inactive: their coroutines end.</summary>
		internal static void Deactivate(GameObject root)
		{
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
			{
				foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToArray())
				{
					if (mb.enabled && mb.awoken)
						mb.Call("OnDisable", null);
					mb.StopAllCoroutines();
				}
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			if (go.activeInHierarchy)
				Deactivate(go);
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				foreach (Component c in t.gameObject.components)
					c.destroyed = true;
				t.gameObject.destroyed = true;
				scene.Remove(t.gameObject);
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		/// <summary>Runs the routine to its next yield, and notes when it resumes.</summary>
		internal static void Step(MonoBehaviour mb, Routine r)
		{
			if (!r.body.MoveNext())
			{
				r.done = true;
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeFrame = Time.frameCount + 1;
			r.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
		}
	}
}
