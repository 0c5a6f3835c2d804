/*
 * Drives an engine gauge from a 0 to 1 reading that subclasses supply through getTargetValue. On
 * enable the gauge snaps straight to the reading. Each frame it eases toward the reading and snaps
 * once within 0.01, then sets the sprite colour from the gradient, plus the sprite's fill and
 * rotation.
 */
using UnityEngine;



public class GUI_Engine_Display : MonoBehaviour {



	public Gradient gradient;

	public int engineIndex;



	UISprite sprite;

	

	const float baseRotation = 80f;

	const float baseFiller = .03f;



	const float totalRotation = -170f;

	const float totalFiller = .47f;



	float currentAmount;



	void Awake()

	{

		sprite = GetComponent<UISprite>();



	}



	void OnEnable()

	{

		currentAmount = getTargetValue();

		setGraphics();

	}



	public virtual float getTargetValue()

	{

		return 0;



	}



	void Update ()

	{

		float nextAmount = getTargetValue();

		if(currentAmount != nextAmount)

		{

			currentAmount = Mathf.Lerp(currentAmount, nextAmount, Time.deltaTime);

			if(Mathf.Abs(currentAmount - nextAmount) < .01f)

			{

				currentAmount = nextAmount;

			}

			setGraphics();

		}

	}



	void setGraphics()

	{

		sprite.color = gradient.Evaluate(currentAmount);

		// At 0 this gives a fill of 0.03 and a rotation of 80; at 1 it gives a fill of 0.5 and a
		// rotation of -90.
		sprite.fillAmount = baseFiller + totalFiller * currentAmount;

		transform.localEulerAngles = Vector3.forward * (baseRotation + totalRotation * currentAmount);

	}

}
