using UnityEngine;

/// <summary>
/// Vista del menu: MenuMaster la mostra e chiama InitView.
/// </summary>
public class MenuView : MonoBehaviour
{
	public virtual void InitView()
	{
	}
}
