/*
 * Applies one weather preset to the scene when it wakes, and exposes it through the static
 * ActiveWeatherSet. Awake first fixes the ranges. They come either from the active level's
 * settings, which collapse each min/max pair to a single value, or from the inspector with an
 * optional random rain or storm roll. Awake then rolls the hidden current values from those
 * ranges. Those values, together with the preset's materials and colours, drive the sun lights,
 * fog, ambient light, ocean, cloud particles and layers, precipitation prefabs, lightmaps and
 * illuminated materials, and QualitySet flags trim some of these.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WeatherSet : MonoBehaviour {

    /// <summary>
    /// Awake assigns this first, and the cloud layer step later in Awake reads CloudsLayerDouble
    /// through it, so by then it must point at this instance.
    /// </summary>
    [HideInInspector]
    public static WeatherSet ActiveWeatherSet;
	public string Name = string.Empty;
    public Material[] IlluminMaterials;
	public Material SkyboxMaterial;
	public Material BoatTrailMaterial;
	public Material CloudsMaterial;
	public Material CloudsLayer1Material;
	public Material CloudsLayer2Material;
    public Material CloudsLayer1aMaterial;
    public Material CloudsLayer2aMaterial;
    public Material OceanMateriallow;
	public Material OceanMaterial;
    public Vector3 SunDirection = Vector3.zero;
	public Color AmbientLightColor;
	public Color FogColor;
	public Color SunColor;
    public float SunIntensity = 0.5f;
    public Flare SunFlare;
	public float FogMin;
	public float FogMax;
	public float WindMin;
	public float WindMax;
	public float WindDurationMin;
	public float WindDurationMax;
	public float WindStrenghtMin;
	public float WindStrenghtMax;
	public float WindDirectionMin;
	public float WindDirectionMax = 360.0f;
    public float CloudsHeightMin = 800.0f;
    public float CloudsHeightMax = 2000.0f;
    public float CloudsLayerIntensityMin;
    public float CloudsLayerIntensityMax;
    public List<CloudsSetting> CloudsSettings;
	public bool CloudsLayerDouble;
	public bool Lights;
    public bool RandomRain;
	public bool Rain;
	public bool Storm;
	public bool Snow;
	/// <summary>
	/// These values are outputs of Awake, each rolled from its matching Min/Max pair above.
	/// </summary>
	[HideInInspector]
	public float Fog;
	[HideInInspector]
	public float Wind;
	[HideInInspector]
	public float WindDuration;
	[HideInInspector]
	public float WindDirection;
	[HideInInspector]
	public float WindStrenght;
	[HideInInspector]
	public float CloudsHeight;
    [HideInInspector]
    public float CloudsLayerIntensity;

    /// <summary>
    /// Level.ActiveLevel must already exist when this runs, because it is read here without a null
    /// check.
    /// </summary>
    void Awake() {
        ActiveWeatherSet = this;
        // Level settings set each pair's Min and Max to the same value, so the later rolls are
        // fixed: float Random.Range with equal ends returns that end.
        if(Level.ActiveLevel.UseTimeSettings) {
            this.Rain = Level.ActiveLevel.SettingsRain;
            this.Storm = Level.ActiveLevel.SettingsStorm;
            this.Snow = Level.ActiveLevel.SettingsSnow;
            this.WindMin = Level.ActiveLevel.SettingsWind;
            this.WindMax = Level.ActiveLevel.SettingsWind;
            // With SettingsWind 10, the duration is 0.4 + 0.5 * 0.3 = 0.55, and the strength below
            // is 0.01 + 10 / 30 ≈ 0.343.
            this.WindDurationMin = 0.4f + ((Level.ActiveLevel.SettingsWind / 20f) * 0.3f);
            this.WindDurationMax = 0.4f + ((Level.ActiveLevel.SettingsWind / 20f) * 0.3f);
            this.WindStrenghtMin = 0.01f + (Level.ActiveLevel.SettingsWind / 30f);
            this.WindStrenghtMax = 0.01f + (Level.ActiveLevel.SettingsWind / 30f);
            this.WindDirectionMin = Level.ActiveLevel.SettingsWindDirection;
            this.WindDirectionMax = Level.ActiveLevel.SettingsWindDirection;
            // SettingsFog 0.5 gives a density of 0.00007 + 0.00015 = 0.00022, and even zero leaves
            // 0.00007.
            this.FogMin = 0.00007f + (Level.ActiveLevel.SettingsFog * 0.0003f);
            this.FogMax = 0.00007f + (Level.ActiveLevel.SettingsFog * 0.0003f);
            // SettingsCloudsHeight 0.5 gives 2100, which later puts the first cloud layer at 900 +
            // 2100 = 3000.
            this.CloudsHeightMin = 1500f + 1200f * Level.ActiveLevel.SettingsCloudsHeight;
            this.CloudsHeightMax = 1500f + 1200f * Level.ActiveLevel.SettingsCloudsHeight;
            this.CloudsLayerIntensityMin = Level.ActiveLevel.SettingsClouds;
            this.CloudsLayerIntensityMax = Level.ActiveLevel.SettingsClouds;
            // The inspector list is discarded and rebuilt as two entries with
            // ActiveFromQualityLevel 1 and 3, whose counts scale with SettingsClouds by 7 and 40.
            CloudsSettings.Clear();
            CloudsSetting cs = new CloudsSetting();
            cs.ActiveFromQualityLevel = 1;
            cs.Center = Vector3.zero;
            // FloorToInt rounds down, so SettingsClouds 0.5 gives 3 here and 20 in the second
            // entry.
            cs.CloudsQuantityMin = Mathf.FloorToInt(7f * Level.ActiveLevel.SettingsClouds);
            cs.CloudsQuantityMax = Mathf.FloorToInt(7f * Level.ActiveLevel.SettingsClouds);
            cs.HalfSideWidth = 6000f;
            CloudsSettings.Add(cs);
            cs = new CloudsSetting();
            cs.ActiveFromQualityLevel = 3;
            cs.Center = Vector3.zero;
            cs.CloudsQuantityMin = Mathf.FloorToInt(40f * Level.ActiveLevel.SettingsClouds);
            cs.CloudsQuantityMax = Mathf.FloorToInt(40f * Level.ActiveLevel.SettingsClouds);
            cs.HalfSideWidth = 10000f;
            CloudsSettings.Add(cs);
        } else {
            // Half the time the inspector's Rain and Storm flags are overridden, with Storm or
            // Rain each winning half of those cases, so the odds are 25% storm, 25% rain and 50%
            // unchanged.
            if(this.RandomRain && UnityEngine.Random.value > 0.50f) {
                this.Storm = UnityEngine.Random.value > 0.50f;
                this.Rain = !this.Storm;
            }
        }
        // These rolls follow both branches, and float Random.Range includes both ends.
        this.Fog                   = UnityEngine.Random.Range(FogMin, FogMax);
        this.CloudsLayerIntensity = UnityEngine.Random.Range(CloudsLayerIntensityMin, CloudsLayerIntensityMax);
        this.CloudsHeight = UnityEngine.Random.Range(CloudsHeightMin, CloudsHeightMax);
        this.WindDuration          = UnityEngine.Random.Range(WindDurationMin, WindDurationMax);
        this.WindStrenght          = UnityEngine.Random.Range(WindStrenghtMin, WindStrenghtMax);
        this.Wind                  = UnityEngine.Random.Range(WindMin, WindMax);
        this.WindDirection = UnityEngine.Random.Range(WindDirectionMin, WindDirectionMax);
        // Sun and Sun1 both receive the direction, intensity and colour, and both drop shadows
        // when realtime shadows are off. GameObject.Find only returns active objects, so both must
        // be active.
        GameObject.Find("Sun").transform.eulerAngles = this.SunDirection;
        GameObject.Find("Sun").GetComponent<Light>().intensity = SunIntensity;
        GameObject.Find("Sun").GetComponent<Light>().color = SunColor;
        if (QualitySet.RealtimeShadows) {
            GameObject.Find("Sun").GetComponent<Light>().shadows = LightShadows.Hard;
        } else {
            GameObject.Find("Sun").GetComponent<Light>().shadows = LightShadows.None;
        }
        GameObject.Find("Sun1").transform.eulerAngles = this.SunDirection;
        GameObject.Find("Sun1").GetComponent<Light>().intensity = SunIntensity;
        GameObject.Find("Sun1").GetComponent<Light>().color = SunColor;
        // The flare stays only when QualitySet.Lights is 2, and any other value clears it.
        if (QualitySet.Lights == 2) {
            GameObject.Find("Sun1").GetComponent<Light>().flare = SunFlare;
        } else {
            GameObject.Find("Sun1").GetComponent<Light>().flare = null;
        }
        if (QualitySet.RealtimeShadows) {
            GameObject.Find("Sun1").GetComponent<Light>().shadows = LightShadows.Hard;
        } else {
            GameObject.Find("Sun1").GetComponent<Light>().shadows = LightShadows.None;
        }
        RenderSettings.ambientLight = AmbientLightColor;
        RenderSettings.fogColor                                              = FogColor;
        RenderSettings.fogDensity                                            = Fog;
        // Each object tagged Water gets the low ocean material at OceanLevel 0 and the full one
        // otherwise, so each must have a MeshRenderer.
        GameObject[] Waters = GameObject.FindGameObjectsWithTag("Water");
        foreach(GameObject Water in Waters) {
            if (QualitySet.OceanLevel == 0) {
                Water.GetComponent<MeshRenderer>().material = OceanMateriallow;
            } else {
                Water.GetComponent<MeshRenderer>().material = OceanMaterial;
            }
        }
        ParticleSystem emitter1        = GameObject.Find("CloudsSystem/Clouds1").GetComponent<ParticleSystem>();
        ParticleSystem particle1       = GameObject.Find("CloudsSystem/Clouds1/Cloud1").GetComponent<ParticleSystem>();
        ParticleSystem emitter2        = GameObject.Find("CloudsSystem/Clouds2").GetComponent<ParticleSystem>();
        ParticleSystem particle2       = GameObject.Find("CloudsSystem/Clouds2/Cloud2").GetComponent<ParticleSystem>();
        // Both cloud particle children share CloudsMaterial, and the emitters make a single burst
        // of 20 and 15 particles only when MaterialsLevel is above 0.
        particle1.GetComponent<Renderer>().material = CloudsMaterial;
        particle2.GetComponent<Renderer>().material = CloudsMaterial;
        if (QualitySet.MaterialsLevel > 0) {
            emitter1.Emit(20);
            emitter2.Emit(15);
        }
        Transform CloudsLayer1Object = GameObject.Find("Ocean/CloudsLayer1").transform;
        Transform CloudsLayer2Object = GameObject.Find("Ocean/CloudsLayer2").transform;
        // Intensity picks the layer look: below 0.4 both layers are hidden, 0.4 up to 0.8 (for
        // example 0.6) uses the layer 1 pair, and 0.8 or more uses the layer 2 pair.
        if(CloudsLayerIntensity < 0.4f) {
            CloudsLayer1Object.gameObject.SetActive(false);
            CloudsLayer2Object.gameObject.SetActive(false);
        } else if(CloudsLayerIntensity >= 0.4f && CloudsLayerIntensity < 0.8f) {
            CloudsLayer1Object.GetComponent<MeshRenderer>().material = CloudsLayer1Material;
            CloudsLayer2Object.GetComponent<MeshRenderer>().material = CloudsLayer1aMaterial;
        } else {
            CloudsLayer1Object.GetComponent<MeshRenderer>().material = CloudsLayer2Material;
            CloudsLayer2Object.GetComponent<MeshRenderer>().material = CloudsLayer2aMaterial;
        }
        // At MaterialsLevel 0 the second layer is hidden whatever the intensity.
        if (QualitySet.MaterialsLevel == 0) {
            CloudsLayer2Object.gameObject.SetActive(false);
        }
        // Heights are set even on hidden layers. With CloudsHeight 2100, layer 1 sits at 3000, and
        // layer 2 sits at 3050 when doubled or at 900 + 4200 = 5100 otherwise.
        CloudsLayer1Object.localPosition = new Vector3(0f, 900f + this.CloudsHeight, 0f);
        if (ActiveWeatherSet.CloudsLayerDouble) {
            CloudsLayer2Object.localPosition = new Vector3(0f, 900f + this.CloudsHeight + 50f, 0f);
        } else {
            CloudsLayer2Object.localPosition = new Vector3(0, 900f + this.CloudsHeight * 2f, 0f);
        }

        // In scene5, rain or storm is replaced by snow, while snow on its own is left as is.
        if(Rain || Storm) {
            if(Master.SelectedPlayBox.sceneName == "scene5") {
                Storm = false;
                Rain = false;
                Snow = true;
            }
        }
        // Storm takes precedence over Rain, so at most one of those two prefabs spawns, while Snow
        // spawns independently and can join either.
        if (this.Storm) {
            UnityEngine.Object.Instantiate(Resources.Load("Scene/Storm"));
        } else if(this.Rain) {
            UnityEngine.Object.Instantiate(Resources.Load("Scene/Rain"));
        }
        if (Snow) {
            UnityEngine.Object.Instantiate(Resources.Load("Scene/Snow"));
        }
        // Each existing lightmap slot gets a texture loaded by scene name, preset Name and index.
        // For scene5, Name Night and slot 0 the path is Lightmaps/scene5Night0. A missing resource
        // gives a null colour map, and directional maps are cleared.
        LightmapData[] lightmaps = LightmapSettings.lightmaps;
        for(int i = 0; i < lightmaps.Length; i++) {
            Debug.Log(string.Format("Lightmaps/{0}{1}{2}", Master.SelectedPlayBox.sceneName, this.Name, i));
            LightmapData newLightmap = new LightmapData();
            newLightmap.lightmapColor = Resources.Load(string.Format("Lightmaps/{0}{1}{2}", Master.SelectedPlayBox.sceneName, this.Name, i)) as Texture2D;
            newLightmap.lightmapDir = null;
            lightmaps[i] = newLightmap;
        }
        LightmapSettings.lightmaps = lightmaps;
		RenderSettings.skybox = SkyboxMaterial;
        // _IFactor is set to 1 on every IlluminMaterials entry when Lights is on, and to 0 when it
        // is off.
        if(Lights) {
            foreach(Material mat in IlluminMaterials) {
                mat.SetFloat("_IFactor", 1.0f);
            }
        } else {
            foreach (Material mat in IlluminMaterials) {
                mat.SetFloat("_IFactor", 0.0f);
            }
        }
	}
    public void EnableCloudsLayers(bool Enabled) {

    }
}
