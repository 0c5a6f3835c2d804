/*
 * On wake, pushes this Terrain's basemap and tree distances far out and sets the billboard
 * distance to zero.
 */
using UnityEngine;

public class terrainsetup : MonoBehaviour {

    void Awake() {
        GetComponent<Terrain>().basemapDistance = 5000;
        GetComponent<Terrain>().treeDistance = 4000;
        GetComponent<Terrain>().treeBillboardDistance = 0;
    }

    void Update() {

    }

}
