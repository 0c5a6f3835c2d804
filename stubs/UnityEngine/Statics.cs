// Stand-in for the Unity engine: its static services (time, physics queries, resources, input,
// prefs, settings, network), its enums and its attributes. No device, renderer or peer behind them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>There is no geometry: nothing is ever hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			// Only each collider's transform position is measured against the radius, ignoring its
			// shape and size. Unity tests the collider's volume.
			return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
		}
	}

	public static class Resources
	{
		/// <summary>The asset registered under the path, else null.</summary>
		public static Object Load(string path)
		{
			Object asset;
			return Host.assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Only records the level asked for: there are no scene files to load.</summary>
		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public enum KeyCode { None, Space, Return, Escape, A, B, C, D, F, G, L, R, S, T, V }

	public static class Input
	{
		public static Vector3 acceleration;

		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.ContainsKey(key) ? (int)values[key] : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.ContainsKey(key) ? (float)values[key] : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? (string)values[key] : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		internal static int level = (int)QualityLevel.Good;
		public static float shadowDistance = 150;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Color fogColor;
		public static float fogDensity;
		public static Material skybox;
	}

	public class LightmapData
	{
		public Texture2D lightmapColor;
		public Texture2D lightmapDir;
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }

	public enum NetworkConnectionError { NoError }

	public struct NetworkPlayer
	{
		readonly string address;

		public NetworkPlayer(string ipAddress) { address = ipAddress; }

		public string ipAddress { get { return address; } }
	}

	/// <summary>Holds the engine's network state; no packet is sent.</summary>
	public static class Network
	{
		public static bool isServer { get; internal set; }
		public static bool isClient { get; internal set; }
		public static NetworkPlayer player { get { return new NetworkPlayer("127.0.0.1"); } }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			isServer = true;
			return NetworkConnectionError.NoError;
		}

		/// <summary>Tells every object of the scene OnConnectedToServer.</summary>
		public static NetworkConnectionError Connect(string host, int remotePort)
		{
			isClient = true;
			// OnConnectedToServer arrives inside this call, before Connect returns, whatever host
			// is given. Unity sends it in a later frame once the connection succeeds.
			foreach (GameObject go in Host.scene.Where(g => g.activeInHierarchy).ToArray())
				go.SendMessage("OnConnectedToServer", SendMessageOptions.DontRequireReceiver);
			return NetworkConnectionError.NoError;
		}

		/// <summary>
		/// Unlike Unity, no OnDisconnectedFromServer message is sent.
		/// </summary>
		public static void Disconnect() { isServer = isClient = false; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RenderTextureFormat { ARGB32, Depth, ARGBHalf, Shadowmap, RGB565 }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit, Forward, DeferredLighting }
	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Hard, Soft }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Method)]
	public class RPC : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
