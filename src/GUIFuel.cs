/*
 * Picks one of seven fuel gauge images from the fraction of fuel left, using steps of 0.16 above
 * zero. It first updates one second after being enabled, then every 20 seconds until it is
 * disabled, and UpdateImmediate forces a refresh in between. If the object has a UISprite, only
 * the sprite name changes; otherwise the matching texture is set as the main texture of the
 * renderer's material.
 */
using UnityEngine;



public class GUIFuel : MonoBehaviour {



	public string SpriteFuel0 = "FUEL_0";

	public string SpriteFuel1 = "FUEL_1";

	public string SpriteFuel2 = "FUEL_2";

	public string SpriteFuel3 = "FUEL_3";

	public string SpriteFuel4 = "FUEL_4";

	public string SpriteFuel5 = "FUEL_5";

	public string SpriteFuel6 = "FUEL_6";



	public Texture2D Fuel0;

	public Texture2D Fuel1;

	public Texture2D Fuel2;

	public Texture2D Fuel3;

	public Texture2D Fuel4;

	public Texture2D Fuel5;

	public Texture2D Fuel6;

	/// <summary>
	/// Cached in Awake; when it is null, the renderer texture path is used instead.
	/// </summary>
	UISprite sprite;



	void Awake()

	{

		sprite =GetComponent<UISprite>();

	}

	void OnEnable () 

	{

		InvokeRepeating("updateOnScreen", 1f, 20);



	}



	void OnDisable()

	{

		CancelInvoke("updateOnScreen");

	}



	public void UpdateImmediate()

	{

		updateOnScreen();

	}



	void updateOnScreen()

	{

		float fuel = StateManager.ActiveStateManager.FuelLeft;

		if(sprite != null)

		{

			// Example: 0.5 fails the 0.64 test but passes the 0.48 test, giving level 4; exactly 0
			// or any negative value falls through to level 0.
			if(fuel > 0.8f)

			{

				sprite.spriteName = SpriteFuel6;

			}

			else if(fuel > 0.64f)

			{

				sprite.spriteName = SpriteFuel5;

			}

			else if(fuel > 0.48f)

			{

				sprite.spriteName = SpriteFuel4;

			}

			else if(fuel > 0.32f)

			{

				sprite.spriteName = SpriteFuel3;

			}

			else if(fuel > 0.16f)

			{

				sprite.spriteName = SpriteFuel2;

			}

			else if(fuel >0)

			{

				sprite.spriteName = SpriteFuel1;

			}

			else

			{

				sprite.spriteName = SpriteFuel0;

			}

		}

		else

		{

			// The same thresholds as the sprite branch, applied to the material's main texture.
			if(fuel > 0.8f)

			{

				GetComponent<Renderer>().material.SetTexture("_MainTex", Fuel6);

			}

			else if(fuel > 0.64f)

			{

				GetComponent<Renderer>().material.SetTexture("_MainTex", Fuel5);

			}

			else if(fuel > 0.48f)

			{

				GetComponent<Renderer>().material.SetTexture("_MainTex", Fuel4);

			}

			else if(fuel > 0.32f)

			{

				GetComponent<Renderer>().material.SetTexture("_MainTex", Fuel3);

			}

			else if(fuel > 0.16f)

			{

				GetComponent<Renderer>().material.SetTexture("_MainTex", Fuel2);

			}

			else if(fuel >0)

			{

				GetComponent<Renderer>().material.SetTexture("_MainTex", Fuel1);



			}

			else

			{

				GetComponent<Renderer>().material.SetTexture("_MainTex", Fuel0);

			}

		}



	}

}
