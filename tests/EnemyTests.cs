/*
 * Exercises the enemy components, their weapons and destroyable targets by building a small level,
 * placing the aircraft, sending trigger messages and advancing simulated time. The Enemy helper
 * rebuilds the world, registers the Shell and Sam weapon resources, and stores the aircraft's body
 * collider in the static body field. Tests then pass that collider to OnTriggerEnter and
 * OnTriggerExit to stand for the aircraft entering or leaving an enemy's trigger. Enemy must
 * therefore run before any use of body. Host.Frame and Host.Run move time forward, and each
 * assertion checks the state the enemy or weapon should have reached by then.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Collider of the aircraft body from the latest Enemy call. Each call overwrites it, so after
	/// a second Enemy call it refers to the new level's aircraft.
	/// </summary>
	static Collider body;

	/// <summary>
	/// The level with the aircraft's body collider (layer 8), the weapons the enemies fire, and an
	/// enemy of type T on a child of an object at the given place.
	/// </summary>
	static T Enemy<T>(float x, float y, float z, int ammo) where T : EnBase
	{
		World.Build();
		GameObject aircraftBody = World.Child(World.Aircraft.gameObject, "Body", typeof(SphereCollider));
		aircraftBody.layer = 8;
		body = aircraftBody.GetComponent<Collider>();
		Host.Register("Weapons/Shell", new GameObject("Shell", typeof(Bullet)));
		GameObject sam = new GameObject("Sam", typeof(MissileSAM), typeof(SphereCollider));
		// The registered Sam prefab has its collider and MissileSAM turned off.
		// MissilesArmSteerAndDetonate expects a fresh instance's collider to still be off one
		// frame after Launch.
		sam.GetComponent<SphereCollider>().enabled = sam.GetComponent<MissileSAM>().enabled = false;
		World.Child(sam, "Trail", typeof(TrailRenderer));
		Host.Register("Weapons/Sam", sam);
		// The enemy sits on a child named Enemy under a Site object at (x, y, z). Tests move and
		// check transform.parent, and "Site" is the name that shells and missiles report as their
		// Source.
		T enemy = World.Child(World.At("Site", x, y, z), "Enemy").AddComponent<T>();
		enemy.Ammo = ammo;
		// Starts disabled, so the test can check that a trigger entry by the body enables it.
		enemy.enabled = false;
		return enemy;
	}

	[Fact]
	public void EnBaseAcquiresTheAircraftWhileRevealed()
	{
		EnBase enemy = Enemy<EnBase>(0, 0, 0, 1);
		World.Fly(0, 50, 3000, Vector3.zero);
		Host.Frame();
		// The Rock collider is not on the aircraft body, so entering with it must not reveal the
		// enemy.
		enemy.SendMessage("OnTriggerEnter", World.At("Rock", 0, 0, 0, typeof(SphereCollider)).GetComponent<Collider>());
		Assert.False(enemy.Revealed);
		enemy.SendMessage("OnTriggerEnter", body);
		Assert.True(enemy.Revealed && enemy.enabled);
		// Revealed at 50 high and 3000 away, the aircraft is still not acquirable.
		Assert.False(enemy.Acquirable);
		// The trace is as follows. At 150 high and 3000 away, the aircraft is acquired. At 5000
		// away it is acquirable but not acquired. At only 50 high but 1500 away, it is acquired
		// again, so low altitude alone does not prevent acquisition.
		World.Fly(0, 150, 3000, Vector3.zero);
		Host.Run(0.5f);
		Assert.True(enemy.Acquired);
		World.Fly(0, 150, 5000, Vector3.zero);
		Host.Run(0.5f);
		Assert.True(enemy.Acquirable);
		Assert.False(enemy.Acquired);
		World.Fly(0, 50, 1500, Vector3.zero);
		Host.Run(0.5f);
		Assert.True(enemy.Acquired);
		// With no ammo, both flags clear within half a second.
		enemy.Ammo = 0;
		Host.Run(0.5f);
		Assert.False(enemy.Acquirable || enemy.Acquired);

		// Leaving the trigger unreveals and disables the enemy. With ammo back, nothing is
		// acquired until the body re-enters, and then acquisition happens at once, without a Run.
		enemy.SendMessage("OnTriggerExit", body);
		Assert.False(enemy.Revealed || enemy.enabled);
		enemy.Ammo = 1;
		Host.Run(0.5f);
		Assert.False(enemy.Acquired);
		enemy.SendMessage("OnTriggerEnter", body);
		Assert.True(enemy.Acquired);
		// After DestroyEnBase the enemy stays unacquired and disabled, and a later entry does not
		// reveal it again.
		enemy.DestroyEnBase();
		Assert.False(enemy.Acquired || enemy.enabled);
		enemy.SendMessage("OnTriggerEnter", body);
		Assert.False(enemy.Revealed);
	}

	/// <summary>
	/// Acquires the aircraft and, over several stop-and-fire cycles, checks that shots come one at
	/// a time, as one Fire chain spaces them.
	/// </summary>
	static void FiresOneChainAtATime(EnBase enemy, float interval)
	{
		World.Fly(0, 150, 3000, Vector3.zero);
		Host.Frame();
		enemy.SendMessage("OnTriggerEnter", body);
		int ammo = enemy.Ammo;
		// Starting at -interval means the first shot passes the spacing check whenever it comes.
		float last = -interval;
		// Steps frame by frame up to game time 60. Each change in Ammo must be a drop of exactly
		// one, at least interval minus 0.05 s after the previous shot.
		while (Time.time < 60)
		{
			Host.Frame();
			if (enemy.Ammo == ammo)
				continue;
			Assert.True(enemy.Ammo == ammo - 1 && Time.time - last > interval - 0.05f, "Shot at " + Time.time + " after " + last);
			ammo = enemy.Ammo;
			last = Time.time;
		}
		// Starting from 1000 rounds, at least 11 shots must have been fired within the 60 s.
		Assert.True(ammo < 990);
	}

	[Fact]
	public void GroundAndSeaEnemiesDriveAndFireWithLead()
	{
		Tank tank = Enemy<Tank>(0, 0, 0, 1);
		// The Site object is the tank's moving transform, so its position is what shows the tank
		// driving.
		tank.TankTransform = tank.transform.parent;
		tank.WeaponResourceName = "Shell";
		// The aircraft's velocity is 100 along z. The lead check below expects the shell to aim
		// ahead by that motion.
		World.Fly(0, 150, 3000, new Vector3(0, 0, 100));
		World.Aircraft.GetComponent<Rigidbody>().isKinematic = true;
		Host.Frame();
		tank.SendMessage("OnTriggerEnter", body);
		// Two seconds after reveal the tank has driven forward in z. Within six more seconds it
		// has fired its single shell.
		Host.Run(2);
		Assert.True(tank.TankTransform.position.z > 1);
		Host.Run(6);
		Bullet shell = Object.FindObjectsOfType<Bullet>()[0];
		Assert.Equal(0, tank.Ammo);
		Assert.Equal("Site", shell.Source);
		// The expected aim point is the aircraft plus 100 times distance/1500 along z. At 3000
		// away that is 200 ahead. The shell's direction from the tank must match it within 0.02.
		Vector3 lead = World.Aircraft.transform.position + new Vector3(0, 0, 100 * Vector3.Distance(tank.transform.position, World.Aircraft.transform.position) / 1500);
		World.Near((lead - tank.transform.position).normalized, (shell.transform.position - tank.transform.position).normalized, 0.02f);
		Host.Run(3);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
		// After the body leaves, the tank must not move at all over the next 10 s.
		tank.SendMessage("OnTriggerExit", body);
		Vector3 stopped = tank.TankTransform.position;
		Host.Run(10);
		Assert.Equal(stopped, tank.TankTransform.position);

		Soldier soldier = Enemy<Soldier>(0, 0, 0, 5);
		soldier.SoldierTransform = soldier.transform.parent;
		soldier.SoldierAnimation = soldier.gameObject.AddComponent<Animation>();
		soldier.WeaponResourceName = "Shell";
		World.Fly(0, 150, 3000, Vector3.zero);
		Host.Frame();
		soldier.SendMessage("OnTriggerEnter", body);
		// The soldier's animation follows its state: run on reveal, Fire_standing once it has
		// fired, stand on exit, and Daying_on_belt after destruction.
		Assert.True(soldier.SoldierAnimation.IsPlaying("run"));
		Host.Run(5.1f);
		Assert.True(soldier.SoldierAnimation.IsPlaying("Fire_standing"));
		Assert.True(soldier.Ammo < 5);
		soldier.SendMessage("OnTriggerExit", body);
		Assert.True(soldier.SoldierAnimation.IsPlaying("stand"));
		soldier.DestroyEnBase();
		Assert.True(soldier.SoldierAnimation.IsPlaying("Daying_on_belt"));

		tank = Enemy<Tank>(0, 0, 0, 1000);
		tank.TankTransform = tank.transform.parent;
		tank.WeaponResourceName = "Shell";
		// With Range 0 and 1000 rounds, FiresOneChainAtATime expects tank shots at least 0.7 s
		// apart and soldier shots at least 1 s apart.
		tank.Range = 0;
		FiresOneChainAtATime(tank, 0.7f);
		soldier = Enemy<Soldier>(0, 0, 0, 1000);
		soldier.SoldierTransform = soldier.transform.parent;
		soldier.SoldierAnimation = soldier.gameObject.AddComponent<Animation>();
		soldier.WeaponResourceName = "Shell";
		soldier.Range = 0;
		FiresOneChainAtATime(soldier, 1);

		Ship ship = Enemy<Ship>(0, 0, 0, 0);
		ship.TankTransform = ship.transform.parent;
		// The ship has no ammo and is never revealed. With UseFixedSpeed on, it moves by
		// FixedSpeed, reaching z of about 10 after 1 s.
		ship.UseFixedSpeed = ship.enabled = true;
		ship.FixedSpeed = new Vector3(0, 0, 10);
		Host.Run(1);
		Assert.Equal(10, ship.TankTransform.position.z, 1);
	}

	[Fact]
	public void HelicoptersClimbAndPursue()
	{
		Chopper chopper = Enemy<Chopper>(0, 0, 0, 1);
		chopper.MainTransform = chopper.transform.parent;
		chopper.WeaponResourceName = "Shell";
		// The aircraft lies at a bearing of 45 from the chopper. After 1.9 s the chopper's yaw is
		// expected between 10 and 45 and it is above 250. By 5.1 s its one round is spent.
		World.Fly(1000, 150, 1000, Vector3.zero);
		Host.Frame();
		chopper.SendMessage("OnTriggerEnter", body);
		Host.Run(1.9f);
		Assert.InRange(chopper.MainTransform.eulerAngles.y, 10, 45);
		Assert.True(chopper.MainTransform.position.y > 250);
		Host.Run(3.2f);
		Assert.Equal(0, chopper.Ammo);
		chopper = Enemy<Chopper>(0, 0, 0, 1);
		chopper.MainTransform = chopper.transform.parent;
		// With Center at (-1000, 0, 0), a bearing of 270, the same pursuit gives a yaw of 280 to
		// 330. That lies between the bearing to Center and the aircraft's bearing of 45.
		chopper.Center = World.At("Home", -1000, 0, 0).transform;
		World.Fly(1000, 150, 1000, Vector3.zero);
		Host.Frame();
		chopper.SendMessage("OnTriggerEnter", body);
		Host.Run(1.9f);
		Assert.InRange(chopper.MainTransform.eulerAngles.y, 280, 330);

		// An MD500 on an EnBase placed at 500 high, with a kinematic rigidbody, while the game
		// state is PLAYING. After 10 s its speed is expected to be 40, mostly along +x toward the
		// aircraft at x 1000, and its height 300.
		EnBase escort = Enemy<EnBase>(0, 500, 0, 0);
		MD500 md500 = escort.gameObject.AddComponent<MD500>();
		md500.MainTransform = escort.transform.parent;
		md500.MainTransform.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		escort.enabled = true;
		World.Fly(1000, 150, 0, Vector3.zero);
		Master.GameState = eGameState.PLAYING;
		Host.Run(10);
		Vector3 velocity = md500.MainTransform.GetComponent<Rigidbody>().velocity;
		Assert.Equal(40, velocity.magnitude, 1);
		Assert.True(velocity.x > 35);
		Assert.Equal(300, md500.MainTransform.position.y, 0);
	}

	[Fact]
	public void StationsLaunchAfterTheirDelays()
	{
		StationSAM sam = Enemy<StationSAM>(0, 0, 0, 2);
		sam.WeaponResourceName = "Sam";
		World.Fly(0, 500, 3000, Vector3.zero);
		Host.Frame();
		sam.SendMessage("OnTriggerEnter", body);
		// The first missile appears between 2.9 s and 3.1 s after reveal. It is named by its own
		// instance ID, targets the aircraft, names Site as source, and leaves a "fire" replay
		// event.
		Host.Run(2.9f);
		Assert.Empty(Object.FindObjectsOfType<MissileSAM>());
		Host.Run(0.2f);
		MissileSAM missile = Object.FindObjectsOfType<MissileSAM>()[0];
		Assert.Equal(missile.gameObject.GetInstanceID().ToString(), missile.name);
		Assert.Same(World.Aircraft.gameObject, missile.Target);
		Assert.Equal("Site", missile.Source);
		Assert.Equal("fire", sam.PendingReplayEvents);
		// The second missile comes between 4.9 s and 5.1 s, about 2 s after the first. With both
		// fired, the station disables itself by the next frame.
		Host.Run(1.8f);
		Assert.Single(Object.FindObjectsOfType<MissileSAM>());
		Host.Run(0.2f);
		Assert.Equal(2, Object.FindObjectsOfType<MissileSAM>().Length);
		Host.Frame();
		Assert.False(sam.enabled);

		StationGUN gun = Enemy<StationGUN>(0, 0, 0, 3);
		gun.WeaponResourceName = "Shell";
		World.Fly(0, 500, 3000, Vector3.zero);
		Host.Frame();
		// ForceLaunch fires at once, before any reveal, taking ammo from 3 to 2.
		gun.ForceLaunch();
		Assert.Equal(2, gun.Ammo);
		gun.SendMessage("OnTriggerEnter", body);
		// After reveal the next shot comes between 1.3 s and 1.5 s, and the last within another
		// second. A ForceLaunch with no ammo then fires nothing, and the gun is already disabled.
		Host.Run(1.3f);
		Assert.Equal(2, gun.Ammo);
		Host.Run(0.2f);
		Assert.Equal(1, gun.Ammo);
		Host.Run(1);
		Assert.Equal(0, gun.Ammo);
		Host.Run(2);
		gun.ForceLaunch();
		Assert.Equal(0, gun.Ammo);
		Assert.False(gun.enabled);
	}

	[Fact]
	public void MissilesArmSteerAndDetonate()
	{
		// Enemy is called only for its level, body collider and registered weapons.
		Enemy<EnBase>(0, 0, 0, 0);
		MissileSAM missile = ((GameObject)Object.Instantiate(Resources.Load("Weapons/Sam"))).GetComponent<MissileSAM>();
		missile.MaxAngle = 10000;
		missile.InitialAltitude = 1000;
		missile.FlaresInfluence = 2000;
		World.Fly(0, 0, 2000, Vector3.zero);
		Host.Frame();
		missile.Launch("Site", World.Aircraft.gameObject, 100);
		Host.Frame();
		// One frame after Launch the collider is still off. The nose points along (0, 1000, 2000),
		// 1000 above the launch point toward the aircraft 2000 away along z. The collider is on by
		// 1 s, and by 1.5 s the missile points at the aircraft.
		Assert.False(missile.GetComponent<SphereCollider>().enabled);
		World.Near(new Vector3(0, 1000, 2000).normalized, missile.transform.forward, 0.05f);
		Host.Run(1);
		Assert.True(missile.GetComponent<SphereCollider>().enabled);
		Host.Run(0.5f);
		World.Near((World.Aircraft.transform.position - missile.transform.position).normalized, missile.transform.forward, 0.05f);
		// Active flares with FlaresInfluence set swing the nose toward +x, past 0.5.
		World.Aircraft.AircraftFlares.FlaresIsActive = true;
		Host.Run(0.5f);
		Assert.True(missile.transform.forward.x > 0.5f);
		World.Aircraft.AircraftFlares.FlaresIsActive = false;
		// With flares off and the aircraft moving at -300 along x, the nose must lead the
		// aircraft. Its x component is more than 0.05 below the direct line's x.
		World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(-300, 0, 0);
		Host.Run(0.5f);
		Assert.True(missile.transform.forward.x < (World.Aircraft.transform.position - missile.transform.position).normalized.x - 0.05f);

		// A collider tagged Bullet does not damage the aircraft. A hit on the body removes the
		// missile by the next frame, ends the game and shows "Shot down by Site."
		World.Level.Gui.AddComponent<SphereCollider>().tag = "Bullet";
		missile.SendMessage("OnTriggerEnter", World.Level.Gui.GetComponent<Collider>());
		Assert.Equal(100, World.Aircraft.Health);
		missile.SendMessage("OnTriggerEnter", body);
		Host.Frame();
		Assert.Empty(Object.FindObjectsOfType<MissileSAM>());
		Assert.Equal(eGameState.GAMEOVER, Master.GameState);
		Assert.Equal("Shot down by Site.", World.Level.GUIMessage.GetComponent<UILabel>().text);

		Enemy<EnBase>(0, 0, 0, 0);
		// The missile spawns at z 1700, 300 short of the aircraft, and is launched at a far decoy.
		// A ground hit is expected to take health from 100 to -9900.
		missile = ((GameObject)Object.Instantiate(Resources.Load("Weapons/Sam"), new Vector3(0, 0, 1700), Quaternion.identity)).GetComponent<MissileSAM>();
		missile.LifeTime = 2;
		World.Fly(0, 0, 2000, Vector3.zero);
		Host.Frame();
		missile.Launch("Site", World.At("Decoy", 0, 0, 9000), 0);
		missile.SendMessage("OnTriggerEnter", World.At("Ground", 0, 0, 0, typeof(SphereCollider)).GetComponent<Collider>());
		Assert.Equal(-9900, World.Aircraft.Health);
		// With LifeTime 2 and an unreachable decoy, the missile survives 1.9 s and is gone by 2.1
		// s.
		missile = ((GameObject)Object.Instantiate(Resources.Load("Weapons/Sam"))).GetComponent<MissileSAM>();
		missile.LifeTime = 2;
		missile.Launch("Site", World.At("Decoy", 0, 0, 9000), 0);
		Host.Run(1.9f);
		Assert.Single(Object.FindObjectsOfType<MissileSAM>());
		Host.Run(0.2f);
		Assert.Empty(Object.FindObjectsOfType<MissileSAM>());
	}

	[Fact]
	public void BulletsHitTheAircraftTheyMeet()
	{
		Enemy<EnBase>(0, 0, 0, 0);
		Bullet bullet = ((GameObject)Object.Instantiate(Resources.Load("Weapons/Shell"))).GetComponent<Bullet>();
		bullet.LifeTime = 1;
		bullet.Launch("Tank");
		Host.Frame();
		// One frame after Launch the shell has moved 30 along z.
		Assert.Equal(30, bullet.transform.position.z, 2);
		// A Rock hit leaves health at 100. A body hit takes 10 and removes the bullet by the next
		// frame.
		bullet.SendMessage("OnTriggerEnter", World.At("Rock", 0, 0, 0, typeof(SphereCollider)).GetComponent<Collider>());
		Assert.Equal(100, World.Aircraft.Health);
		bullet.SendMessage("OnTriggerEnter", body);
		Host.Frame();
		Assert.Equal(90, World.Aircraft.Health);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
		bullet = ((GameObject)Object.Instantiate(Resources.Load("Weapons/Shell"))).GetComponent<Bullet>();
		bullet.Launch("Tank");
		// A second shell, left at the prefab's LifeTime and meeting nothing, is gone by 3.1 s.
		Host.Run(3.1f);
		Assert.Empty(Object.FindObjectsOfType<Bullet>());
	}

	[Fact]
	public void DestroyableTargetsScoreOnceAndTurnToDebris()
	{
		EnBase guard = Enemy<EnBase>(0, 0, 0, 1);
		Host.Register("Explosions/Big", new GameObject("Big"));
		Host.Register("Explosions/WaterMissileStrike", new GameObject("Splash"));
		GameObject site = guard.transform.parent.gameObject;
		// The site's Tag child and the Base object each carry a TargetTag, giving the two level
		// tags checked below.
		World.Child(site, "Tag", typeof(TargetTag)).GetComponent<TargetTag>().Name = "Site";
		GameObject intact = World.Child(site, "Intact");
		GameObject debris = World.Child(site, "Debris", typeof(Rigidbody));
		debris.GetComponent<Rigidbody>().isKinematic = true;
		site.AddComponent<Rigidbody>();
		DestroyableElement element = site.AddComponent<DestroyableElement>();
		element.ActiveGameObjects = new[] { intact };
		element.DestroyedGameObjects = new[] { debris };
		element.Score = 100;
		element.ExplosionName = "Big";
		element.CouldFallInWater = true;
		element.ExplosionTorque = 10;
		GameObject hangar = World.At("Hangar", 100, 0, 0);
		DestroyableElement other = hangar.AddComponent<DestroyableElement>();
		other.ActiveGameObjects = new[] { World.Child(hangar, "Walls") };
		other.DestroyedGameObjects = new GameObject[0];
		other.RemoveAfter = true;
		DestroyableGroup group = World.At("Base", 0, 0, 0, typeof(TargetTag)).AddComponent<DestroyableGroup>();
		group.DestroyableElements = new System.Collections.Generic.List<DestroyableElement> { element, other };
		Host.Frame();
		// The guard is revealed first, so the test can see destruction unreveal it.
		guard.SendMessage("OnTriggerEnter", body);
		Assert.False(debris.activeSelf);
		Assert.Equal(2, World.Level.TargetTags.Count);

		// The first 10-point hit does not destroy the element, and the second does. A third hit
		// still returns true, but the score stays at 100, so points are awarded once. The
		// destruction drops one level tag, disables and unreveals the guard, and removes the
		// element from its group.
		Assert.False(element.Hit(10));
		Assert.True(element.Hit(10));
		Assert.True(element.Hit(10));
		Assert.Equal(100, World.Level.Score);
		Assert.Single(World.Level.TargetTags);
		Assert.False(guard.enabled || guard.Revealed);
		Assert.Single(group.DestroyableElements);
		// One frame later intact is off, debris is on and no longer kinematic, and the site falls
		// under gravity. The site's children are Enemy, Tag, Intact and Debris at indices 0 to 3,
		// so the spawned Big explosion is child 4.
		Host.Frame();
		Assert.False(intact.activeSelf);
		Assert.True(debris.activeSelf);
		Assert.False(debris.GetComponent<Rigidbody>().isKinematic);
		Assert.True(site.GetComponent<Rigidbody>().useGravity);
		Assert.Equal("Big", site.transform.GetChild(4).name);
		// With CouldFallInWater set, touching the Ocean collider hides the debris and spawns
		// exactly one Splash.
		site.SendMessage("OnTriggerEnter", World.At("Ocean", 0, 0, 0, typeof(SphereCollider)).GetComponent<Collider>());
		Assert.False(debris.activeSelf);
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Splash");

		// Destroying the group's last element marks the group destroyed at once. After 1.1 s the
		// group object is gone and no tags remain, but the walls stay active until some time
		// before 6.1 s.
		other.DestroyTarget(1);
		Assert.True(group.Destroyed);
		Host.Run(1.1f);
		Assert.True(other.ActiveGameObjects[0].activeSelf);
		Assert.False(group);
		Assert.Empty(World.Level.TargetTags);
		Host.Run(5);
		Assert.False(other.ActiveGameObjects[0].activeSelf);
	}

	[Fact]
	public void TrainingTargetsAcceptOnlyTheirWeapon()
	{
		World.Build();
		DestroyableTraining target = World.At("Target", 0, 0, 0).AddComponent<DestroyableTraining>();
		target.ActiveGameObjects = target.DestroyedGameObjects = new GameObject[0];
		target.InitialHealth = 1000;
		Host.Frame();
		// Hits of 10 and 100 take health from 1000 to 890 and leave the game running. A 150 hit
		// ends it with the msg_trainingerror text.
		target.Hit(10);
		target.Hit(100);
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Assert.Equal(890, target.Health);
		target.Hit(150);
		Assert.Equal(eGameState.GAMEOVER, Master.GameState);
		Assert.Equal(Localization.Get("msg_trainingerror"), World.Level.GUIMessage.GetComponent<UILabel>().text);

		int called = 0;
		// The timer object still exists after 0.5 s and is gone one frame later, with its
		// Destroyed callback run once.
		TimeDestroyer timer = World.At("Smoke", 0, 0, 0).AddComponent<TimeDestroyer>();
		timer.Delay = 0.5f;
		timer.Destroyed = () => called++;
		Host.Run(0.5f);
		Assert.True(timer);
		Host.Frame();
		Assert.False(timer);
		Assert.Equal(1, called);
	}
}
