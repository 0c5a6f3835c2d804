/*
 * Training target that ends the game when hit by a disallowed weapon, judged by the size of the
 * damage, before normal damage applies.
 */
using UnityEngine;

public class DestroyableTraining : DestroyableElement {
	
	public bool Bullet=true;
	public bool Missile=false;
	
	public override bool Hit (int Damage)
	{
		// Damage of exactly 100 passes both checks.
		if(Damage<100 && !this.Bullet)
			Level.ActiveLevel.GameOver(Localization.Get("msg_trainingerror"));
		if(Damage>100 && !this.Missile)
			Level.ActiveLevel.GameOver(Localization.Get("msg_trainingerror"));
		return base.Hit (Damage);
	}
}
