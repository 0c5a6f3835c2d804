// Stand-in for the Unity engine: its built-in components and assets, plain. They keep what is set
// on them; nothing is drawn or heard, and only a Rigidbody's velocity moves anything.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>Moves the body each physics step, unless it is kinematic.</summary>
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;
		public float angularDrag = 0.05f;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>A contact, as the engine reports it. There is no physics here: a host makes one for the object touched and sends it with SendMessage("OnCollisionEnter" or "OnCollisionExit", collision).</summary>
	public class Collision
	{
		public Collision(GameObject touched) { gameObject = touched; }

		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Texture : Object
	{
		public TextureWrapMode wrapMode;
		public int width, height;
	}

	public class Texture2D : Texture
	{
	}

	public class RenderTexture : Texture
	{
		public bool isPowerOfTwo;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Flare : Object
	{
	}

	public class Shader : Object
	{
		internal static Dictionary<string, Matrix4x4> globals = new Dictionary<string, Matrix4x4>();

		public static void SetGlobalMatrix(string propertyName, Matrix4x4 matrix) { globals[propertyName] = matrix; }
		public static Matrix4x4 GetGlobalMatrix(string propertyName) { return globals[propertyName]; }
	}

	public class Material : Object
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();

		public Shader shader;

		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return properties.ContainsKey(propertyName) ? (Texture)properties[propertyName] : null; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return properties.ContainsKey(propertyName) ? (float)properties[propertyName] : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor;
		public bool useOcclusionCulling = true;
		public int cullingMask = -1;
		public bool orthographic;
		public float orthographicSize = 5;
		public RenderTexture targetTexture;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		public void SetReplacementShader(Shader shader, string replacementTag) { }
		public void Render() { }

		/// <summary>The view's local-to-world transform, looking down its negative z as the engine's views do.</summary>
		public Matrix4x4 cameraToWorldMatrix { get { return Matrix4x4.TRS(transform.position, transform.rotation, new Vector3(1, 1, -1)); } }

		/// <summary>A plain perspective projection onto this camera's pixel rectangle; z is the depth.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float f = 1 / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / p.z;
			return new Vector3(rect.x * Screen.width + w / 2 * (1 + p.x * f * h / w), rect.y * Screen.height + h / 2 * (1 + p.y * f), p.z);
		}
	}

	public class Projector : Behaviour
	{
		public bool orthographic;
		public int ignoreLayers;
		public Material material;
		public float orthographicSize = 10;
		public float nearClipPlane = 0.1f;
		public float farClipPlane = 100;
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float intensity = 1;
		public Color color = Color.white;
		public LightShadows shadows;
		public Flare flare;

		/// <summary>The active lights of that type.</summary>
		public static Light[] GetLights(LightType type, int layer)
		{
			return Object.FindObjectsOfType<Light>().Where(l => l.type == type && l.enabled).ToArray();
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public bool enableEmission = true;
		public int emitted;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { emitted += count; }
	}

	public class ParticleEmitter : Component
	{
		public int emitted;

		public void Emit() { emitted++; }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		float startTime = float.MinValue;

		public AudioClip clip;

		/// <summary>True for the length of the clip after Play.</summary>
		public bool isPlaying { get { return clip != null && Time.time < startTime + clip.length; } }

		public void Play() { startTime = Time.time; }
	}

	public class Animation : Behaviour
	{
		string playing;

		public bool Play(string animation)
		{
			playing = animation;
			return true;
		}

		public bool IsPlaying(string name) { return playing == name; }
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class Terrain : Behaviour
	{
		public float basemapDistance;
		public float treeDistance;
		public float treeBillboardDistance;
	}

	/// <summary>Records the RPCs sent in Host.Rpcs.</summary>
	public class NetworkView : Behaviour
	{
		public void RPC(string name, RPCMode mode, params object[] args) { Host.Rpcs.Add((name, mode, args)); }
	}
}
