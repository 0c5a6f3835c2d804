/*
 * Keeps a per-step copy of the player aircraft's flight state and of the current radar waypoint,
 * reachable through the static ActiveStateManager set in Awake. While a level is playing and
 * unpaused, FixedUpdate reads the values from Level.ActiveLevel and passes them to SetAircraft and
 * SetTarget, which store them and derive vertical speed and acceleration. Those setters and
 * SetTargetName are also RPC targets. On a server with Master.RemoteControlled they repeat the
 * same call to the other peers, so clients end up with the same fields. SetTargetName also writes
 * the name into on-screen labels.
 */
using UnityEngine;

public class StateManager : MonoBehaviour
	{
		/// <summary>
		/// Divide a metre value by this to get feet, e.g. 1000 / 0.3048 ≈ 3281 ft.
		/// </summary>
		public const float meterToFeetDivision = 0.3048f;
		
		/// <summary>
		/// Divide a metres-per-second value by this to get knots, e.g. 100 / 0.514444 ≈ 194 kt.
		/// </summary>
		public const float meterToKnotDivision = 0.514444f;
		[HideInInspector]
		public static StateManager ActiveStateManager;

		[HideInInspector]
		public int ILSState;
		
		[HideInInspector]
		public float Speed;
		
		[HideInInspector]
		public float TargetSpeed = 180.0554f;

		[HideInInspector]
		public float Altitude;
		
		[HideInInspector]
		public float TargetAlt = 3505.2f;
		
		[HideInInspector]
		public bool CombactMode;
		
		[HideInInspector]
		public bool Vertical;
		[HideInInspector]
		public float LevelTime;

		[HideInInspector]
		public float DeltaSpeed;

		[HideInInspector]
		public float VerticalSpeed;
		
		
		[HideInInspector]
		public Vector3 AircraftPosition = Vector3.zero;
		
		[HideInInspector]
		public Vector3 AircraftEulerAngles = Vector3.zero;
		
		[HideInInspector]
		public Vector3 TargetPosition = Vector3.zero;
		
		[HideInInspector]
		public Vector3 TargetEulerAngles = Vector3.zero;

		[HideInInspector]
		public float FuelLeft =1;
		
		[HideInInspector]
		public string TargetName = string.Empty;
		[HideInInspector]
		public int IflolsState =-1;
		
		
		
		/// <summary>
		/// -999 marks "no earlier sample", so the first SetAircraft call reports a zero rate
		/// instead of a difference against nothing.
		/// </summary>
		float lastSpeed = -999;
		float lastYPosition = -999;
		
		
		void Awake()
			{
				ActiveStateManager = this;
			}
		
		void Start()
			{
				// Only non-clients are switched on here; a client keeps the enabled state it was
				// set up with, and its fields are filled by incoming RPCs.
				if (!Network.isClient)
					{
						enabled=true;
					}
			}
		
		
		void FixedUpdate()
			{
				if (Level.ActiveLevel != null && Master.GameState == eGameState.PLAYING && !Master.Paused)
					{						
						SetAircraft(Level.ActiveLevel.ActiveAircraft.transform.position,Level.ActiveLevel.ActiveAircraft.transform.eulerAngles,Level.ActiveLevel.ActiveAircraft.Velocita,Level.ActiveLevel.ActiveAircraft.Altitude,Level.ActiveLevel.IflolsState,Level.ActiveLevel.ILSState,Level.ActiveLevel.ActiveAircraft.Vertical,Level.ActiveLevel.ActiveAircraft.FuelLeft/Level.ActiveLevel.ActiveAircraft.InitialFuel,Level.ActiveLevel.LevelTime);
						// When there is no current waypoint, the target fields keep their last
						// values.
						if (Level.ActiveLevel.RadarCurrentWaypoint != null) 
						{
							SetTarget(Level.ActiveLevel.RadarCurrentWaypoint.transform.position,Level.ActiveLevel.RadarCurrentWaypoint.transform.eulerAngles);
						}
					}
			}
		
		
		
		[RPC]
		public void SetAircraft(Vector3 position, Vector3 eulerangles, float speed, float altitude, int iflolsState, int ilsState, bool vertical, float fuelLeft, float levelTime)
			{                
				AircraftPosition = position;
				AircraftEulerAngles=eulerangles;
				IflolsState=iflolsState;
				ILSState=ilsState;
				Speed = speed;
				Altitude=altitude;
				
				FuelLeft = fuelLeft;
				LevelTime = levelTime;
				
				// The rate is the change since the previous call divided by Time.deltaTime, e.g. y
				// rising from 100 to 101 over a 0.02 s step gives 50 units per second.
				if (lastYPosition!=-999)
					{
						VerticalSpeed = (position.y - lastYPosition)/Time.deltaTime;
					}
				else
					{
						VerticalSpeed = 0;
					}
				lastYPosition = position.y;
				
				// Same for speed: going from 200 to 200.5 over 0.02 s gives a DeltaSpeed of 25.
				if (lastSpeed!=-999)
					{
						DeltaSpeed = (speed - lastSpeed)/Time.deltaTime;
					}
				else
					{
						DeltaSpeed = 0;
					}
				lastSpeed=speed;
				
				Vertical=vertical;
				
				FuelLeft = fuelLeft;
				// Only the server forwards the call; receiving peers are not servers, so the call
				// is not echoed back again.
				if (Network.isServer && Master.RemoteControlled)
					{
						GetComponent<NetworkView>().RPC("SetAircraft",RPCMode.Others, position,eulerangles,speed,altitude,iflolsState,ilsState,vertical,fuelLeft,levelTime);						
					}
			}
		

		[RPC]
		public void SetTarget(Vector3 position, Vector3 eulerangles)
			{
				TargetPosition = position;
				TargetEulerAngles=eulerangles;
				if (Network.isServer && Master.RemoteControlled)
					{
						GetComponent<NetworkView>().RPC("SetTarget",RPCMode.Others, position,eulerangles);
					}
			}
		
		
		[RPC]
		public void SetTargetName(string targetName)
			{
				TargetName = targetName;
				if (Network.isServer && Master.RemoteControlled)
					{
						GetComponent<NetworkView>().RPC("SetTargetName",RPCMode.Others, TargetName);
					}
				// When a remote controller's control panel is present, it gets the name instead of
				// the level's own controls and cockpit.
				if (RemoteController.instance != null && RemoteController.instance.Controls != null)
					{
						GUI_Target_Name_Label[] labls = RemoteController.instance.Controls.GetComponentsInChildren<GUI_Target_Name_Label>();
						
						foreach (GUI_Target_Name_Label labl in labls)
							{
								labl.transform.GetComponent<UILabel>().text=targetName;
							}
					}
				else
					{
						// Level.ActiveLevel must exist here; the UI labels under Controls and the
						// 3D text in the Cockpit both get the same name.
						if (Level.ActiveLevel.Controls !=null)
							{
								GUI_Target_Name_Label[] labls = Level.ActiveLevel.Controls.GetComponentsInChildren<GUI_Target_Name_Label>();
								
								foreach (GUI_Target_Name_Label labl in labls)
									{
										labl.transform.GetComponent<UILabel>().text=targetName;
									}
							}

						if (Level.ActiveLevel.Cockpit != null)
							{
								GUILabelTarget[] labls = Level.ActiveLevel.Cockpit.GetComponentsInChildren<GUILabelTarget>();
								
								foreach (GUILabelTarget labl in labls)
									{
										labl.transform.GetComponent<TextMesh>().text=targetName;
									}
							}
					}
			}
	}
