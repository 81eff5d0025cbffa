/*
 * Drives the map scene and reads the GUI controls' styles and texts to check locked locations,
 * track choice and the career screen. It also checks the locationIndex or gameMode each choice
 * saves before the race loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
	static string[] Styles() { return GUI.controls.Select(c => c.style).ToArray(); }

	[Fact]
	public void LockedLocationShowsTheNoticeAndATrackLoadsTheRace()
	{
		Host host = Play.Start("map");
		Assert.Contains("location1track1", Styles());
		// Two locations start locked. A click shows only the lockedLocation notice, and a second
		// click closes it.
		Assert.Equal(2, GUI.controls.Count(c => c.text == "locked"));
		host.Run("click 480 140");
		Assert.Equal(new[] { "lockedLocation" }, Styles());
		host.Run("click 480 140");
		Assert.Contains("location1track2", Styles());
		host.Run("click 660 380");
		// The second track of location 1 saves locationIndex 11, and the first track of location 2
		// below saves 20.
		Assert.Equal(11, PlayerPrefs.GetInt("locationIndex"));
		Assert.Equal("race", Application.loadedLevelName);
	}

	[Fact]
	public void OpenedLocationOffersItsTracksAndBackLoadsGarage()
	{
		Host host = Play.Start("map", ("location2open", 1));
		Assert.Equal(1, GUI.controls.Count(c => c.text == "locked"));
		host.Run("click 480 140");
		Assert.Contains("location2track1", Styles());
		host.Run("click 300 380");
		Assert.Equal(20, PlayerPrefs.GetInt("locationIndex"));
		host = Play.Start("map", ("isEnglish", 1));
		// isEnglish 1 swaps every style for its Eng variant.
		Assert.Equal(new[] { "location1track1Eng", "location1track2Eng", "buttonBackEng" }, Styles());
		host.Run("click 50 570");
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(10, 0, "Location 1, race 1: derby")]
	[InlineData(22, 1, "Location 2, race 3: survive 100 seconds")]
	[InlineData(35, 4, "Location 3, race 6: duel")]
	public void CareerShowsTheRaceAndStartSavesItsMode(int progress, int mode, string description)
	{
		// Each row pairs a careerProgress value with the race text shown and the gameMode saved on
		// start: 10 gives derby and mode 0, 22 gives survival and mode 1, and 35 gives duel and
		// mode 4.
		Host host = Play.Start("map", ("careerMode", 1), ("careerProgress", progress), ("isEnglish", 1));
		Assert.Contains(description, Play.Texts());
		host.Run("click 900 570");
		Assert.Equal(mode, PlayerPrefs.GetInt("gameMode"));
		Assert.Equal("race", Application.loadedLevelName);
	}
}
