/*
 * Timer step: Init loads Message.duration into timeLeft, and Update subtracts frame time and
 * advances the level once it reaches zero.
 */
using UnityEngine;

public class LevelStep_Wait : LevelStep
{
	private float timeLeft;

	public LevelStep_Wait ()
	{
	}

	public override void Init ()
	{
		base.Init ();

		timeLeft = Message.duration;
	}

	public override void Update ()
	{
		if (timeLeft <= 0) {
			Accomplished = true;
			Level.ActiveLevel.NextStep ();
		} else {
			timeLeft -= Time.deltaTime;
		}
	}
}
