/*
 * Sets up the shared test scene and small helpers for placing objects and comparing vectors. Build
 * resets the host and the Master flags and clears the singleton instances before it creates any
 * objects, so each test starts from a fresh scene. Parallel runs are off because all tests share
 * these statics.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the level scene the tests share: an aircraft with its input and engine, the state
/// manager, the level and its message label. Scripts wake on the first Host.Frame.
/// </summary>
static class World
{
	public static Level Level;
	public static Aircraft Aircraft;
	public static StateManager State;

	public static void Build()
	{
		Host.Reset();
		Master.GameState = eGameState.SPLASH;
		Master.Paused = Master.Replay = Master.RemoteControlled = false;
		Master.SelectedPlayBox = new PlayBox { sceneName = "scene1" };
		RemoteController.instance = null;
		RainFollow.instance = null;
		ReplayManager.instance = null;
		GameObject aircraft = new GameObject("Aircraft", typeof(Rigidbody), typeof(InputManager));
		Aircraft = aircraft.AddComponent<Aircraft>();
		// goEngineManager holds just the EngineManager on the aircraft itself.
		Aircraft.goEngineManager = new[] { aircraft.AddComponent<EngineManager>() };
		State = new GameObject("StateManager", typeof(NetworkView)).AddComponent<StateManager>();
		Level = new GameObject("Level").AddComponent<Level>();
		Level.ActiveAircraft = Aircraft;
		Level.Gui = new GameObject("Gui");
		Level.GUIMessage = Child(Level.Gui, "Message", typeof(UILabel)).AddComponent<GUIMessage>();
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name, components);
		// Passing false keeps the child's local transform, so it sits at the parent's origin and
		// later localPosition values are relative to the parent.
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	public static GameObject At(string name, float x, float y, float z, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static Carrier Carrier()
	{
		Carrier carrier = At("Carrier", 0, 0, 0).AddComponent<Carrier>();
		carrier.CarrierShip = Child(carrier.gameObject, "Ship");
		carrier.LaunchAudio = carrier.gameObject.AddComponent<AudioSource>();
		carrier.LaunchAudio.clip = new AudioClip { length = 2 };
		carrier.LaunchParticleSystems = new[] { carrier.gameObject.AddComponent<ParticleSystem>() };
		Level.ActiveCarrier = carrier.gameObject;
		return carrier;
	}

	public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// The check passes only when the distance is strictly below the tolerance. The failure
		// message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) < tolerance, "Expected " + expected + ", got " + actual);
	}

	/// <summary>
	/// Places the aircraft and gives it a velocity.
	/// </summary>
	public static void Fly(float x, float y, float z, Vector3 velocity)
	{
		Aircraft.transform.position = new Vector3(x, y, z);
		Aircraft.GetComponent<Rigidbody>().velocity = velocity;
		// Fly leaves the aircraft's rotation unchanged.
		Aircraft.Stato = Aircraft.eAereoState.VOLO;
	}
}
