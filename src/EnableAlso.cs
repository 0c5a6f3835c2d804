/*
 * Mirrors this component's enabled state onto the RelatedGo object's active state.
 */
using UnityEngine;

public class EnableAlso : MonoBehaviour
{
    public GameObject RelatedGo;
	
	void OnEnable()
	{
	    RelatedGo.SetActive(true);
	}
	
	void OnDisable()
	{
	    RelatedGo.SetActive(false);
	}
}
