/*
 * Records a mission with ReplayManager and plays it back. The first fact checks that moving
 * objects return to their start and that recorded events fire again at their time: a carrier
 * launch, a gun shot, a soldier's death and a bunker's destruction. It also checks play, pause,
 * restart, view and back. The second fact checks which movers keep running and which stop while a
 * replay is paused. Frames last 0.02 s, so positions are speed times elapsed time.
 */
using UnityEngine;
using Xunit;

public class ReplayTests
{
	[Fact]
	public void ReplayRecordsTheMissionAndPlaysItBack()
	{
		World.Build();
		World.Level.gameObject.AddComponent<ReplayManager>();
		Host.Register("Weapons/Shell", new GameObject("Shell", typeof(Bullet)));
		Transform boat = World.At("Boat", 0, 0, 0, typeof(TranslateController), typeof(ReplayObject)).transform;
		boat.GetComponent<TranslateController>().Speed = new Vector3(0, 0, 10);
		Carrier carrier = World.Carrier();
		carrier.LaunchAudio.clip.length = 0.1f;
		carrier.CarrierShip.AddComponent<RollioBeccheggio>();
		TrajectoryControllerSimple route = carrier.gameObject.AddComponent<TrajectoryControllerSimple>();
		route.Trajectory = World.At("Route", 0, 0, 0).transform;
		World.Child(route.Trajectory.gameObject, "P0");
		World.Child(route.Trajectory.gameObject, "P1").transform.localPosition = new Vector3(0, 0, 1000);
		StationGUN gun = World.Child(World.At("Battery", 0, 0, 0), "Gun").AddComponent<StationGUN>();
		gun.WeaponResourceName = "Shell";
		gun.Ammo = 1;
		Soldier soldier = World.Child(World.At("Squad", 0, 0, 0), "Soldier", typeof(Animation)).AddComponent<Soldier>();
		soldier.SoldierAnimation = soldier.GetComponent<Animation>();
		DestroyableElement bunker = World.At("Bunker", 0, 0, 0).AddComponent<DestroyableElement>();
		bunker.ActiveGameObjects = new[] { World.Child(bunker.gameObject, "Intact") };
		bunker.DestroyedGameObjects = new GameObject[0];
		World.Aircraft.gameObject.AddComponent<ReplayObject>();
		World.Fly(0, 100, 0, new Vector3(0, 0, 80));
		Host.Run(0.5f);
		carrier.Launch();
		gun.ForceLaunch();
		soldier.DestroyEnBase();
		bunker.DestroyTarget(0);
		// Events fired after 0.5 s are consumed on the next frame, which leaves
		// PendingReplayEvents empty.
		Host.Frame();
		Assert.Equal(string.Empty, carrier.PendingReplayEvents);
		Assert.Equal(string.Empty, gun.PendingReplayEvents);
		Host.Run(0.5f);
		Master.GameState = eGameState.ACCOMPLISHED;
		// The boat ran 1.02 s (0.5 + 0.02 + 0.5) at speed 10, giving 10.2.
		Assert.Equal(10.2f, boat.position.z, 2);

		// Starting the replay stops the carrier's route and rolling, puts the boat back at 0, and
		// restores the bunker and the soldier's stand pose.
		ReplayManager.instance.StartReplay();
		Assert.True(Master.Replay);
		Assert.False(route.enabled || carrier.CarrierShip.GetComponent<RollioBeccheggio>().enabled);
		Assert.Equal(0, boat.position.z, 2);
		Assert.True(bunker.ActiveGameObjects[0].activeSelf);
		Assert.True(soldier.SoldierAnimation.IsPlaying("stand"));
		Host.Run(0.5f);
		// 4.8 and 38.4 are 0.48 s at speeds 10 and 80, one frame short of the 0.5 s run. So the
		// events recorded at 0.5 s fire only on the next frame.
		Assert.Equal(4.8f, boat.position.z, 2);
		Assert.Equal(38.4f, World.Aircraft.transform.position.z, 2);
		Assert.False(carrier.LaunchAudio.isPlaying);
		int shells = Object.FindObjectsOfType<Bullet>().Length;
		Host.Frame();
		Assert.True(carrier.LaunchAudio.isPlaying);
		Assert.Equal(shells + 1, Object.FindObjectsOfType<Bullet>().Length);
		Assert.True(soldier.SoldierAnimation.IsPlaying("Daying_on_belt"));
		Assert.False(bunker.ActiveGameObjects[0].activeSelf);

		// The frame before the pause took playback to 0.5 s, giving 5 and 40. While paused it
		// holds there, and one frame after resuming adds 0.2 to the boat.
		ReplayManager.instance.PlayPause();
		Host.Run(0.2f);
		Assert.Equal(5, boat.position.z, 2);
		Assert.Equal(40, World.Aircraft.transform.position.z, 2);
		ReplayManager.instance.PlayPause();
		Host.Frame();
		Assert.Equal(5.2f, boat.position.z, 2);
		// Restart rewinds to the start and restores the bunker. View toggles the camera between 1
		// and 0.
		ReplayManager.instance.Restart();
		Assert.Equal(0, boat.position.z, 2);
		Assert.True(bunker.ActiveGameObjects[0].activeSelf);
		ReplayManager.instance.View();
		Assert.Equal(1, World.Level.CameraView);
		ReplayManager.instance.View();
		Assert.Equal(0, World.Level.CameraView);
		ReplayManager.instance.Back();
		Assert.False(Master.Replay);
	}

	[Fact]
	public void MoversLeaveTheReplayAlone()
	{
		World.Build();
		Transform ocean = World.At("Ocean", 0, -5, 0, typeof(OceanMove)).transform;
		Transform mover = World.At("Mover", 0, 0, 0, typeof(TranslateController)).transform;
		mover.GetComponent<TranslateController>().Speed = new Vector3(0, 0, 10);
		TrajectoryControllerAircraft wingman = World.At("Wingman", 0, 0, 0, typeof(Rigidbody)).AddComponent<TrajectoryControllerAircraft>();
		wingman.Trajectory = World.At("Route", 0, 0, 0).transform;
		World.Child(wingman.Trajectory.gameObject, "P0");
		World.Child(wingman.Trajectory.gameObject, "P1").transform.localPosition = new Vector3(1000, 0, 0);
		wingman.RandomStart = false;
		World.Child(wingman.gameObject, "Model");
		World.Fly(100, 500, 200, Vector3.zero);
		Host.Frame();
		// While replay and pause are both set, the ocean still follows the aircraft to (300, 400),
		// the wingman's velocity stays as set, and the mover stays put.
		Master.Replay = Master.Paused = true;
		wingman.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 1);
		World.Fly(300, 500, 400, Vector3.zero);
		Host.Frame();
		Assert.Equal(new Vector3(300, -5, 400), ocean.position);
		Assert.Equal(new Vector3(0, 0, 1), wingman.GetComponent<Rigidbody>().velocity);
		Vector3 stayed = mover.position;
		Host.Run(1);
		Assert.Equal(stayed, mover.position);
		// With replay off but pause still set, the ocean no longer follows the aircraft.
		Master.Replay = false;
		World.Fly(500, 500, 600, Vector3.zero);
		Host.Frame();
		Assert.Equal(new Vector3(300, -5, 400), ocean.position);
	}
}
