// Small replacement for the NGUI widgets the game uses: they keep what is set on them, and the
// slider and the button run the handlers the scene wires to them. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int height = 100;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
}

/// <summary>A handler as the scene wires it: a method of a target behaviour, by name.</summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
			del.target.GetType().GetMethod(del.methodName).Invoke(del.target, null);
	}
}

public class UISlider : MonoBehaviour
{
	float current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>Setting a new value runs the onChange handlers.</summary>
	public float value
	{
		get { return current; }
		set
		{
			if (current == value)
				return;
			current = value;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}
