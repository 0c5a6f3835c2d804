/*
 * Serializable aircraft entry record; CarrierType and StoreItemID default to empty strings,
 * CarrierEnabled to true.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AircraftItem
{
	public string ID;
	public string Name;
	public string Description;
	public string Details;
	public bool Vertical;
	public string Availability;
	public string CarrierType = string.Empty;
	public bool CarrierEnabled = true;
    public string StoreItemID = string.Empty;
}
