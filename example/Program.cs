// The host's part, played here as Unity would: build one level scene with the game's classes,
// then run the engine loop, acting as the pilot, and print what the mission does.
using System;
using UnityEngine;

Host.Reset();
Master.SelectedPlayBox = new PlayBox { sceneName = "scene1" };

// The carrier, with the aircraft on its catapult.
GameObject carrierObject = new GameObject("Carrier");
Carrier carrier = carrierObject.AddComponent<Carrier>();
carrier.CarrierShip = new GameObject("CarrierShip");
carrier.CarrierShip.transform.parent = carrierObject.transform;
carrier.CarrierShip.AddComponent<RollioBeccheggio>();
carrier.LaunchAudio = carrierObject.AddComponent<AudioSource>();
carrier.LaunchParticleSystems = new ParticleSystem[0];

GameObject aircraftObject = new GameObject("Aircraft");
// Two units above the carrier's DeckHeight.
aircraftObject.transform.position = new Vector3(0, carrier.DeckHeight + 2, 0);
// Kinematic, so the aircraft holds still until InputManager.SetLancio clears the flag and gives it
// LaunchSpeed along its forward axis.
aircraftObject.AddComponent<Rigidbody>().isKinematic = true;
Aircraft aircraft = aircraftObject.AddComponent<Aircraft>();
aircraft.goEngineManager = new[] { aircraftObject.AddComponent<EngineManager>() };
// EngineManager.Update reads the throttle through InputManager.ActiveInputManager, which this
// component's Awake sets.
InputManager input = aircraftObject.AddComponent<InputManager>();
// Its Start joins ReplayManager.instance only if that exists by then; the Level object below
// carries the ReplayManager.
aircraftObject.AddComponent<ReplayObject>();
GameObject body = new GameObject("Body");
body.layer = 8;
// Bullet.OnTriggerEnter looks for the Aircraft on the parent of the collider it meets, so the
// collider sits on this child and not on the aircraft itself.
body.transform.parent = aircraftObject.transform;
Collider bodyCollider = body.AddComponent<SphereCollider>();

GameObject state = new GameObject("StateManager", typeof(StateManager), typeof(NetworkView));

// The mission: full throttle, launch, gear up, then the waypoint.
GameObject levelObject = new GameObject("Level", typeof(ReplayManager));
// Level.Start runs later and makes Steps[0] current, so the steps added below are already in place
// when it does.
Level level = levelObject.AddComponent<Level>();
level.ActiveAircraft = aircraft;
level.ActiveCarrier = carrierObject;
// The steps run in list order, and Level.NextStep after the last one sets the game state to
// ACCOMPLISHED.
level.Steps.Add(new LevelStep_ThrottleMax(new TextMessageEntity("msg_throttle", 3)));
level.Steps.Add(new LevelStep_Launch { Message = new TextMessageEntity("msg_launch", 4), Distance = 300 });
level.Steps.Add(new LevelStep_GearUp(new TextMessageEntity("msg_gearup", 4)));
level.Steps.Add(new LevelStep_FlyTo(new TextMessageEntity("msg_flyto", 5), "Waypoint") { Distance = 500 });

// This object's name matches the string that the fly-to step above is given.
GameObject waypoint = new GameObject("Waypoint");
waypoint.transform.position = new Vector3(0, 500, 5000);
waypoint.AddComponent<TargetTag>().Name = "Waypoint";

// The HUD and the controls.
level.Gui = new GameObject("Gui");
GameObject message = Child(level.Gui, "Message");
message.AddComponent<UILabel>();
// GUIMessage.Awake fetches the UILabel, so that label has to be added first.
level.GUIMessage = message.AddComponent<GUIMessage>();
GameObject distance = Child(level.Gui, "Distance");
UILabel distanceLabel = distance.AddComponent<UILabel>();
distance.AddComponent<GUI_Target_Distance_Label>();
GameObject clock = Child(level.Gui, "Time");
UILabel clockLabel = clock.AddComponent<UILabel>();
clock.AddComponent<GUI_CurrentTime_Label>();

level.Controls = new GameObject("Controls");
ControlPanelManager panel = level.Controls.AddComponent<ControlPanelManager>();
GameObject launch = Child(level.Controls, "Launch");
// A click calls the panel's LaunchClick, and the pilot below triggers it by sending OnClick.
launch.AddComponent<UIButton>().onClick.Add(new EventDelegate(panel, "LaunchClick"));
GameObject gear = Child(level.Controls, "Gear");
gear.AddComponent<SingleControlManager_Slider_And_Switch>();
gear.AddComponent<GUI_Gear_WithBrake_NGUI>();
GameObject targetName = Child(level.Controls, "TargetName");
targetName.AddComponent<UILabel>();
targetName.AddComponent<GUI_Target_Name_Label>();

// An enemy tank on the way, firing shells that the scene's resources hold.
GameObject shell = new GameObject("Shell", typeof(Bullet));
Host.Register("Weapons/Shell", shell);
GameObject tankObject = new GameObject("EnemyTank");
tankObject.transform.position = new Vector3(600, 0, 3500);
// The Tank sits on a child, and TankTransform points it back to the parent that carries the
// position.
Tank tank = Child(tankObject, "Turret").AddComponent<Tank>();
tank.TankTransform = tankObject.transform;
tank.WeaponResourceName = "Shell";
tank.Ammo = 10;
// Keeps the trigger below from being sent more than once.
bool tankEntered = false;

// The pilot.
for (int second = 1; second <= 40 && Master.GameState != eGameState.ACCOMPLISHED && Master.GameState != eGameState.GAMEOVER; second++)
{
	// Fifty engine frames for each pass of the outer loop, which the loop counts as one second.
	for (int frame = 0; frame < 50; frame++)
	{
		if (second == 2 && frame == 0)
			input.Potenza = 1;
		if (second == 3 && frame == 0)
			launch.SendMessage("OnClick");
		if (second == 7 && frame == 0)
			gear.SendMessage("OnClick");
		// From second 7 on, the aircraft is pointed at the waypoint each frame and held at 200
		// along its forward axis.
		if (second >= 7)
		{
			aircraftObject.transform.LookAt(waypoint.transform.position);
			aircraftObject.GetComponent<Rigidbody>().velocity = aircraftObject.transform.forward * 200;
		}
		// The physics' part: the aircraft enters the tank's trigger within 2.5 km.
		if (!tankEntered && Vector3.Distance(aircraftObject.transform.position, tankObject.transform.position) < 2500)
		{
			tankEntered = true;
			// The aircraft's body collider is passed, just as physics would pass it to the tank.
			tank.SendMessage("OnTriggerEnter", bodyCollider);
		}
		Host.Frame();
	}
	// Printed once for each simulated second, after its fifty frames.
	Console.WriteLine("{0}  step {1,-20} speed {2,6:0.0} m/s  altitude {3,6:0.0} m  target {4,4} nm  tank ammo {5}",
		clockLabel.text, level.CurrentStep.GetType().Name, aircraft.Velocita, aircraft.Altitude, distanceLabel.text, tank.Ammo);
}
Console.WriteLine("Mission {0}: time {1:0.0} s, score {2}.", Master.GameState, level.LevelTime, level.Score);

static GameObject Child(GameObject parent, string name)
{
	GameObject child = new GameObject(name);
	// With worldPositionStays false the new child keeps its zero local position, so it sits at its
	// parent's origin.
	child.transform.SetParent(parent.transform, false);
	return child;
}
