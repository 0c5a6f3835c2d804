/*
 * Loads this renderer's material on Awake from the resource folder for the current quality level.
 */
using UnityEngine;

public class QualityMaterials : MonoBehaviour
{
    public string MaterialPath;

    private void Awake()
    {
        GetComponent<MeshRenderer>().material = (Material)Resources.Load(
            $"Materials/Quality_{QualitySet.MaterialsLevel}/{MaterialPath}");
    }
}
