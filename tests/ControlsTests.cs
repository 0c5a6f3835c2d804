/*
 * Drives cockpit controls the way the interface would, by sending OnClick messages, pressing keys
 * and running frames of the loop. Each test then checks the aircraft state and the displays. The
 * tests cover the carrier launch and radar target cycling, the landing-gear switch, the airbrake
 * slider, and the engine gauges through start-up, idle and fuel cut-off.
 */
using UnityEngine;
using Xunit;

public class ControlsTests
{
	[Fact]
	public void ControlPanelLaunchesAndPicksRadarTargets()
	{
		World.Build();
		Carrier carrier = World.Carrier();
		World.Level.Controls = new GameObject("Controls");
		ControlPanelManager panel = World.Level.Controls.AddComponent<ControlPanelManager>();
		GameObject radar = World.Child(World.Level.Controls, "Radar", typeof(SingleControlManager_Button), typeof(GUI_Radar_NGUI));
		World.Child(radar, "Button", typeof(UIButton)).GetComponent<UIButton>().onClick.Add(new EventDelegate(panel, "RadarClick"));
		UIButton launch = World.Child(World.Level.Controls, "Launch", typeof(UIButton)).GetComponent<UIButton>();
		launch.onClick.Add(new EventDelegate(panel, "LaunchClick"));
		World.At("Alpha", 0, 0, 1000, typeof(TargetTag)).GetComponent<TargetTag>().Name = "Alpha";
		World.At("Bravo", 0, 0, 2000, typeof(TargetTag)).GetComponent<TargetTag>().Name = "Bravo";
		World.Aircraft.GetComponent<Rigidbody>().isKinematic = true;
		World.Aircraft.transform.eulerAngles = new Vector3(0, 90, 0);
		World.Aircraft.transform.parent = carrier.transform;
		Host.Frame();
		// The aircraft starts kinematic, parented to the carrier, and is sent a collision with the
		// carrier after the first frame. This is the state from which the launch click is
		// asserted.
		World.Aircraft.SendMessage("OnCollisionEnter", new Collision(carrier.gameObject));

		// One launch click must put the aircraft in flight, detach it from the carrier, start the
		// launch sound and particles, and queue the replay event "launch1".
		launch.SendMessage("OnClick");
		Assert.Equal(Aircraft.eAereoState.VOLO, World.Aircraft.Stato);
		Assert.Null(World.Aircraft.transform.parent);
		Assert.True(carrier.LaunchAudio.isPlaying);
		Assert.True(carrier.LaunchParticleSystems[0].isPlaying);
		Assert.Equal("launch1", carrier.PendingReplayEvents);
		Host.Run(1);
		// With yaw 90 the forward axis is +x, so one second after launch the aircraft is expected
		// about 80 units along x.
		World.Near(new Vector3(80, 0, 0), World.Aircraft.transform.position, 0.1f);
		carrier.PendingReplayEvents = string.Empty;
		// A second click once in flight queues no replay event.
		launch.SendMessage("OnClick");
		Assert.Equal(string.Empty, carrier.PendingReplayEvents);

		// The first radar key press is expected to select Alpha, the target at 1000, ahead of
		// Bravo at 2000. RadarClick then cycles Alpha, Bravo, Alpha.
		Host.PressKey(InputKeys.KeyRadar);
		Host.Frame();
		Assert.Equal("Alpha", World.State.TargetName);
		Assert.Equal("Alpha", World.Level.RadarCurrentWaypoint.name);
		panel.RadarClick();
		Assert.Equal("Bravo", World.State.TargetName);
		panel.RadarClick();
		Assert.Equal("Alpha", World.State.TargetName);

		// The key is pressed once while paused and once with the radar control disabled. After
		// both, the target is expected to still be Alpha.
		Master.Paused = true;
		Host.PressKey(InputKeys.KeyRadar);
		Host.Frame();
		Master.Paused = false;
		radar.GetComponent<SingleControlManager_Button>().ControlsDisabled = true;
		Host.PressKey(InputKeys.KeyRadar);
		Host.Frame();
		Assert.Equal("Alpha", World.State.TargetName);
	}

	[Fact]
	public void GearSwitchMovesTheGearAndUndoesClicksWhileMoving()
	{
		World.Build();
		GameObject gear = new GameObject("Gear", typeof(SingleControlManager_Slider_And_Switch), typeof(GUI_Gear_WithBrake_NGUI));
		SingleControlManager_Slider_And_Switch control = gear.GetComponent<SingleControlManager_Slider_And_Switch>();
		Host.Frame();
		// The gear control starts checked and initialized after one frame.
		Assert.True(control.Checked);
		Assert.True(control.Inizialized);

		gear.SendMessage("OnClick");
		Assert.False(control.Checked);
		Assert.Equal(eGearState.TOUP, World.Aircraft.LandingGearState);
		Assert.True(control.ForceShow);
		Host.Run(1);
		// A click while the gear is still moving is undone: Checked stays false and the state
		// stays TOUP.
		gear.SendMessage("OnClick");
		Assert.False(control.Checked);
		Assert.Equal(eGearState.TOUP, World.Aircraft.LandingGearState);
		// By 1 + 2.1 = 3.1 seconds after the first click the gear is up, and ForceShow is still
		// set. It clears within the following 4 seconds.
		Host.Run(2.1f);
		Assert.Equal(eGearState.UP, World.Aircraft.LandingGearState);
		Assert.True(control.ForceShow);
		Host.Run(4);
		Assert.False(control.ForceShow);

		gear.SendMessage("OnClick");
		Assert.Equal(eGearState.TODOWN, World.Aircraft.LandingGearState);
		// Lowering the gear is likewise expected to finish within 3.1 seconds.
		Host.Run(3.1f);
		Assert.Equal(eGearState.DOWN, World.Aircraft.LandingGearState);
	}

	[Fact]
	public void AirbrakeSliderEasesTheBrake()
	{
		World.Build();
		GameObject brake = new GameObject("Brake", typeof(GUI_BrakeSlider_NGUI));
		UISlider slider = World.Child(brake, "Slider", typeof(UISlider)).GetComponent<UISlider>();
		slider.onChange.Add(new EventDelegate(brake.GetComponent<GUI_BrakeSlider_NGUI>(), "OnSliderChange"));
		Host.Frame();

		// Setting the slider to 0.7777 gives an airbrake of 0.121 after one frame. It still rises
		// 0.3 seconds later and reaches exactly 0.605 after another 0.2.
		slider.value = 0.7777f;
		Host.Frame();
		Assert.Equal(0.121f, InputManager.ActiveInputManager.Airbrake, 3);
		Host.Run(0.3f);
		Assert.True(InputManager.ActiveInputManager.Airbrake < 0.605f);
		Host.Run(0.2f);
		Assert.Equal(0.605f, InputManager.ActiveInputManager.Airbrake);
	}

	[Fact]
	public void EngineDisplaysFollowTheEngine()
	{
		World.Build();
		GameObject panel = new GameObject("Engines");
		UISprite oilDial = World.Child(panel, "OilDial", typeof(UISprite), typeof(GUI_Engine_Oil_Display)).GetComponent<UISprite>();
		// The oil dial's gradient runs from green at 0 to red at 1, which is why a half-way
		// reading expects a red of 0.5.
		oilDial.GetComponent<GUI_Engine_Display>().gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.green, 0), new GradientColorKey(Color.red, 1) } };
		UISprite psiDial = World.Child(panel, "PsiDial", typeof(UISprite), typeof(GUI_Engine_PSI_Display)).GetComponent<UISprite>();
		psiDial.GetComponent<GUI_Engine_Display>().gradient = new Gradient();
		UILabel oil = World.Child(panel, "Oil", typeof(UILabel), typeof(GUI_Engine_Oil_Label)).GetComponent<UILabel>();
		UILabel psi = World.Child(panel, "Psi", typeof(UILabel), typeof(GUI_Engine_PSI_Label)).GetComponent<UILabel>();
		UILabel temp = World.Child(panel, "Temp", typeof(UILabel), typeof(GUI_Engine_Temp_Label)).GetComponent<UILabel>();
		GameObject engineSwitch = World.Child(panel, "EngineSwitch", typeof(SingleControlManager_Slider_And_Switch), typeof(GUI_EngineSwitch));
		GameObject fuelSwitch = World.Child(panel, "FuelSwitch", typeof(SingleControlManager_Slider_And_Switch), typeof(GUI_FuelSwitch));
		engineSwitch.GetComponent<GUI_EngineSwitch>().engineIndex = 0;
		fuelSwitch.GetComponent<GUI_FuelSwitch>().engineIndex = 0;
		EngineManager engine = World.Aircraft.goEngineManager[0];
		// With the engine stopped and full throttle, the oil label reads 0 and the dial fill is
		// 0.03.
		engine.Running = false;
		World.Aircraft.GetComponent<InputManager>().Potenza = 1;
		Host.Run(1);
		Assert.Equal("0", oil.text);
		Assert.Equal(0.03f, oilDial.fillAmount);

		engineSwitch.SendMessage("OnClick");
		Host.Run(30);
		Assert.Equal("100", oil.text);
		Assert.Equal("100", psi.text);
		Assert.InRange(int.Parse(temp.text), 890, 900);
		Assert.Equal(0.5f, psiDial.fillAmount, 3);
		// localEulerAngles gives angles in 0..360, so a reading of 355 minus 360 checks for the
		// expected -5 degrees.
		Assert.Equal(-5, oilDial.transform.localEulerAngles.z - 360, 1);
		Assert.Equal(0.5f, oilDial.color.r, 2);
		World.Aircraft.GetComponent<InputManager>().Potenza = 0;
		// Thirty seconds at zero throttle brings the pressure to 20.
		Host.Run(30);
		Assert.Equal("20", psi.text);

		// The fuel switch is expected to stop the engine. Pressure falls to 0 and the pressure
		// dial turns to 80 degrees.
		fuelSwitch.SendMessage("OnClick");
		Host.Run(30);
		Assert.False(engine.Running);
		Assert.Equal("0", psi.text);
		Assert.Equal(80, psiDial.transform.localEulerAngles.z, 1);
	}
}
