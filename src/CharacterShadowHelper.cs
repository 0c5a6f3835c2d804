/*
 * Caches the CharacterShadow component found on the parent transform at Start.
 */
using UnityEngine;

[AddComponentMenu("")]
public class CharacterShadowHelper : MonoBehaviour
{
    CharacterShadow shadow;
	
	void Start()
	{
	    shadow = (CharacterShadow)transform.parent.GetComponent(typeof(CharacterShadow));
	}
}
