/*
 * Checks three things: that a property-list file reads back as strings by key, how star ratings
 * map to sprite names, and that scene scripts update a heads-up display as frames of the loop run.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void PListManagerReadsStringValuesByKey()
	{
		string file = Path.GetTempFileName();
		// The file holds a duplicate Name key, which the assertions expect to resolve to the later
		// value "Harrier". They expect a non-string value such as <true/> to read as empty.
		File.WriteAllText(file, "<plist><dict><key>Name</key><string>Hornet</string><key>Vertical</key><true/>" +
			"<key>Empty</key><string></string>\n\t<key>Name</key><string>Harrier</string></dict></plist>");
		PListManager plist = new PListManager(file);
		File.Delete(file);

		Assert.True(plist.Exists);
		Assert.Equal("Harrier", plist["Name"]);
		Assert.Equal(string.Empty, plist["Vertical"]);
		Assert.Equal(string.Empty, plist["Empty"]);
		Assert.Equal(string.Empty, plist["Missing"]);
		// The file was deleted after the first read. Opening it again must give Exists false and
		// empty strings, not an exception.
		PListManager missing = new PListManager(file);
		Assert.False(missing.Exists);
		Assert.Equal(string.Empty, missing["Name"]);
	}

	[Fact]
	public void StarsSpriteNamesFloorToTheirBand()
	{
		// The cases pin the band edges: 0.99 still gives stars_00, 2.7 gives stars_25, and 4.75
		// already gives stars_50. NaN falls back to stars_00.
		Assert.Equal("stars_00", RHelper.GetStarsSpriteName(0.99f));
		Assert.Equal("stars_10", RHelper.GetStarsSpriteName(1f));
		Assert.Equal("stars_25", RHelper.GetStarsSpriteName(2.7f));
		Assert.Equal("stars_45", RHelper.GetStarsSpriteName(4.7f));
		Assert.Equal("stars_50", RHelper.GetStarsSpriteName(4.75f));
		Assert.Equal("stars_00", RHelper.GetStarsSpriteName(float.NaN));
	}

	[Fact]
	public void SceneScriptsRunThroughTheLoop()
	{
		World.Build();
		GameObject hud = new GameObject("Hud");
		GameObject compass = World.Child(hud, "Compass", typeof(GUI_HUD_Compass));
		UILabel label = World.Child(hud, "Distance", typeof(UILabel), typeof(GUI_Target_Distance_Label)).GetComponent<UILabel>();
		TextMesh mesh = World.Child(hud, "Cockpit", typeof(TextMesh), typeof(GUIDistance)).GetComponent<TextMesh>();
		World.At("Waypoint", 0, 0, 3704);
		World.Level.Steps.Add(new LevelStep_FreeFlight { TargetName = "Waypoint" });
		World.Fly(0, 0, 0, Vector3.zero);
		World.Aircraft.transform.eulerAngles = new Vector3(0, 90, 0);

		Host.Frame();
		Assert.Equal(eGameState.PLAYING, Master.GameState);
		Assert.Equal(-1800, compass.transform.localPosition.x, 1);
		// After a single frame the cockpit text is still empty. It is filled only once time has
		// run.
		Assert.Equal(string.Empty, mesh.text);
		Host.Run(1.1f);
		// The waypoint placed 3704 units ahead is expected to read "2.0" on both the label and the
		// text mesh.
		Assert.Equal("2.0", label.text);
		Assert.Equal("2.0", mesh.text);
		Assert.Equal(1.12f, World.Level.LevelTime, 2);
	}
}
