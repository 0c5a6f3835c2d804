/*
 * Flies a shell forward along its own z axis at Speed each physics step. After Launch records the
 * source, it destroys itself after LifeTime seconds, or when it reaches a collider whose parent
 * holds an Aircraft, which it hits for Damage.
 */
using UnityEngine;

/// <summary>
/// Proiettile nemico: vola dritto e colpisce il velivolo che incontra.
/// </summary>
public class Bullet : MonoBehaviour
{
	public float Speed = 1500;
	public float LifeTime = 3;
	public int Damage = 10;
	[HideInInspector]
	public string Source = string.Empty;

	public void Launch(string source)
	{
		Source = source;
		Invoke("End", LifeTime);
	}

	void FixedUpdate()
	{
		transform.Translate(0, 0, Speed * Time.deltaTime);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.parent != null && other.transform.parent.GetComponent<Aircraft>() != null)
		{
			other.transform.parent.GetComponent<Aircraft>().Hit(Source, Damage);
			End();
		}
	}

	private void End()
	{
		Destroy(gameObject);
	}
}
