/*
 * Exercises the traffic scripts in scenes built by World.Build: route vehicles, aircraft launched
 * from a carrier and following the player, chained train cars, retuning triggers and a rolling
 * ship. Each test advances time with Host.Frame or Host.Run and checks positions, speeds and
 * targets.
 */
using UnityEngine;
using Xunit;

public class TrafficTests
{
	/// <summary>
	/// Counts OnCheckpoint messages, so a test can tell which objects a trigger message reached and
	/// how often.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int Count;

		void OnCheckpoint()
		{
			Count++;
		}
	}

	/// <summary>
	/// Each point becomes a child in the order given, so a child index is a point index.
	/// </summary>
	static Transform Route(params Vector3[] points)
	{
		GameObject route = new GameObject("Route");
		foreach (Vector3 p in points)
			World.Child(route, "P").transform.localPosition = p;
		return route.transform;
	}

	/// <summary>
	/// RandomStart is cleared so the vehicle starts where the test puts it. Extra component types
	/// go on the GameObject before the controller is added.
	/// </summary>
	static T Vehicle<T>(string name, Transform route, params System.Type[] components) where T : TrajectoryControllerSimple
	{
		T vehicle = new GameObject(name, components).AddComponent<T>();
		vehicle.Trajectory = route;
		vehicle.RandomStart = false;
		return vehicle;
	}

	[Fact]
	public void VehiclesStartOnTheirRouteAndDriveToTheNextPoint()
	{
		World.Build();
		Transform route = Route(new Vector3(0, 0, 0), new Vector3(0, 0, 1000), new Vector3(1000, 0, 1000));
		TrajectoryControllerSimple truck = Vehicle<TrajectoryControllerSimple>("Truck", route);
		truck.StartFromPoint = 2;
		TrajectoryControllerSimple car = Vehicle<TrajectoryControllerSimple>("Car", route);
		car.RandomStart = true;
		Host.Frame();
		// Starting at point 2, the last one, the truck sits 0.3 back from (1000,0,1000) toward
		// point 0, and its next target wraps to the first point.
		World.Near(new Vector3(1000, 0, 1000) + new Vector3(-1, 0, -1).normalized * 0.3f, truck.transform.position);
		Assert.Same(route.GetChild(0), truck.NextTarget);
		// A random start lands on the midpoint of one of the two segments, (0,0,500) or
		// (500,0,1000).
		Assert.True(Vector3.Distance(car.transform.position, new Vector3(0, 0, 500)) < 0.5f || Vector3.Distance(car.transform.position, new Vector3(500, 0, 1000)) < 0.5f);
		truck.TargetSpeed = 0;
		Host.Run(1);
		// With a target of zero, speed falls from 15 by a factor of 0.998 fifty times: 15 × 0.905
		// ≈ 13.57.
		Assert.Equal(15 * (float)System.Math.Pow(0.998, 50), truck.currentSpeed, 3);

		// At (100,0,0) facing +x with its next target at the origin, the truck must turn to yaw
		// 270 and cover 10 units in one second at speed 10.
		truck.transform.position = new Vector3(100, 0, 0);
		truck.transform.eulerAngles = new Vector3(0, 90, 0);
		truck.RotationSpeed = 50;
		truck.SpeedFactor = 50;
		truck.TargetSpeed = 10;
		Host.Run(1);
		Assert.Equal(270, truck.transform.eulerAngles.y, 2);
		World.Near(new Vector3(90, 0, 0), truck.transform.position);
	}

	[Fact]
	public void AircraftFollowTheirRouteTheLaunchAndThePlayer()
	{
		World.Build();
		Carrier carrier = World.Carrier();
		carrier.LaunchAudio2 = carrier.LaunchAudio;
		carrier.LaunchParticleSystems2 = carrier.LaunchParticleSystems;
		Transform route = Route(new Vector3(0, 0, 0), new Vector3(0, 0, 10000));
		TrajectoryControllerAircraft wingman = Vehicle<TrajectoryControllerAircraft>("Wingman", route, typeof(Rigidbody));
		World.Child(wingman.gameObject, "Model");
		wingman.TargetSpeed = 0;
		wingman.SetPosition(carrier.transform, new Vector3(0, 20, 50), new Vector3(0, 90, 0));
		Host.Run(1);
		Assert.True(wingman.GetComponent<Rigidbody>().isKinematic);
		World.Near(new Vector3(0, 20, 50), wingman.transform.position);

		// Launching plays the second audio and particle set, records a launch2 replay event and
		// detaches the wingman from the carrier.
		wingman.SetLaunch(100);
		Assert.Equal("launch2", carrier.PendingReplayEvents);
		Assert.True(carrier.LaunchAudio2.isPlaying && carrier.LaunchParticleSystems2[0].isPlaying);
		Assert.Null(wingman.transform.parent);
		wingman.SpeedFactor = 50;
		Host.Frame();
		// The launch sends it at 100 along its yaw of 90, which is +x. A fast turn then swings the
		// velocity toward +z, where route point 1 lies.
		World.Near(new Vector3(100, 0, 0), wingman.GetComponent<Rigidbody>().velocity, 1);
		wingman.RotationSpeed = 1000;
		Host.Run(2);
		World.Near(new Vector3(0, 0, 100), wingman.GetComponent<Rigidbody>().velocity, 1);
		// Index 5 is past the two points and gives the first point.
		wingman.SetNextTarget(5);
		Assert.Same(route.GetChild(0), wingman.NextTarget);
		wingman.SetNextTarget(route.GetChild(1));
		Assert.Same(route.GetChild(1), wingman.NextTarget);

		wingman.SimplifyFollow = true;
		// With the player 2000 behind, 500 behind and 500 ahead, moving at 300 along z, the follow
		// speed is 200, 290 and 330. The player is kinematic so it stays where it was placed.
		float[] expected = { 200, 290, 330 };
		float[] player = { -2000, -500, 500 };
		for (int i = 0; i < 3; i++)
		{
			wingman.transform.position = Vector3.zero;
			World.Fly(0, 0, player[i], new Vector3(0, 0, 300));
			World.Aircraft.GetComponent<Rigidbody>().isKinematic = true;
			Host.Frame();
			Assert.Equal(expected[i], wingman.GetComponent<Rigidbody>().velocity.magnitude, 0);
		}
		Master.Paused = true;
		Host.Frame();
		Assert.Equal(Vector3.zero, wingman.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void TrainCarsFollowTheCarBefore()
	{
		World.Build();
		Transform route = Route(new Vector3(0, 0, 1000));
		TrainController engine = Vehicle<TrainController>("Engine", route);
		engine.IsLocomotore = true;
		engine.TargetSpeed = 20;
		engine.transform.position = new Vector3(0, 0, 10);
		TrainController wagon = Vehicle<TrainController>("Wagon", route);
		wagon.Precedente = engine;
		wagon.SpeedFactor = 50;
		Host.Run(1);
		// At speed 20 the engine moves from z 10 to 30 in one second. The wagon starts at the
		// origin and keeps its 10 gap.
		Assert.Equal(30, engine.transform.position.z, 1);
		Assert.Equal(20, wagon.transform.position.z, 1);
		// Once the engine is disabled, the wagon stops within a frame and stays put.
		engine.enabled = false;
		Host.Frame();
		Vector3 stopped = wagon.transform.position;
		Host.Run(1);
		Assert.Equal(stopped, wagon.transform.position);
	}

	[Fact]
	public void TriggersRetuneTheVehicleNamedByTheCollider()
	{
		World.Build();
		World.Level.Steps.Add(new LevelStep_FreeFlight());
		World.Level.Steps.Add(new LevelStep_FreeFlight());
		Receiver level = World.Level.gameObject.AddComponent<Receiver>();
		Transform route = Route(new Vector3(0, 0, 1000), new Vector3(0, 0, 2000));
		TrajectoryControllerSimple truck = Vehicle<TrajectoryControllerSimple>("Truck", route, typeof(Receiver));
		Collider truckCollider = World.Child(truck.gameObject, "TruckBody", typeof(SphereCollider)).GetComponent<Collider>();
		TrajectoryTrigger gate = new GameObject("Gate").AddComponent<TrajectoryTrigger>();
		gate.TriggerColliderName = "TruckBody";
		gate.NextTarget = route.GetChild(1);
		gate.OverridesSpeed = true;
		gate.TargetSpeed = 30;
		gate.Message = "OnCheckpoint";
		TrajectoryControllerAircraft wingman = Vehicle<TrajectoryControllerAircraft>("Wingman", route, typeof(Rigidbody), typeof(SphereCollider), typeof(Receiver));
		World.Child(wingman.gameObject, "Model");
		TrajectoryTriggerAircraft2 turn = new GameObject("Turn").AddComponent<TrajectoryTriggerAircraft2>();
		turn.TriggerColliderName = "Wingman";
		turn.SimplifyFollow = true;
		turn.Message = "OnCheckpoint";
		Host.Frame();

		// A collider with another name leaves the truck alone, so its speed stays at 15.
		gate.SendMessage("OnTriggerEnter", World.At("Other", 0, 0, 0, typeof(SphereCollider)).GetComponent<Collider>());
		Assert.Equal(15, truck.TargetSpeed);
		// The matching collider sets the next point and the speed, and the message reaches the
		// level and the truck once each.
		gate.SendMessage("OnTriggerEnter", truckCollider);
		Assert.Same(route.GetChild(1), truck.NextTarget);
		Assert.Equal(30, truck.TargetSpeed);
		Assert.Equal(1, level.Count);
		Assert.Equal(1, truck.GetComponent<Receiver>().Count);

		// The trigger matches the wingman's own collider by its GameObject name. Afterwards the
		// wingman has no target, and one frame leaves it at zero velocity.
		turn.SendMessage("OnTriggerEnter", wingman.GetComponent<Collider>());
		Assert.Null(wingman.NextTarget);
		Assert.Equal(15, wingman.TargetSpeed);
		Assert.True(wingman.SimplifyFollow);
		Assert.Equal(1, wingman.RotationSpeed);
		Assert.Equal(5, wingman.SpeedFactor);
		Assert.Equal(2, level.Count);
		Assert.Equal(1, wingman.GetComponent<Receiver>().Count);
		Host.Frame();
		Assert.Equal(Vector3.zero, wingman.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void ShipsRollAndPitch()
	{
		World.Build();
		RollioBeccheggio ship = World.At("Ship", 0, 0, 0).AddComponent<RollioBeccheggio>();
		ship.transform.eulerAngles = new Vector3(0, 45, 0);
		Host.Run(2);
		// After two seconds at yaw 45 the ship rolls 1 degree and pitches 0.5 × sin(π/4) ≈ 0.354
		// degrees, with yaw unchanged.
		Assert.Equal(1, ship.transform.localEulerAngles.z, 2);
		Assert.Equal(0.5f * Mathf.Sin(Mathf.PI / 4), ship.transform.localEulerAngles.x, 2);
		Assert.Equal(45, ship.transform.localEulerAngles.y, 2);
	}
}
