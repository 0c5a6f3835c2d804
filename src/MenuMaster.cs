using UnityEngine;

/// <summary>
/// Il menu: mostra una vista alla volta, tra le viste figlie, per nome.
/// </summary>
public class MenuMaster : MonoBehaviour
{
	public static MenuMaster instance;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Opens the view that Master.ActiveMenu names, if this menu has one.
	/// </summary>
	void Start()
	{
		foreach (MenuView view in GetComponentsInChildren<MenuView>(true))
			if (view.name == Master.ActiveMenu)
			{
				LoadView(view.name);
				return;
			}
	}

	public void LoadView(string name)
	{
		MenuView shown = null;
		foreach (MenuView view in GetComponentsInChildren<MenuView>(true))
		{
			view.gameObject.SetActive(view.name == name);
			if (view.name == name)
				shown = view;
		}
		Master.ActiveMenu = name;
		shown.InitView();
	}
}
