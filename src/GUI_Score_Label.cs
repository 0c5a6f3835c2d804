/*
 * Shows the level score. AddedScore also flashes a signed delta, green for gains and red
 * otherwise, and Update fades it out over about one second by lowering its alpha, then hides it.
 */
using UnityEngine;



public class GUI_Score_Label : MonoBehaviour 

{

	public UILabel ScoreLabel;

	public UILabel DeltaLabel;

	protected float timeLeft = 0;

	protected bool added;



	public void UpdateScore(string scoreFormat = "{0:#,##0;-#,##0;}", string scoreUnit = "")

	{

		ScoreLabel.text = string.Format(Master.AppCulture,  scoreFormat, Level.ActiveLevel.Score);

		// The unit is appended after a space only when it is non-empty.
		if (!string.IsNullOrEmpty(scoreUnit))

			ScoreLabel.text += string.Format(" {0}", scoreUnit);

	}

	

	public void AddedScore(int Score)

	{

		ScoreLabel.text = string.Format(Master.AppCulture,  "{0:#,##0}", Level.ActiveLevel.Score );

		// A change of zero counts as a loss and turns red.
		if(Score >0)

		{

			DeltaLabel.color = new Color(0, 1, 0, 1);

		}

		else

		{

			DeltaLabel.color = new Color(1, 0, 0, 1);

		}

		DeltaLabel.text = string.Format(Master.AppCulture, "{0:+#,##0;-#,##0;0}", Score);

		DeltaLabel.enabled = true;

		added = true;

		timeLeft = 1;

	}



	void Update()

	{

		if(added)

		{

			if(timeLeft > 0)

			{

				timeLeft -= Time.deltaTime;

				DeltaLabel.color = new Color(DeltaLabel.color.r, DeltaLabel.color.g, DeltaLabel.color.b,timeLeft);



			}

			else

			{

				added = false;

				DeltaLabel.enabled = false;

			}

		}

	}

}
