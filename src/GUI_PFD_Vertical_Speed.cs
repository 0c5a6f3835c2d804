/*
 * Moves a vertical speed pointer up or down from startPosition by up to extension. The pointer's
 * offset comes from curve, applied to the eased magnitude of the converted vertical speed times
 * 60, divided by scale. OnEnable seeds the eased value so the pointer does not sweep in from zero.
 * The colour switches to outOfScaleColor while the magnitude exceeds 1.
 */
using UnityEngine;




public class GUI_PFD_Vertical_Speed : MonoBehaviour 

{

	public float startPosition = -92f;

	public float extension = 54f;

	public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);



	public Color normalColor = Color.red;

	public Color outOfScaleColor = Color.yellow;



	public float scale = 100f;

	bool currentOutOfScale;

	float currentVelocity;



	UIWidget widget;



	void Awake ()
{
widget = GetComponent<UIWidget>();
widget.color = normalColor;

currentOutOfScale = false;
currentVelocity = 0;
}

	

	void OnEnable()

	{

		currentVelocity = (StateManager.ActiveStateManager.VerticalSpeed / StateManager.meterToFeetDivision * 60)/ scale;



	}



	// Update is called once per frame

	void Update () 

	{

		// Example: a converted speed of 20 gives 20 × 60 / 100 = 12 at the default scale, well
		// past the out-of-scale threshold of 1.
		float nextVelocity = StateManager.ActiveStateManager.VerticalSpeed / StateManager.meterToFeetDivision * 60 / scale;

		currentVelocity = Mathf.Lerp(currentVelocity, nextVelocity, Time.deltaTime);



		float absoluteVelocity = Mathf.Abs(currentVelocity);

		float curveStep = curve.Evaluate(absoluteVelocity);

		

		Vector3 currentPosition = transform.localPosition;

		currentPosition.y = startPosition + extension * curveStep * Mathf.Sign(currentVelocity);

		transform.localPosition = currentPosition;



		bool outOfScale = absoluteVelocity > 1;

		// The colour is reassigned only when the out-of-scale state flips, not on every frame.
		if(outOfScale != currentOutOfScale)

		{

			currentOutOfScale = outOfScale;

			widget.color = currentOutOfScale ? outOfScaleColor : normalColor;

		}

	}

}
