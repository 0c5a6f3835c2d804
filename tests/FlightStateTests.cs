/*
 * Checks the per-step flight state, the HUD and cockpit instruments, navigation displays, status
 * gauges and landing lenses. Each test builds a world, attaches the component under test to named
 * objects, places the aircraft with World.Fly, and then sets its transform, velocity, fuel or
 * state. After Host.Frame or Host.Run, the tests compare the displayed values with ones traced
 * from those inputs. World.Level steps and target tags select the current target that several
 * displays read.
 */
using UnityEngine;
using Xunit;

public class FlightStateTests
{
	[Fact]
	public void StateManagerSamplesTheAircraftEveryStep()
	{
		World.Build();
		World.At("Waypoint", 100, 200, 300).transform.eulerAngles = new Vector3(0, 45, 0);
		World.Level.Steps.Add(new LevelStep_FreeFlight { TargetName = "Waypoint" });
		World.Fly(0, 1000, 0, new Vector3(0, 10, 100));
		World.Aircraft.FuelLeft = 600;
		World.Aircraft.InitialFuel = 1200;
		Host.Run(0.1f);
		World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(0, 10, 101);
		Host.Frame();

		StateManager state = World.State;
		// The assertions expect position and level time as they stood before the last frame's
		// movement: the position one velocity·deltaTime back, and the time one deltaTime back.
		Assert.Equal(World.Aircraft.transform.position - World.Aircraft.Velocity * Time.deltaTime, state.AircraftPosition);
		Assert.Equal(World.Aircraft.Velocita, state.Speed);
		Assert.Equal(state.AircraftPosition.y, state.Altitude);
		Assert.Equal(10, state.VerticalSpeed, 1);
		// Raising z speed by 1 in one frame is expected to give a DeltaSpeed and an Accel.z near
		// 50. That matches 1 divided by a 0.02 s step.
		Assert.Equal(50, state.DeltaSpeed, 0);
		// 600 of 1200 initial fuel is reported as the fraction 0.5.
		Assert.Equal(0.5f, state.FuelLeft);
		Assert.Equal(World.Level.LevelTime - Time.deltaTime, state.LevelTime, 4);
		// The target comes from the current step's TargetName, here Waypoint at (100, 200, 300)
		// with a yaw of 45.
		Assert.Equal(new Vector3(100, 200, 300), state.TargetPosition);
		Assert.Equal(45, state.TargetEulerAngles.y, 3);
		Assert.Equal(50, World.Aircraft.Accel.z, 1);
		Assert.False(World.Aircraft.Stallo);
		// Stallo reads the velocity as soon as it changes. It is false near 101, true at 50, and
		// false again at 50 once the aircraft is on the ground.
		World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 50);
		Assert.True(World.Aircraft.Stallo);
		World.Aircraft.Stato = Aircraft.eAereoState.ATERRA;
		Assert.False(World.Aircraft.Stallo);
	}

	[Fact]
	public void AttitudeInstrumentsFollowTheAircraft()
	{
		World.Build();
		GameObject hud = new GameObject("Hud");
		Transform scale = World.Child(hud, "Scale").transform;
		World.Child(hud, "Horizon", typeof(GUI_HUD)).GetComponent<GUI_HUD>().InternalScale = scale;
		Transform bank = World.Child(hud, "Bank", typeof(GUI_HUD_Bank)).transform;
		Transform compass = World.Child(hud, "Compass", typeof(GUI_HUD_Compass)).transform;
		UITexture horizon = World.Child(hud, "Texture", typeof(UITexture), typeof(GUI_HorizontalHudTexture)).GetComponent<UITexture>();
		GameObject ruler = World.Child(hud, "Speed", typeof(UITexture));
		UILabel[] labels = { World.Child(World.Child(ruler, "Ticks"), "L0", typeof(UILabel)).GetComponent<UILabel>(), World.Child(ruler.transform.GetChild(0).gameObject, "L1", typeof(UILabel)).GetComponent<UILabel>() };
		GUI_Ruler_Speed speed = ruler.AddComponent<GUI_Ruler_Speed>();
		speed.targetValue = World.Child(ruler, "Bug").transform;
		UIWidget vertical = World.Child(hud, "Vertical", typeof(UIWidget), typeof(GUI_PFD_Vertical_Speed)).GetComponent<UIWidget>();
		UIWidget delta = World.Child(hud, "Delta", typeof(UIWidget), typeof(GUI_CurrentSpeedDelta)).GetComponent<UIWidget>();
		Transform level = World.Child(World.Aircraft.gameObject, "Horizon", typeof(ArtificialHorizont)).transform;
		World.Level.CockpitCamera = new GameObject("Camera", typeof(Camera));
		Transform fpm = World.Child(hud, "Fpm", typeof(hudfpm)).transform;
		fpm.localPosition = new Vector3(50, 50, 0);
		World.Fly(0, 1000, 0, new Vector3(0, 0, 0.5f));
		World.Aircraft.transform.eulerAngles = new Vector3(350, 30, 60);
		// With pitch 350, yaw 30 and roll 60, the expected readings are: bank at 315, pitch scale
		// at -240, and compass at -600, which is 20 per degree of heading. The horizon UV y is 1 -
		// 350/180.
		Host.Run(10);

		Assert.Equal(315, bank.localEulerAngles.z, 2);
		Assert.Equal(-240, scale.localPosition.y, 1);
		Assert.Equal(-600, compass.localPosition.x, 1);
		Assert.Equal(1 - 350 / 180f, horizon.uvRect.y, 3);
		// The artificial horizon keeps only the aircraft's yaw. The flight path marker returns
		// from (50, 50) to the centre.
		World.Near(new Vector3(0, 30, 0), level.eulerAngles);
		World.Near(Vector3.zero, fpm.localPosition);
		// The speed ruler's labels read 50 and 30, and its bug sits at 72.
		Assert.Equal("50", labels[0].text);
		Assert.Equal("30", labels[1].text);
		Assert.Equal(72, speed.targetValue.localPosition.y, 3);

		// Speed ramps from 1 to 15, one step per frame, giving a speed-delta bar 25 high. At a
		// steady (0, 5, 5) for 10 s, the bar is 0 and the vertical-speed widget is yellow. In
		// level flight at 100, it turns red.
		for (int i = 1; i <= 15; i++)
		{
			World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, i);
			Host.Frame();
		}
		Assert.Equal(25, delta.height);
		World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(0, 5, 5);
		Host.Run(10);
		Assert.Equal(Color.yellow, vertical.color);
		Assert.Equal(0, delta.height);
		World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 100);
		Host.Run(10);
		Assert.Equal(Color.red, vertical.color);
		// The runs leave the aircraft's own angles unchanged. A roll of 10 then puts the bank at
		// 350.
		World.Near(new Vector3(350, 30, 60), World.Aircraft.transform.eulerAngles);
		World.Aircraft.transform.eulerAngles = new Vector3(0, 0, 10);
		Host.Frame();
		Assert.Equal(350, bank.localEulerAngles.z, 2);
	}

	[Fact]
	public void NavigationDisplaysPointAtTheTarget()
	{
		World.Build();
		GameObject hud = World.Level.Gui;
		UILabel distance = World.Child(hud, "Distance", typeof(UILabel), typeof(GUI_Target_Distance_Label)).GetComponent<UILabel>();
		UISprite pointTo = World.Child(hud, "PointTo", typeof(UISprite)).GetComponent<UISprite>();
		GUI_Compass_Target compass = World.Child(hud, "Compass").AddComponent<GUI_Compass_Target>();
		compass.PointTo = pointTo;
		GameObject radar = World.Child(hud, "Radar", typeof(GUIRadarTargets));
		GUIRadarTarget blip = World.Child(hud, "Blip", typeof(MeshRenderer), typeof(GUIRadarTarget)).GetComponent<GUIRadarTarget>();
		Host.Register("Aircrafts/Shared/RadarTargetMark", new GameObject("Mark", typeof(GUITargetMark)));
		Camera camera = new GameObject("TargetCamera", typeof(Camera), typeof(GUITargetCamera)).GetComponent<Camera>();
		World.Level.Controls = new GameObject("Controls");
		UILabel name = World.Child(World.Level.Controls, "Name", typeof(UILabel), typeof(GUI_Target_Name_Label)).GetComponent<UILabel>();
		World.Level.Cockpit = new GameObject("Cockpit");
		TextMesh cockpitName = World.Child(World.Level.Cockpit, "Name", typeof(TextMesh), typeof(GUILabelTarget)).GetComponent<TextMesh>();
		GameObject alpha = World.At("Alpha", 0, 1000, 2778, typeof(TargetTag));
		alpha.GetComponent<TargetTag>().Name = "Alpha";
		World.At("Bravo", -3000, 1000, 0, typeof(TargetTag)).GetComponent<TargetTag>().Name = "Bravo";
		World.Fly(0, 1000, 0, Vector3.zero);
		Host.Frame();
		// With no target selected, the distance shows "-" and the pointer and blip are hidden. The
		// target camera's rect height is 0.15 scaled by 1280/720.
		Assert.Equal("-", distance.text);
		Assert.False(pointTo.enabled);
		Assert.False(blip.GetComponent<Renderer>().enabled);
		Assert.Equal(0.15f * 1280 / 720, camera.rect.height, 4);

		// The first NextRadarTarget picks Alpha, 2778 ahead. Its distance shows "1.5" and its name
		// appears on both labels. The blip and Alpha's radar mark sit 2778/50000 up on y. Bravo's
		// mark comes second.
		InputManager.ActiveInputManager.NextRadarTarget();
		Host.Run(1);
		Assert.Equal("1.5", distance.text);
		Assert.Equal("Alpha", name.text);
		Assert.Equal("Alpha", cockpitName.text);
		Assert.True(pointTo.enabled);
		Assert.Equal(0, compass.transform.localEulerAngles.z, 2);
		Assert.True(GUI_Compass_Target.hasCorrectHeading());
		Assert.True(blip.GetComponent<Renderer>().enabled);
		World.Near(new Vector3(0, 2778 / 50000f, 0), blip.transform.localPosition, 1e-4f);
		Transform alphaMark = radar.transform.GetChild(0);
		Assert.Equal("Alpha", alphaMark.name);
		World.Near(new Vector3(0, 2778 / 50000f, 0), alphaMark.localPosition, 1e-4f);
		Assert.Equal("Bravo", radar.transform.GetChild(1).name);

		// Turned 90 either way, the arrow is pinned at 65 or at 295 (that is, -65), and the
		// heading is no longer correct. At 20 the arrow reads 20 directly.
		World.Aircraft.transform.eulerAngles = new Vector3(0, 90, 0);
		Host.Run(1);
		Assert.Equal(65, compass.transform.localEulerAngles.z, 2);
		Assert.False(GUI_Compass_Target.hasCorrectHeading());
		World.Aircraft.transform.eulerAngles = new Vector3(0, 270, 0);
		Host.Frame();
		Assert.Equal(295, compass.transform.localEulerAngles.z, 2);
		World.Aircraft.transform.eulerAngles = new Vector3(0, 20, 0);
		Host.Frame();
		Assert.Equal(20, compass.transform.localEulerAngles.z, 2);

		// After the step moves to Bravo and Alpha is destroyed, the name label still reads Alpha.
		// It shows Bravo only after being re-enabled following SetTargetName. One radar mark
		// remains, and the target camera faces -x toward Bravo.
		World.Level.Steps.Add(new LevelStep_FreeFlight { TargetName = "Bravo" });
		World.Level.NextStep();
		InputManager.ActiveInputManager.NextRadarTarget();
		World.Level.TargetTags.Remove(alpha.GetComponent<TargetTag>());
		Object.Destroy(alpha);
		Host.Run(1.5f);
		Assert.Equal("Alpha", name.text);
		name.gameObject.SetActive(false);
		World.State.SetTargetName("Bravo");
		name.gameObject.SetActive(true);
		Assert.Equal("Bravo", name.text);
		Assert.Equal(1, radar.transform.childCount);
		World.Near(camera.transform.position + new Vector3(-1, 0, 0), camera.transform.position + camera.transform.forward);
	}

	[Fact]
	public void StatusShowsFuelStallAndTime()
	{
		World.Build();
		UISprite fuel = World.Child(World.Level.Gui, "Fuel", typeof(UISprite), typeof(GUIFuel)).GetComponent<UISprite>();
		GUIFuel gauge = World.Child(World.Level.Gui, "FuelTexture", typeof(MeshRenderer), typeof(GUIFuel)).GetComponent<GUIFuel>();
		gauge.GetComponent<Renderer>().material = new Material();
		gauge.Fuel1 = new Texture2D();
		UISprite stall = World.Child(World.Level.Gui, "Stall", typeof(UISprite), typeof(GUIStall)).GetComponent<UISprite>();
		UILabel clock = World.Child(World.Level.Gui, "Clock", typeof(UILabel), typeof(GUI_CurrentTime_Label)).GetComponent<UILabel>();
		World.Aircraft.FuelLeft = 480;
		World.Fly(0, 500, 0, new Vector3(0, 0, 50));
		// 480 fuel shows FUEL_3. At speed 50 in the air the stall sprite is on. After 5.3 s the
		// clock reads 00:05.
		Host.Run(5.3f);
		Assert.Equal("FUEL_3", fuel.spriteName);
		Assert.True(stall.enabled);
		Assert.Equal("00:05", clock.text);

		// With 130 s available and about 5.8 s elapsed, 124.2 s remain, shown as 02:04. On the
		// ground the stall sprite is off. At 100 fuel the gauge shows its Fuel1 texture.
		World.Aircraft.FuelLeft = 100;
		World.Level.LevelAvailableTime = 130;
		World.Aircraft.Stato = Aircraft.eAereoState.ATERRA;
		Host.Run(0.5f);
		gauge.UpdateImmediate();
		Assert.Same(gauge.Fuel1, gauge.GetComponent<Renderer>().material.GetTexture("_MainTex"));
		Assert.False(stall.enabled);
		Assert.Equal("02:04", clock.text);
		World.Aircraft.FuelLeft = 0;
		Host.Frame();
		fuel.GetComponent<GUIFuel>().UpdateImmediate();
		Assert.Equal("FUEL_0", fuel.spriteName);
		// With 6 s available the game is still running at about 5.9 s. It is over by about 6.1 s
		// with msg_timeover, and the clock then stops at 00:00.
		World.Level.LevelAvailableTime = 6;
		Host.Run(0.1f);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Host.Run(0.2f);
		Assert.Equal(eGameState.GAMEOVER, Master.GameState);
		Assert.Equal(Localization.Get("msg_timeover"), World.Level.GUIMessage.GetComponent<UILabel>().text);
		Host.Run(0.3f);
		Assert.Equal("00:00", clock.text);
	}

	[Fact]
	public void LensesGuideTheLandingOfTheirTarget()
	{
		World.Build();
		GameObject carrier = World.At("Carrier", 0, 0, 0);
		IflolsCarrier lens = World.At("Lens", 0, 27.2f, 0, typeof(IflolsCarrier)).GetComponent<IflolsCarrier>();
		lens.TargetName = "Carrier";
		lens.Meatball = new GameObject("Meatball").transform;
		lens.Alarm = new GameObject("Alarm", typeof(MeshRenderer)).transform;
		Iflols ils = World.At("Runway", 5000, 0, 0, typeof(Iflols)).GetComponent<Iflols>();
		ils.TargetName = "Airbase";
		World.At("Airbase", 5000, 0, 0);
		UISprite heading = World.Child(World.Level.Gui, "Heading", typeof(UISprite), typeof(GUI_Compass_Target_Heading)).GetComponent<UISprite>();
		UILabel headingLabel = World.Child(World.Level.Gui, "HeadingLabel", typeof(UILabel), typeof(GUI_Compass_Target_Heading_Label)).GetComponent<UILabel>();
		carrier.transform.eulerAngles = new Vector3(0, 7.9f, 0);
		World.Level.Steps.Add(new LevelStep_FreeFlight { TargetName = "Carrier" });
		World.Level.Steps.Add(new LevelStep_FreeFlight { TargetName = "Airbase" });
		float height = Mathf.Sin(3 * Mathf.Deg2Rad) * 1000;
		World.Fly(0, 27.2f + height, -1000 * Mathf.Sin(87 * Mathf.Deg2Rad), new Vector3(0, 0, 1));
		Host.Run(0.5f);

		// On that line the lens reports a VAngle of 1, an approach, the meatball at -0.07 and no
		// alarm. IflolsState is 1 and ILSState is -2. The carrier's yaw of 7.9 shows as heading
		// "007". The airbase lens, not yet the step target, reports a VAngle of 0.
		Assert.Equal(1, lens.VAngle, 2);
		Assert.True(lens.Approach);
		Assert.Equal(-0.07f, lens.Meatball.localPosition.y, 3);
		Assert.False(lens.Alarm.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, World.Level.IflolsState);
		Assert.Equal(-2, World.Level.ILSState);
		Assert.True(heading.enabled);
		Assert.Equal("007", headingLabel.text);
		Assert.Equal(0, ils.VAngle);

		// On the ground at (300, 22, 0), the lens reports a VAngle above 4, no approach, the alarm
		// on and an IflolsState of 0.
		World.Fly(300, 22, 0, Vector3.zero);
		World.Aircraft.Stato = Aircraft.eAereoState.ATERRA;
		Host.Frame();
		Assert.True(lens.VAngle > 4);
		Assert.False(lens.Approach);
		Assert.True(lens.Alarm.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(0, World.Level.IflolsState);

		// Once the step targets Airbase, the carrier lens reads 0 with IflolsState -2, ILSState
		// becomes 0, and the heading sprite hides.
		World.Level.NextStep();
		Host.Run(0.2f);
		Assert.Equal(0, lens.VAngle);
		Assert.Equal(-2, World.Level.IflolsState);
		Assert.Equal(0, World.Level.ILSState);
		Assert.False(heading.enabled);
	}
}
