/*
 * Groups several DestroyableElements so the group object is removed once none of its remaining
 * elements is active. Start gives each listed element a back-reference, which DestroyTarget uses
 * to call RemoveElement.
 */
using UnityEngine;
using System.Collections.Generic;

public class DestroyableGroup : MonoBehaviour {
	
	public List<DestroyableElement> DestroyableElements;
	
	[HideInInspector]
	public bool Destroyed;
	
	
	
	void Start()
	{
		foreach(DestroyableElement de in DestroyableElements)
			de.DestroyableGroup=this;
	}
	
	public void RemoveElement(DestroyableElement Element)
	{
		if(DestroyableElements.Contains(Element))
		{
			DestroyableElements.Remove(Element);
			// Counts the elements still active; at zero, the group's TargetTag is dropped and its
			// GameObject is destroyed.
			int c=0;
			foreach(DestroyableElement de in DestroyableElements)
			{
				if(de.gameObject.activeInHierarchy) c++;
			}
			if(c==0)
			{
				Destroyed=true;
				Level.ActiveLevel.TargetTags.Remove(GetComponent<TargetTag>());
				Destroy(gameObject);
			}
		}
	}
}
