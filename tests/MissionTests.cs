/*
 * Runs mission levels through the World and Host helpers and checks that level steps complete,
 * fail, time out and show their messages as the aircraft's state changes. Begin sets up a fresh
 * world with a carrier, a target and a flying aircraft, adds one step and runs a frame. Completes
 * and Fails build on Begin to check one success or failure rule each. Host.Frame advances one 0.02
 * s frame and Host.Run advances a span of seconds, so every check must follow a call to one of
 * them after state is changed. Later facts cover refuelling, landings, grace timers and the score
 * label.
 */
using System;
using UnityEngine;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// Rebuilds the world so each call starts clean. The carrier is at the origin, "Target" is at
	/// (0, 100, 1000) and the aircraft is at height 50 moving 60 along z. That height of 50 is
	/// above the AltLimit of 40 used by the failure cases. The optional setup runs after the step
	/// is added but before the first frame, so it can put the aircraft in a state the step must not
	/// yet accept.
	/// </summary>
	static T Begin<T>(T step, Action setup = null) where T : LevelStep
	{
		World.Build();
		World.Level.ActiveCarrier = World.At("Carrier", 0, 0, 0);
		World.At("Target", 0, 100, 1000);
		World.Level.Steps.Add(step);
		World.Fly(0, 50, 0, new Vector3(0, 0, 60));
		if (setup != null)
			setup();
		Host.Frame();
		return step;
	}

	/// <summary>
	/// Checks that a step stays open through two frames, finishes on the frame after act, and ends
	/// the mission as ACCOMPLISHED. The step's type name labels the assertion, so a failing case in
	/// the long list can be identified.
	/// </summary>
	static void Completes(LevelStep step, Action act, Action setup = null)
	{
		Begin(step, setup);
		Host.Frame();
		Assert.False(step.Accomplished);
		act();
		Host.Frame();
		Assert.True(step.Accomplished, step.GetType().Name);
		Assert.Equal(eGameState.ACCOMPLISHED, Master.GameState);
	}

	/// <summary>
	/// Runs the given seconds minus 0.1, then 0.2 more. The step must therefore end the game within
	/// 0.1 s either side of the given time and show the localized failure message in the GUI label.
	/// </summary>
	static void Fails(LevelStep step, Action act, float seconds, string message)
	{
		Begin(step);
		act();
		Host.Run(seconds - 0.1f);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Host.Run(0.2f);
		Assert.Equal(eGameState.GAMEOVER, Master.GameState);
		Assert.Equal(Localization.Get(message), World.Level.GUIMessage.GetComponent<UILabel>().text);
	}

	[Fact]
	public void LevelRunsItsStepsInTurn()
	{
		// A frame lasts 0.02 s. One frame before pausing gives a LevelTime of 0.02, and the two
		// paused seconds add nothing, so after 1.1 s more the time reads 1.12.
		World.Build();
		LevelStep_Wait wait = new LevelStep_Wait { Message = new TextMessageEntity("msg_flyto", 1) };
		LevelStep_FreeFlight flight = new LevelStep_FreeFlight { TargetName = "Waypoint" };
		World.Level.Steps.Add(wait);
		World.Level.Steps.Add(flight);
		GameObject waypoint = World.At("Waypoint", 0, 0, 500);
		MD500 earlier = World.Aircraft.gameObject.AddComponent<MD500>();
		earlier.MainTransform = World.Aircraft.transform;
		Host.Frame();
		Assert.Same(wait, World.Level.CurrentStep);
		Assert.True(earlier.enabled);
		Master.Paused = true;
		Host.Run(2);
		Assert.Same(wait, World.Level.CurrentStep);
		Assert.Equal(0.02f, World.Level.LevelTime, 4);
		Master.Paused = false;
		Host.Run(1.1f);
		Assert.Same(flight, World.Level.CurrentStep);
		Assert.True(wait.Accomplished);
		// Moving to the flight step resolves its TargetName to the scene object and passes that
		// object to the radar and the shared state.
		Assert.Same(waypoint, flight.TargetGO);
		Assert.Same(waypoint, World.Level.RadarCurrentWaypoint);
		Assert.Equal("Waypoint", World.State.TargetName);
		Assert.Equal(1.12f, World.Level.LevelTime, 2);
		// With no steps left, NextStep ends the mission and the level clock stops: another second
		// leaves it at 1.12.
		World.Level.NextStep();
		Assert.Equal(eGameState.ACCOMPLISHED, Master.GameState);
		Host.Run(1);
		Assert.Equal(1.12f, World.Level.LevelTime, 2);
	}

	[Fact]
	public void StepMessagesShowOnceAndPointAtTheirControl()
	{
		// The message key, evidence target and animation are independent of the step type. Here
		// the label shows the gear-up text while the arrow points at the Flaps object.
		LevelStep_FlapsDown step = new LevelStep_FlapsDown(new TextMessageEntity("msg_gearup", 1, "Flaps", "down"));
		World.Build();
		World.Level.Steps.Add(step);
		World.Level.Evidence = new GameObject("Arrow", typeof(Animation));
		World.Level.Evidence.SetActive(false);
		World.At("Flaps", 10, 20, 0);
		World.At("Help", 30, 40, 0);
		GUIMessage message = World.Level.GUIMessage;
		Host.Frame();
		Assert.True(step.Displayed);
		Assert.True(message.isShowing());
		Assert.Equal("Raise the landing gear.", message.GetComponent<UILabel>().text);
		Assert.True(World.Level.Evidence.activeSelf);
		Assert.Equal(new Vector3(10, 20, 0), World.Level.Evidence.transform.position);
		Assert.True(World.Level.Evidence.GetComponent<Animation>().IsPlaying("down"));
		// The one-second message hides when its time is up and does not come back a second later.
		Host.Run(1);
		Assert.False(message.isShowing());
		Assert.False(message.GetComponent<UILabel>().enabled);
		Host.Run(1);
		Assert.False(message.isShowing());

		// Changing evidenceTargetName alone leaves the arrow at Flaps. The earlier target is
		// reused until ResetEvidenceTarget clears it.
		step.Message.evidenceTargetName = "Help";
		step.ShowEvidence();
		Assert.Equal(new Vector3(10, 20, 0), World.Level.Evidence.transform.position);
		step.ResetEvidenceTarget();
		step.ShowEvidence();
		Assert.Equal(new Vector3(30, 40, 0), World.Level.Evidence.transform.position);
		// Completing the step hides both the arrow and the message, even a message just shown for
		// ten seconds.
		message.DisplayMessage("x", 10);
		World.Aircraft.Flaps = 36;
		Host.Frame();
		Assert.False(World.Level.Evidence.activeSelf);
		Assert.False(message.isShowing());
		Assert.True(step.Accomplished);
	}

	[Fact]
	public void StepsCompleteOnTheirRule()
	{
		Completes(new LevelStep_FlapsDown(), () => World.Aircraft.Flaps = 36);
		// Target is at (0, 100, 1000), so flying to z 950 puts it 50 away, inside Distance 100.
		Completes(new LevelStep_FlyTo(null, "Target") { Distance = 100 }, () => World.Fly(0, 100, 950, Vector3.zero));
		Completes(new LevelStep_FlyToAbs { TargetName = "Target", Distance = 100 }, () => World.Fly(0, 100, 950, Vector3.zero));
		// Follow starts about 1000 from the target, within its Distance of 2000, and completes
		// only through an explicit Complete call.
		LevelStep_Follow follow = new LevelStep_Follow { TargetName = "Target", Distance = 2000 };
		Completes(follow, () => follow.Complete());
		// The gate counts an OnTriggerEnter from a collider on a Ring child of its target.
		Completes(new LevelStep_Gate { TargetName = "Target" }, () => World.Aircraft.SendMessage("OnTriggerEnter", World.Child(GameObject.Find("Target"), "Ring", typeof(SphereCollider)).GetComponent<Collider>()));
		Completes(new LevelStep_GearDown(), () => World.Aircraft.LandingGearState = eGearState.DOWN, () => World.Aircraft.LandingGearState = eGearState.TODOWN);
		Completes(new LevelStep_GearUp(), () => World.Aircraft.LandingGearState = eGearState.UP);
		// Landing accepts either a base landing or a stop on the ground at speed 1.
		Completes(new LevelStep_Landing(), () => World.Aircraft.Stato = Aircraft.eAereoState.ATTERRATOBASE);
		Completes(new LevelStep_Landing(), () => { World.Fly(0, 0, 0, new Vector3(0, 0, 1)); World.Aircraft.Stato = Aircraft.eAereoState.ATERRA; });
		Completes(new LevelStep_SwitchView(null), () => World.Level.CameraView = 1);
		// The 0.1 s throttle message running out does not complete the step; only full throttle
		// does.
		Completes(new LevelStep_ThrottleMax(new TextMessageEntity("msg_throttle", 0.1f)), () => { Host.Run(0.2f); Assert.Equal(eGameState.PLAYING, Master.GameState); InputManager.ActiveInputManager.Potenza = 1; });
		// A throttle of 0.3 set during setup does not complete the step, but 0.2 does.
		Completes(new LevelStep_ThrottleLow(), () => InputManager.ActiveInputManager.Potenza = 0.2f, () => World.Aircraft.GetComponent<InputManager>().Potenza = 0.3f);
		// Message and wait steps complete once their 0.1 s message has run.
		Completes(new LevelStep_Message(new TextMessageEntity("msg_flyto", 0.1f)), () => Host.Run(0.1f));
		Completes(new LevelStep_Wait { Message = new TextMessageEntity("msg_flyto", 0.1f) }, () => Host.Run(0.1f));

		// A hangar landing counts only in the named hangar, and it stores LANDAIRBASE as 1.
		LevelStep_LandingHangar hangar = Begin(new LevelStep_LandingHangar(null, "Hangar2"));
		World.Aircraft.Stato = Aircraft.eAereoState.ATTERRATOHANGAR;
		World.Aircraft.AtterratoIn = "Hangar1";
		Host.Frame();
		Assert.False(hangar.Accomplished);
		World.Aircraft.AtterratoIn = "Hangar2";
		Host.Frame();
		Assert.True(hangar.Accomplished);
		Assert.Equal(1, PlayerPrefs.GetInt("LANDAIRBASE"));

		// Entering flight shows the tutorial text instead of the step's own message. The step
		// completes once the aircraft is 400 along z from the carrier at the origin, past Distance
		// 300.
		LevelStep_Launch launch = Begin(new LevelStep_Launch { Message = new TextMessageEntity("msg_launch", 5), Distance = 300 });
		World.Aircraft.Stato = Aircraft.eAereoState.VOLO;
		Host.Frame();
		Assert.Equal(Localization.Get("msg_tutorial00_40"), World.Level.GUIMessage.GetComponent<UILabel>().text);
		Assert.False(launch.Accomplished);
		World.Fly(0, 50, 400, new Vector3(0, 0, 60));
		Host.Frame();
		Assert.True(launch.Accomplished);
	}

	/// <summary>
	/// The engine reports the aircraft touching the object at the given speed; then a frame.
	/// </summary>
	static void Touch(GameObject ground, float speed)
	{
		// The velocity is set after the collision message but before the frame, so that frame sees
		// the given speed.
		World.Aircraft.SendMessage("OnCollisionEnter", new Collision(ground));
		World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
		Host.Frame();
	}

	[Fact]
	public void LandingsCompleteOnTheAircraftsReports()
	{
		// The lens alarm stays off on approach and turns on once the aircraft touches the deck at
		// 60. The step completes only when the aircraft stops and its state becomes APPONTATO.
		LevelStep_LandingCarrier carrier = Begin(new LevelStep_LandingCarrier(null, "Carrier"));
		IflolsCarrier lens = World.Child(World.Level.ActiveCarrier, "Lens", typeof(IflolsCarrier)).GetComponent<IflolsCarrier>();
		lens.TargetName = "Carrier";
		lens.Meatball = new GameObject("Meatball").transform;
		lens.Alarm = new GameObject("Alarm", typeof(MeshRenderer)).transform;
		World.Aircraft.transform.position = new Vector3(0, 20, -100);
		Host.Frame();
		Assert.False(lens.Alarm.GetComponent<MeshRenderer>().enabled);
		Touch(World.Child(World.Level.ActiveCarrier, "Deck"), 60);
		Assert.Equal(Aircraft.eAereoState.ATERRA, World.Aircraft.Stato);
		Assert.Equal("Deck", World.Aircraft.AtterratoIn);
		Assert.True(lens.Alarm.GetComponent<MeshRenderer>().enabled);
		Assert.False(carrier.Accomplished);
		World.Aircraft.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Host.Frame();
		Assert.Equal(Aircraft.eAereoState.APPONTATO, World.Aircraft.Stato);
		Assert.True(carrier.Accomplished);

		// A touch-and-go completes after touching the runway at 60, leaving it and climbing to
		// 150. A later stop at speed 0 still leaves the aircraft ATERRA.
		LevelStep_TouchAndGo touch = Begin(new LevelStep_TouchAndGo { Distance = 100 });
		World.Level.Gui.AddComponent<AudioSource>();
		World.Level.Gui.AddComponent<AudioRadio>();
		GameObject runway = World.At("Runway", 0, 0, 0);
		Touch(runway, 60);
		Assert.Equal(Aircraft.eAereoState.ATERRA, World.Aircraft.Stato);
		World.Aircraft.SendMessage("OnCollisionExit", new Collision(runway));
		World.Aircraft.transform.position = new Vector3(0, 150, 0);
		Host.Frame();
		Assert.True(touch.Accomplished);
		Touch(runway, 0);
		Assert.Equal(Aircraft.eAereoState.ATERRA, World.Aircraft.Stato);

		// Touching an object tagged Water sets AMMARATO. Touching one tagged Hangar and named
		// Hangar2 sets ATTERRATOHANGAR and completes the hangar step.
		LevelStep_LandingWater water = Begin(new LevelStep_LandingWater());
		GameObject sea = World.At("Sea", 0, 0, 0);
		sea.tag = "Water";
		Touch(sea, 0);
		Assert.True(water.Accomplished);
		Assert.Equal(Aircraft.eAereoState.AMMARATO, World.Aircraft.Stato);

		LevelStep_LandingHangar hangar = Begin(new LevelStep_LandingHangar(null, "Hangar2"));
		GameObject shed = World.At("Hangar2", 0, 0, 0);
		shed.tag = "Hangar";
		Touch(shed, 0);
		Assert.True(hangar.Accomplished);
		Assert.Equal(Aircraft.eAereoState.ATTERRATOHANGAR, World.Aircraft.Stato);
	}

	[Fact]
	public void StepsEndTheMissionOnTheirFailure()
	{
		// The aircraft starts at height 50, above each AltLimit of 40, so the radar steps fail
		// after their grace time. That time is 3 s for FlyTo, Gate and FlyToAbs, 5 s for Follow
		// and 10 s for FlyUnder.
		Fails(new LevelStep_FlyTo(null, "Target") { Distance = 100, AltLimit = 40 }, () => { }, 3, "msg_radarfailed");
		Fails(new LevelStep_FlyUnder { AltLimit = 40 }, () => { }, 10, "msg_radarfailed");
		// Flying to z −2000 puts the target about 3000 away, past Distance 1500, so the follow
		// step fails at once.
		Fails(new LevelStep_Follow { TargetName = "Target", Distance = 1500 }, () => World.Fly(0, 50, -2000, Vector3.zero), 0.1f, "msg_followfailed");
		Fails(new LevelStep_Follow { TargetName = "Target", Distance = 2000, AltLimit = 40 }, () => { }, 5, "msg_radarfailed");
		Fails(new LevelStep_Gate { AltLimit = 40 }, () => { }, 3, "msg_radarfailed");
		Fails(new LevelStep_FlyToAbs { TargetName = "Target", Distance = 100, AltLimit = 40 }, () => { }, 3, "msg_radarfailed");
		// Touching down at 49 fails the touch-and-go for low speed within 0.1 s.
		Fails(new LevelStep_TouchAndGo(), () => { World.Fly(0, 0, 0, new Vector3(0, 0, 49)); World.Aircraft.Stato = Aircraft.eAereoState.ATERRA; }, 0.1f, "msg_speedfailed");
	}

	[Fact]
	public void GraceTimersRestartBelowTheLimit()
	{
		// FlyTo fails after 3 s above the limit, but one frame at height 30 after 2 s resets its
		// count. It is still playing 4.9 s later and has ended by 5.1 s.
		LevelStep_FlyTo step = Begin(new LevelStep_FlyTo(null, "Target") { Distance = 100, AltLimit = 40 });
		Host.Run(2);
		World.Fly(0, 30, 0, Vector3.zero);
		Host.Frame();
		World.Fly(0, 50, 0, Vector3.zero);
		Host.Run(4.9f);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Host.Run(0.2f);
		Assert.Equal(eGameState.GAMEOVER, Master.GameState);

		// Gate resets the same way: 2.9 s after the dip is more than 3 s counted from the start,
		// yet the game is still playing.
		Begin(new LevelStep_Gate { AltLimit = 40 });
		Host.Run(2);
		World.Fly(0, 30, 0, Vector3.zero);
		Host.Frame();
		World.Fly(0, 50, 0, Vector3.zero);
		Host.Run(2.9f);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
	}

	[Fact]
	public void RefuelSpawnsTheTankerAndFillsTheTanks()
	{
		World.Build();
		// The tanker prefab and the radio clips are registered under the resource paths the step
		// loads. The clip lengths decide when the radio moves on to the next clip.
		Host.Register("Aircrafts/E767/E767R", new GameObject("E767R"));
		Host.Register("Radio/approachrefuel", new AudioClip { length = 2 });
		Host.Register("Radio/ok", new AudioClip { length = 1 });
		GameObject tanker = World.At("Tanker", 0, 3000, 2000, typeof(E767));
		tanker.GetComponent<E767>().enabled = false;
		GameObject weather = new GameObject("Weather");
		weather.SetActive(false);
		WeatherSet.ActiveWeatherSet = weather.AddComponent<WeatherSet>();
		WeatherSet.ActiveWeatherSet.Lights = true;
		QualitySettings.SetQualityLevel((int)QualityLevel.Fastest);
		// With weather Lights on and the Fastest quality level, the refuel step switches off the
		// light under the LandingLights object.
		Light landingLight = World.Child(World.At("Lights", 0, 0, 0), "Light", typeof(Light)).GetComponent<Light>();
		landingLight.transform.parent.gameObject.tag = "LandingLights";
		AudioSource radio = World.Child(World.Level.Gui, "Radio", typeof(AudioSource), typeof(AudioRadio)).GetComponent<AudioSource>();
		LevelStep_Refuel refuel = new LevelStep_Refuel { TargetName = "Tanker", Distance = 1000 };
		World.Level.Steps.Add(refuel);
		World.Level.Steps.Add(new LevelStep_FreeFlight());
		World.Aircraft.FuelLeft = 100;
		// The tanker starts 1500 ahead, beyond Distance 1000, so after 0.1 s no E767 exists yet.
		// The six-second run lets the aircraft close in.
		World.Fly(0, 3000, 500, new Vector3(0, 0, 100));
		World.Aircraft.transform.eulerAngles = new Vector3(10, 30, 0);
		Host.Run(0.1f);
		Assert.Null(refuel.E767);
		Host.Run(6);

		Assert.Same(tanker.transform, refuel.E767.transform.parent);
		Assert.Equal(1, tanker.transform.childCount);
		Assert.True(tanker.GetComponent<E767>().enabled);
		// The spawned tanker is turned to the aircraft's yaw of 30.
		Assert.Equal(30, tanker.transform.eulerAngles.y, 2);
		Assert.True(World.Aircraft.RefuelingReady);
		Assert.False(landingLight.enabled);
		Assert.Equal(Localization.Get("msg_refuel"), World.Level.GUIMessage.GetComponent<UILabel>().text);
		Assert.Same(Resources.Load("Radio/approachrefuel"), radio.clip);
		// An OK call queued during the 2 s approach clip waits until that clip ends, then plays.
		World.Level.Gui.GetComponentInChildren<AudioRadio>().AddAudioOkMessage();
		Host.Frame();
		Assert.Same(Resources.Load("Radio/approachrefuel"), radio.clip);
		Host.Run(1.5f);
		Assert.Same(Resources.Load("Radio/ok"), radio.clip);

		Vector3 start = tanker.transform.position;
		World.Aircraft.SendMessage("OnTriggerEnter", World.Child(tanker, "Boom", typeof(SphereCollider)).GetComponent<Collider>());
		Assert.False(World.Aircraft.RefuelingReady);
		Assert.Equal(Localization.Get("msg_refueling"), World.Level.GUIMessage.GetComponent<UILabel>().text);
		// Fuel rises from 100 to 700 in 6 s, which is 100 a second. Over the same time the tanker
		// moves 720, which is 120 a second, and stays within 1 of the aircraft.
		Host.Run(6);
		Assert.Equal(700, World.Aircraft.FuelLeft, 0);
		World.Near(tanker.transform.position, World.Aircraft.transform.position, 1);
		Assert.Equal(720, Vector3.Distance(start, tanker.transform.position), 0);
		// Another 6.1 s caps fuel at 1000 and moves on to the next step. After that, setting fuel
		// to 500 is left alone.
		Host.Run(6.1f);
		Assert.Equal(1000, World.Aircraft.FuelLeft);
		Assert.Same(World.Level.Steps[1], World.Level.CurrentStep);
		float fuel = World.Aircraft.FuelLeft = 500;
		Host.Frame();
		Assert.Equal(fuel, World.Aircraft.FuelLeft);
	}

	[Fact]
	public void ScoreShowsItsTotalAndFadingDelta()
	{
		World.Build();
		GUI_Score_Label score = World.Child(World.Level.Gui, "Score").AddComponent<GUI_Score_Label>();
		score.ScoreLabel = World.Child(score.gameObject, "Total", typeof(UILabel)).GetComponent<UILabel>();
		score.DeltaLabel = World.Child(score.gameObject, "Delta", typeof(UILabel)).GetComponent<UILabel>();
		Host.Frame();
		// A gain shows the total with thousands separators and a green delta with a plus sign. The
		// delta fades to alpha 0.5 after 0.5 s and is disabled after 1.1 s.
		World.Level.AddScore(1500);
		Assert.Equal(1500, World.Level.Score);
		Assert.Equal("1,500", score.ScoreLabel.text);
		Assert.Equal("+1,500", score.DeltaLabel.text);
		Assert.Equal(new Color(0, 1, 0, 1), score.DeltaLabel.color);
		Host.Run(0.5f);
		Assert.Equal(0.5f, score.DeltaLabel.color.a, 2);
		Host.Run(0.6f);
		Assert.False(score.DeltaLabel.enabled);
		// A loss shows in red, and a zero delta keeps red and has no sign.
		World.Level.AddScore(-200);
		Assert.Equal("-200", score.DeltaLabel.text);
		Assert.Equal(new Color(1, 0, 0, 1), score.DeltaLabel.color);
		World.Level.AddScore(0);
		Assert.Equal("0", score.DeltaLabel.text);
		Assert.Equal(new Color(1, 0, 0, 1), score.DeltaLabel.color);
		// UpdateScore formats the total of 1300 (1500 − 200 + 0) and appends the suffix after a
		// space.
		score.UpdateScore("{0:#,##0}", "pts");
		Assert.Equal("1,300 pts", score.ScoreLabel.text);
	}
}
