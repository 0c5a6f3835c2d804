/*
 * Checks weather, environment helpers, quality settings and UI fades. Each test sets static state
 * on Level, QualitySet, Master or the components before the first Host.Frame, which the components
 * read when they wake. The Weather helper rebuilds the world and creates the suns, cloud particle
 * systems, ocean cloud layers, precipitation resources and lightmap texture, then returns a
 * WeatherSet with its materials set. Later assertions look these objects up by path with
 * GameObject.Find.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnvironmentTests
{
	/// <summary>
	/// The objects WeatherSet looks up, and a weather set with its materials, waking on the first frame.
	/// </summary>
	static WeatherSet Weather()
	{
		World.Build();
		World.At("Sun", 0, 0, 0, typeof(Light));
		World.At("Sun1", 0, 0, 0, typeof(Light));
		GameObject clouds = new GameObject("CloudsSystem");
		World.Child(World.Child(clouds, "Clouds1", typeof(ParticleSystem)), "Cloud1", typeof(ParticleSystem), typeof(MeshRenderer));
		World.Child(World.Child(clouds, "Clouds2", typeof(ParticleSystem)), "Cloud2", typeof(ParticleSystem), typeof(MeshRenderer));
		GameObject ocean = new GameObject("Ocean", typeof(MeshRenderer));
		ocean.tag = "Water";
		World.Child(ocean, "CloudsLayer1", typeof(MeshRenderer));
		World.Child(ocean, "CloudsLayer2", typeof(MeshRenderer));
		Host.Register("Scene/Rain", new GameObject("Rain", typeof(RainFollow)));
		Host.Register("Scene/Snow", new GameObject("Snow"));
		Host.Register("Scene/Storm", new GameObject("Storm", typeof(RainFollow)));
		Host.Register("Lightmaps/scene1Dusk1", new Texture2D());
		// Two empty lightmap slots. The first test expects slot 1 to receive the registered
		// scene1Dusk1 texture and slot 0 to stay null.
		LightmapSettings.lightmaps = new LightmapData[2];
		WeatherSet weather = new GameObject("Weather").AddComponent<WeatherSet>();
		weather.Name = "Dusk";
		weather.CloudsSettings = new List<CloudsSetting>();
		weather.IlluminMaterials = new[] { new Material() };
		weather.CloudsLayer1Material = new Material();
		weather.CloudsLayer1aMaterial = new Material();
		weather.OceanMaterial = new Material();
		weather.SunIntensity = 0.8f;
		weather.SunDirection = new Vector3(30, 60, 0);
		return weather;
	}

	[Fact]
	public void WeatherComesFromTheLevelsTimeSettings()
	{
		WeatherSet weather = Weather();
		Level level = World.Level;
		// With UseTimeSettings on, the level's settings drive the weather. Wind 20 is expected to
		// give a duration of 0.7 and a strength of 0.01 + 20/30, about 0.677. Fog 1 gives a
		// density of 0.00037.
		level.UseTimeSettings = level.SettingsRain = true;
		level.SettingsWind = 20;
		level.SettingsFog = 1;
		level.SettingsCloudsHeight = 0.5f;
		level.SettingsClouds = 0.5f;
		QualitySet.OceanLevel = QualitySet.MaterialsLevel = 1;
		QualitySet.Lights = 2;
		weather.Lights = true;
		Host.Frame();

		Assert.Same(weather, WeatherSet.ActiveWeatherSet);
		Assert.Equal(20, weather.Wind);
		Assert.Equal(0.7f, weather.WindDuration, 4);
		Assert.Equal(0.01f + 20 / 30f, weather.WindStrenght, 4);
		Assert.Equal(0.00037f, RenderSettings.fogDensity, 6);
		// The two cloud layers sit at 3000 and 5100, with the upper one using
		// CloudsLayer1aMaterial. CloudsSettings starts empty but ends with maximum quantities 3
		// and 20, and Clouds1 has emitted 20 particles.
		Assert.Equal(3000, GameObject.Find("Ocean/CloudsLayer1").transform.localPosition.y, 1);
		Assert.Equal(5100, GameObject.Find("Ocean/CloudsLayer2").transform.localPosition.y, 1);
		Assert.Same(weather.CloudsLayer1aMaterial, GameObject.Find("Ocean/CloudsLayer2").GetComponent<MeshRenderer>().material);
		Assert.Equal(new[] { 3, 20 }, weather.CloudsSettings.ConvertAll(c => c.CloudsQuantityMax).ToArray());
		Assert.Equal(20, GameObject.Find("CloudsSystem/Clouds1").GetComponent<ParticleSystem>().emitted);
		Assert.Same(weather.OceanMaterial, GameObject.Find("Ocean").GetComponent<MeshRenderer>().material);
		Assert.Equal(0.8f, GameObject.Find("Sun1").GetComponent<Light>().intensity);
		World.Near(new Vector3(30, 60, 0), GameObject.Find("Sun").transform.eulerAngles);
		Assert.True(RainFollow.instance.IsRaining);
		// Only lightmap slot 1 is filled. With Lights on and QualitySet.Lights 2, the illumination
		// factor is 1.
		Assert.Null(LightmapSettings.lightmaps[0].lightmapColor);
		Assert.Same(Resources.Load("Lightmaps/scene1Dusk1"), LightmapSettings.lightmaps[1].lightmapColor);
		Assert.Equal(1, weather.IlluminMaterials[0].GetFloat("_IFactor"));

		weather = Weather();
		// On scene5 the storm setting is expected to give snow rather than a storm, with no rain
		// instance. At materials level 0 the first cloud layer is removed, no cloud particles are
		// emitted and the illumination factor is 0.
		Master.SelectedPlayBox.sceneName = "scene5";
		World.Level.UseTimeSettings = World.Level.SettingsStorm = true;
		QualitySet.MaterialsLevel = 0;
		Host.Frame();
		Assert.True(weather.Snow && !weather.Storm);
		Assert.Null(RainFollow.instance);
		Assert.Null(GameObject.Find("Ocean/CloudsLayer1"));
		Assert.Equal(0, GameObject.Find("CloudsSystem/Clouds1").GetComponent<ParticleSystem>().emitted);
		Assert.Equal(0, weather.IlluminMaterials[0].GetFloat("_IFactor"));
	}

	[Fact]
	public void WeatherPresetsDrawTheirValues()
	{
		WeatherSet weather = Weather();
		// Without time settings, values are drawn from the preset ranges: fog within FogMin to
		// FogMax, and cloud height between 800 and 2000.
		weather.FogMin = 0.001f;
		weather.FogMax = 0.002f;
		weather.RandomRain = true;
		weather.CloudsLayerIntensityMin = weather.CloudsLayerIntensityMax = 0.9f;
		weather.CloudsLayer2Material = new Material();
		weather.CloudsLayerDouble = true;
		QualitySet.MaterialsLevel = 1;
		Host.Frame();
		Assert.InRange(weather.Fog, 0.001f, 0.002f);
		Assert.InRange(weather.CloudsHeight, 800, 2000);
		// RandomRain may give rain or a storm, but never both.
		Assert.False(weather.Rain && weather.Storm);
		// With CloudsLayerDouble on, the lower layer uses CloudsLayer2Material and the upper layer
		// sits 950 above the drawn cloud height.
		Assert.Same(weather.CloudsLayer2Material, GameObject.Find("Ocean/CloudsLayer1").GetComponent<MeshRenderer>().material);
		Assert.Equal(weather.CloudsHeight + 950, GameObject.Find("Ocean/CloudsLayer2").transform.localPosition.y, 1);
	}

	[Fact]
	public void EnvironmentFollowsTheAircraft()
	{
		World.Build();
		Host.Register("Scene/Rain", new GameObject("Rain", typeof(RainFollow)));
		GameObject lights = World.At("Beacon", 0, 0, 0, typeof(TimeLights));
		GameObject group = World.Child(lights, "Lights");
		GameObject cockpit = new GameObject("Cockpit", typeof(CockpitOrientation));
		cockpit.GetComponent<CockpitOrientation>().IsCamera = true;
		Transform view = World.Child(cockpit, "View", typeof(Camera), typeof(CameraToWorld)).transform;
		ParticleSystem drops = World.Child(cockpit, "Drops", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		Light sun = World.At("Sun", 0, 0, 0, typeof(Light)).GetComponent<Light>();
		sun.type = LightType.Directional;
		sun.transform.eulerAngles = new Vector3(45, 0, 0);
		CharacterShadow shadow = new GameObject("Shadow", typeof(CharacterShadow)).GetComponent<CharacterShadow>();
		World.Child(shadow.gameObject, "Helper", typeof(CharacterShadowHelper));
		shadow.target = World.Aircraft.gameObject;
		shadow.ShaderRef = new Material();
		// m_ProjectorMaterial is non-public, so reflection sets it to give the shadow a projector
		// material.
		typeof(CharacterShadow).GetField("m_ProjectorMaterial", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(shadow, new Material());
		QualitySet.GlobalLevel = 2;
		QualitySet.CockpitRain = true;
		World.Fly(0, 150, 0, Vector3.zero);
		// The Lights group under TimeLights blinks. It is on at 0.5 s, off at 1.5 s and on again
		// at 2.5 s.
		Host.Run(0.5f);
		Assert.True(group.activeSelf);
		Host.Run(1);
		Assert.False(group.activeSelf);
		Host.Run(1);
		Assert.True(group.activeSelf);
		// At 150 high under a sun at 45 degrees, the projector is on with fade 0.5 and a 64-wide
		// shadow texture. The global _Camera2World matrix carries the view's x position in its
		// translation column.
		Material projector = shadow.GetComponentInChildren<Projector>().material;
		Assert.True(shadow.GetComponentInChildren<Projector>().enabled);
		Assert.Equal(0.5f, projector.GetFloat("_Fade"), 3);
		Assert.Equal(64, projector.GetTexture("_ShadowTex").width);
		Assert.Equal(view.position.x, Shader.GetGlobalMatrix("_Camera2World")[0, 3]);

		// Ramping z speed from 0 to 1470 over 50 frames is expected to leave the view near local
		// (0, 0, 1).
		for (int i = 0; i < 50; i++)
		{
			World.Aircraft.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 30 * i);
			Host.Frame();
		}
		World.Near(new Vector3(0, 0, 1), view.localPosition, 0.05f);
		// With CockpitRain on, a rain instance makes the cockpit drops play and emit, and
		// RainFollow sits on the aircraft. Turning IsRaining off stops emission.
		Object.Instantiate(Resources.Load("Scene/Rain"));
		Host.Frame();
		Assert.True(drops.isPlaying && drops.enableEmission);
		Assert.Equal(World.Aircraft.transform.position, RainFollow.instance.transform.position);
		RainFollow.instance.IsRaining = false;
		Host.Frame();
		Assert.False(drops.enableEmission);

		// At 30 high, a sun at 15 degrees gives fade 0.72 (0.8 × 0.9) and a 256-wide texture. A
		// sun at 5 degrees gives 0.36. At 400 high the projector turns off.
		World.Fly(0, 30, 0, Vector3.zero);
		sun.transform.eulerAngles = new Vector3(15, 0, 0);
		Host.Frame();
		Assert.Equal(0.8f * 0.9f, projector.GetFloat("_Fade"), 3);
		Assert.Equal(256, projector.GetTexture("_ShadowTex").width);
		sun.transform.eulerAngles = new Vector3(5, 0, 0);
		Host.Frame();
		Assert.Equal(0.4f * 0.9f, projector.GetFloat("_Fade"), 3);
		World.Fly(0, 400, 0, Vector3.zero);
		Host.Frame();
		Assert.False(shadow.GetComponentInChildren<Projector>().enabled);
	}

	[Fact]
	public void QualityPicksMaterialsShadowsAndScenes()
	{
		World.Build();
		Material deck = new Material();
		Host.Register("Materials/Quality_0/Deck", deck);
		QualitySet.MaterialsLevel = 0;
		QualitySet.RealtimeShadows = false;
		QualitySet.GlobalLevel = 0;
		// At materials level 0, MaterialPath "Deck" resolves to the material registered under
		// Materials/Quality_0/Deck.
		World.At("Deck", 0, 0, 0, typeof(MeshRenderer), typeof(QualityMaterials)).GetComponent<QualityMaterials>().MaterialPath = "Deck";
		World.At("Camera", 0, 0, 0, typeof(Camera), typeof(ShadowsQualityCamera));
		World.Level.ActiveCarrier = World.At("Carrier", 2000, 0, 0);
		Transform carrierCamera = World.At("CarrierCamera", 0, 0, 0, typeof(Camera), typeof(ShadowsQualityCameraCarrier)).transform;
		carrierCamera.GetComponent<Camera>().enabled = false;
		Terrain terrain = World.At("Terrain", 0, 0, 0, typeof(Terrain), typeof(terrainsetup)).GetComponent<Terrain>();
		new GameObject("Loader", typeof(load));
		// With realtime shadows off and global level 0, shadow distance is 150, terrain basemap
		// distance is 5000, and the loader loads scene1_low.
		Host.Frame();
		Assert.Same(deck, GameObject.Find("Deck").GetComponent<MeshRenderer>().material);
		Assert.Equal(150, QualitySettings.shadowDistance);
		Assert.Equal(5000, terrain.basemapDistance);
		Assert.Equal("scene1_low", Application.loadedLevelName);

		// Realtime shadows give 60. After the main camera is removed and the carrier camera is
		// placed 200 from the active carrier, the distance stays 60 on the next frame and becomes
		// 400 within 2 s.
		QualitySet.RealtimeShadows = true;
		Host.Frame();
		Assert.Equal(60, QualitySettings.shadowDistance);
		Object.Destroy(GameObject.Find("Camera"));
		carrierCamera.GetComponent<Camera>().enabled = true;
		carrierCamera.position = new Vector3(1800, 0, 0);
		Host.Frame();
		Assert.Equal(60, QualitySettings.shadowDistance);
		Host.Run(2);
		Assert.Equal(400, QualitySettings.shadowDistance);

		// With no selected play box, the loader goes to the menu scene.
		Master.SelectedPlayBox = null;
		new GameObject("Loader", typeof(load));
		Host.Frame();
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void PanelsFadeAndHelpersFollow()
	{
		World.Build();
		Host.Register("Music/One", new AudioClip { length = 60 });
		RandomMusic music = World.At("Music", 0, 0, 0, typeof(AudioSource), typeof(RandomMusic)).GetComponent<RandomMusic>();
		music.ClipResources = new[] { "Music/One" };
		UIPanel fadeOut = new GameObject("FadeOut", typeof(UIPanel)).AddComponent<PanelSimpleFade>().GetComponent<UIPanel>();
		fadeOut.GetComponent<PanelSimpleFade>().AtEndTargetObject = music.gameObject;
		fadeOut.GetComponent<PanelSimpleFade>().AtEndTargetMessage = "Play";
		GameObject fadeIn = new GameObject("FadeIn", typeof(UIPanel));
		fadeIn.AddComponent<PanelSimpleFade>().inverse = true;
		GameObject related = new GameObject("Related");
		new GameObject("Switch", typeof(EnableAlso)).GetComponent<EnableAlso>().RelatedGo = related;
		// After 0.5 s the fade-out panel is near half alpha. The inverse fade-in object is
		// inactive. EnableAlso has activated the related object.
		Host.Run(0.5f);
		Assert.Equal(0.5f, fadeOut.alpha, 1);
		Assert.False(fadeIn.activeSelf);
		Assert.True(related.activeSelf);
		// By 1.1 s the fade-out reaches 0 and sends Play to the music object, which starts its
		// only clip.
		Host.Run(0.6f);
		Assert.Equal(0, fadeOut.alpha);
		Assert.True(music.GetComponent<AudioSource>().isPlaying);
		Assert.Same(Resources.Load("Music/One"), music.GetComponent<AudioSource>().clip);

		// Once activated, the inverse fade rises to about 0.5 in 0.5 s. It still reaches 1 with
		// timeScale at 0.
		fadeIn.SetActive(true);
		Host.Run(0.5f);
		Assert.Equal(0.5f, fadeIn.GetComponent<UIPanel>().alpha, 1);
		Time.timeScale = 0;
		Host.Run(0.6f);
		Assert.Equal(1, fadeIn.GetComponent<UIPanel>().alpha);
		// Deactivating the switch deactivates the related object too.
		GameObject.Find("Switch").SetActive(false);
		Assert.False(related.activeSelf);
	}
}
