/*
 * Projects a soft shadow of the player's aircraft (target) onto the ground while it flies below
 * altitude 300. Start builds a child object holding an orthographic camera and a Projector. The
 * camera renders only layer 8, with a replacement shader, into one of two render textures, and the
 * Projector casts that texture back through projectorMaterial. Each LateUpdate aims the rig along
 * the first directional light on the Default layer and places it 50 units behind the target. It
 * also picks the high- or low-resolution map by altitude and re-renders only when the relative
 * angle changes or enough frames pass. The projector's _Fade dims the shadow with altitude and at
 * grazing sun angles.
 */
using UnityEngine;

public class CharacterShadow : MonoBehaviour
{

	public GameObject target;
	public LayerMask ignorelayers;
	public Texture2D FallOff;
	public Material ShaderRef;
	public float castingDistance = 10.0f;
	public float lightness = 0.3f;
	public int textureSize = 256;
	public float Size = 12;
	
	private Camera childCamera;
	private RenderTexture shadowmapHD;
	private RenderTexture shadowmapSD;
	private GameObject child;
	private Projector proj;
	[SerializeField] private Material m_ProjectorMaterial;
	private Material projectorMaterial{get{return m_ProjectorMaterial;}}
	
	private enum ShadowState{Disable,Low,High};
	private ShadowState currentState = ShadowState.Disable;
	
	#region Precision
	protected Vector3 lastAngle = Vector3.zero;
	private int lastFrame = -1;
	private bool needRender = true;
	#endregion
	
	void Start ()
	{
		
		// GlobalLevel 1 halves textureSize and 0 quarters it, so the default 256 becomes 128 or
		// 64.
		if(QualitySet.GlobalLevel==1)
			textureSize=textureSize/2;
		if(QualitySet.GlobalLevel==0)
			textureSize=textureSize/4;
		
		shadowmapHD = new RenderTexture (textureSize, textureSize, 0, RenderTextureFormat.RGB565);
		shadowmapHD.wrapMode = TextureWrapMode.Clamp;
		shadowmapHD.isPowerOfTwo = true;
		
		// The low map's side is a quarter of the high map's, so 256 gives 64 and 64 gives 16.
		shadowmapSD = new RenderTexture (textureSize/4, textureSize/4, 0, RenderTextureFormat.RGB565);
		shadowmapSD.wrapMode = TextureWrapMode.Clamp;
		shadowmapSD.isPowerOfTwo = true;
		
		if (!target) {
			Debug.Log ("No target assigned! Disabling CharacterShadow script");
			enabled = false;
			return;
		}
		
		child = new GameObject ("ChildCamProjector", new System.Type[2]{ typeof(Camera), typeof(Projector)});
		
		childCamera = child.GetComponent<Camera> ();
		
		childCamera.clearFlags = CameraClearFlags.SolidColor;
		childCamera.backgroundColor = Color.white;
		childCamera.useOcclusionCulling = false;
		// With an empty tag, every object the camera renders uses ShaderRef's shader.
		childCamera.SetReplacementShader (ShaderRef.shader, "");
		
		childCamera.cullingMask = (1 << targetLayer);
		childCamera.orthographic = true;
		childCamera.orthographicSize = Size;
		// The camera stays disabled, so it renders only when LateUpdate calls Render.
		childCamera.enabled = false;
		childCamera.renderingPath = RenderingPath.UsePlayerSettings;
		
		proj = (Projector)child.GetComponent (typeof(Projector));
		proj.orthographic = true;
		proj.ignoreLayers = ( int )ignorelayers;
		proj.material = projectorMaterial;
		proj.material.SetTexture ("_FalloffTex", FallOff);
		proj.orthographicSize = Size;
		proj.nearClipPlane = 1.0f;
		proj.farClipPlane = castingDistance;
		
		
		child.transform.parent = transform;
		
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		
		child.SetActive (false);
		child.SetActive (true);
		
		// The projector stays off until LateUpdate sees the aircraft below 300.
		proj.enabled = false;
		currentState = ShadowState.Disable;
	}
	
	void OnDestroy ()
	{
		// The shadow maps are made in Start, also when the script then disables itself.
		Destroy (shadowmapHD);
		Destroy (shadowmapSD);
	}
	
	
	private static int targetLayer = 8;
	
	void LateUpdate ()
	{
		
		// At 300 or above, the else branch hides the projector and resets the state to Disable, so
		// the next descent reassigns a map and forces a render.
		if(Level.ActiveLevel.ActiveAircraft.Altitude<300)
		{
			float fade=1.0f;
			// sunA is the light's pitch in degrees; values near 0 or 360 mean the light is almost
			// horizontal.
			float sunA=Mathf.Abs(Light.GetLights(LightType.Directional,LayerMask.NameToLayer("Default"))[0].transform.eulerAngles.x);
			
			// Within 10 degrees of horizontal, the rig stops following the light and uses zero
			// local rotation, and the fade drops to 0.4.
			if(sunA<10 || sunA>350)
			{
				fade*=0.4f;
				transform.localEulerAngles=Vector3.zero;
				transform.position=target.transform.position-transform.forward*50;
			}
			else if(sunA<20 || sunA>340)
			{
				float add=1.0f;
				if(sunA<20)
				{
					// Between 10 and 20 degrees, the fade ramps linearly from 0.6 to 1.0; for
					// example, sunA 15 gives 1 - 5/10*0.4 = 0.8, and 345 gives the same.
					add=1.0f-(20-sunA)/10.0f*.4f;
				}
				else
				{
					add=1.0f-(sunA-340)/10.0f*.4f;
				}
				fade*=add;
				transform.eulerAngles=Light.GetLights(LightType.Directional,LayerMask.NameToLayer("Default"))[0].transform.eulerAngles;
				transform.position=target.transform.position-transform.forward*50;
			}
			else
			{
				transform.eulerAngles=Light.GetLights(LightType.Directional,LayerMask.NameToLayer("Default"))[0].transform.eulerAngles;
				transform.position=target.transform.position-transform.forward*50;
			}
			
			// The altitude factor scales the fade down to zero at 300; at altitude 150, it
			// multiplies by 0.5.
			fade*=1.0f-Level.ActiveLevel.ActiveAircraft.Altitude/300.0f;
			
			// Switching up below 50 and down only above 55 leaves the state unchanged between 50
			// and 55, which stops the map from flipping every frame near the boundary.
			if(Level.ActiveLevel.ActiveAircraft.Altitude<50 && currentState!=ShadowState.High)
			{
				currentState=ShadowState.High;
				childCamera.targetTexture=shadowmapHD;
				proj.material.SetTexture("_ShadowTex",shadowmapHD);
				needRender = true;
			}
			else
			if(Level.ActiveLevel.ActiveAircraft.Altitude>55 && currentState!=ShadowState.Low)
			{
				currentState=ShadowState.Low;
				childCamera.targetTexture=shadowmapSD;
				proj.material.SetTexture("_ShadowTex",shadowmapSD);
				needRender = true;
			}
			
			// Check rotation change
			if(Vector3.Distance(lastAngle,transform.eulerAngles-target.transform.eulerAngles)>0.1f)
			{
				needRender = true;
			}
					
			// Check time change
			if(Time.frameCount-lastFrame>10/(QualitySet.GlobalLevel+1))
			{
				needRender = true;	
			}
			
			if(needRender)
			{
				lastFrame = Time.frameCount;
				lastAngle = transform.eulerAngles-target.transform.eulerAngles;
				needRender = false;
				// Renders into whichever map the current state assigned.
				childCamera.Render();
			}
			proj.material.SetFloat("_Fade",fade);
			proj.enabled=true;
		}
		else
		{
			proj.enabled=false;
			currentState=ShadowState.Disable;
		}
		
	}
}
