/*
 * Polled each Update; once the active aircraft's Stato reaches AMMARATO, the step marks itself
 * accomplished and advances the level.
 */
using UnityEngine;

public class LevelStep_LandingWater : LevelStep
{
	public LevelStep_LandingWater ()
	{
	}
	
	public override void Init ()
	{
		base.Init ();
	}
	
	public override void Update ()
	{
		if (Level.ActiveLevel.ActiveAircraft.Stato == Aircraft.eAereoState.AMMARATO) {
			
			Accomplished = true;
			Level.ActiveLevel.NextStep ();
		}
		
	}
	
}
