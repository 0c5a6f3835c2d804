/*
 * Serializable settings record holding a quality level, a center, a quantity range and a
 * half-width, with defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class CloudsSetting
{
    public int ActiveFromQualityLevel;
    public Vector3 Center = new Vector3(0, 0, 0);
    public int CloudsQuantityMin = 20;
    public int CloudsQuantityMax = 20;
    public float HalfSideWidth = 200f;
}
