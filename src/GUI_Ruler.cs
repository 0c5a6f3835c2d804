/*
 * Draws a scrolling tape. Subclasses supply the current value and a target value, and the shown
 * value is eased toward the current reading each frame. The texture and tick labels scroll at
 * ratio per unit of that value. Labels are renumbered only when the value enters a new stepValue
 * band, and a target marker is offset by the target's distance from the shown value, clamped to
 * 4.5 label steps.
 */
using UnityEngine;




public class GUI_Ruler : MonoBehaviour {



	public Transform targetValue;



	Transform tickLabel;

	UITexture texture;

	UILabel[] labels;



	public float ratio = .1f;

	public float textureU = 1;

	public float textureV = 10;

	public float labelStep = -16;

	public int stepValue = 20;



	float currentValue;

	int currentScaleFactor = -1;



	void Awake()

	{

		texture = GetComponent<UITexture>();

		tickLabel = transform.GetChild(0);

		labels = tickLabel.GetComponentsInChildren<UILabel>();



	}



	void Start()

	{

	}





	protected virtual float getValue()

	{

		return 0;

	}



	protected virtual float getTargetValue()

	{

		return 0;

	}



	void OnEnable()

	{

		currentValue = getValue();

	}



	void Update ()

	{

		float nextValue = getValue();

		currentValue = Mathf.Lerp(currentValue, nextValue, Time.deltaTime);

		// Integer division: with stepValue 20, a value of 45.7 gives band 2, so the labels read
		// 90, 70, 50 and so on down the children.
		int newScaleFactor = (int)currentValue / stepValue;

		if(currentScaleFactor != newScaleFactor)

		{

			currentScaleFactor = newScaleFactor;

			int nextLabel = currentScaleFactor * stepValue + (int)(stepValue * 2.5f);

			

			foreach(UILabel l in labels)

			{

				l.text = nextLabel.ToString();

				nextLabel -= stepValue;

			}

		}



		float difference = getTargetValue() - currentValue;

		float animation = Mathf.Clamp(difference * ratio * labelStep, labelStep * 4.5f, -labelStep * 4.5f);

		targetValue.transform.localPosition = Vector3.down * animation;



		texture.uvRect = new Rect(0, (currentValue * ratio) % 1, textureU, textureV);

		tickLabel.localPosition = Vector3.up  * ((currentValue * ratio) % 2)  *labelStep;



	}



}
