/*
 * Checks the single-player race flow in mainSceneScript: spawning the player and bots with
 * markers, targets and health bars, the countdown, and the touch buttons shown at GO. It also
 * covers mode HUD texts, the duel bot choice, pause with its money payout, and the reset button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	static mainSceneScript Scene() { return Host.Race(); }
	static CarControl Car(string name) { return Play.Find<CarControl>(name); }

	[Fact]
	public void RaceStartsWithCarsCountdownAndButtonsAtGo()
	{
		// The ad load count is read before the start, because the race scene is expected to load
		// one ad.
		int loads = AdmobAd.Instance().loads;
		Host host = Play.Start("race");
		CarControl player = Car("player");
		Assert.Equal(Vector3.zero, player.transform.position);
		Assert.Equal("green", player.marker.GetComponent<Renderer>().color.ToString());
		Assert.Equal("start", player.currentWaypointObject.name);
		Assert.True(GameObject.Find("camera").GetComponent<CarCameras>().enabled);
		// With no botsCount saved, four bots spawn. Bot i is the car i prefab at (0, 0, 10 i),
		// with a red marker, its own health bar and five targets that begin and end with the
		// player and never include itself. The place starts at 5, behind all four.
		Assert.Equal(4, Scene().bots.Count);
		for (int i = 1; i <= 4; i++)
		{
			CarControl bot = Car("bot" + i);
			Assert.Equal("car" + i + "RccPrefab(Clone)", bot.name);
			Assert.Equal(new Vector3(0, 0, 10 * i), bot.transform.position);
			Assert.Equal("red", bot.marker.GetComponent<Renderer>().color.ToString());
			Assert.Equal("bot" + i + "health", bot.carHealth.name);
			Assert.Equal(5, bot.target.Count);
			Assert.Same(player.gameObject, bot.target[0]);
			Assert.Same(player.gameObject, bot.target[4]);
			Assert.DoesNotContain(bot.gameObject, bot.target);
		}
		Assert.Equal(5, Scene().place);
		Assert.Equal(loads + 1, AdmobAd.Instance().loads);
		Assert.False(Play.Shown("buttonUp"));

		string said = host.Run("wait 5");
		// Labels change every second from 0.04 s, so GO appears at 3.04 s, inside the 3.5 s that
		// Play.Race waits. Carriage returns are stripped so the line ends compare the same
		// everywhere.
		Assert.Matches("at 0.04 s: Label 3\nat 1.04 s: Label 2\nat 2.04 s: Label 1\nat 3.04 s: Label GO!!!", said.Replace("\r", ""));
		Assert.All(new[] { "buttonUp", "buttonDown", "buttonLeft", "buttonRight", "buttonHandBrake" }, b => Assert.True(Play.Shown(b)));
		Assert.All(Scene().bots, b => Assert.True(b.GetComponent<CarControl>().isGameStart));
		Assert.True(player.isGameStart);
		Assert.Same(Scene().buttonUp, player.throttleButton);
		Assert.Same(Scene().buttonRight, player.rightButton);
		// At GO the camera sits at (0, 3, -6), behind and above the player at the origin.
		Assert.Equal(new Vector3(0, 3, -6), GameObject.Find("camera").transform.position);
		Assert.Contains("[buttonPause]", said);
		Assert.Contains("[buttonReset]", said);
	}

	[Fact]
	public void WithoutSteeringButtonsTheRaceStartsAndTheCarTilts()
	{
		// isButtons 0 drops only the left and right buttons, and the race must run without them
		// and without a NullReferenceException.
		Host host = Play.Race(("isButtons", 0), ("botsCount", 1));
		Assert.DoesNotContain("NullReferenceException", host.Run("wait 1"));
		Assert.True(Scene().isGameStart);
		Assert.False(Play.Shown("buttonLeft") || Play.Shown("buttonRight"));
		Assert.True(Play.Shown("buttonUp"));
		Assert.False(Car("player").isButtons);
	}

	/// <summary>
	/// Each row gives the mode, the multiplyDisplay text expected after two more seconds, and the
	/// career flag. Mode 0 shows no display, and the money counter shows only in career.
	/// </summary>
	[Theory]
	[InlineData(0, "", 0)]
	[InlineData(1, "98", 0)]
	[InlineData(2, "0%", 1)]
	[InlineData(3, "Killed: 0/2", 1)]
	public void HudShowsWhatTheModeCounts(int mode, string display, int career)
	{
		Play.Race(("gameMode", mode), ("careerMode", career), ("botsCount", 1)).Run("wait 2");
		Assert.Equal(display, Play.Shown("multiplyDisplay") ? Play.Find<GUIText>("multiplyDisplay").text : "");
		Assert.Equal(career == 1, Play.Shown("currentMoney"));
		Assert.Contains("0$", Play.Texts());
	}

	[Theory]
	[InlineData(0, "car4Prefab(Clone)")]
	[InlineData(5, "car8Prefab(Clone)")]
	[InlineData(9, "car12Prefab(Clone)")]
	public void DuelBotFollowsThePlayersCar(int carIndex, string bot)
	{
		// Duel mode spawns a single bot whatever botsCount says, chosen by the player's carIndex,
		// so the place is 2.
		Play.Start("race", ("gameMode", 4), ("carIndex", carIndex), ("botsCount", 3));
		Assert.Equal(bot, Scene().bots.Single().name);
		Assert.Equal(2, Scene().place);
	}

	[Fact]
	public void PauseStopsTimeAndRestartOrGarageAddTheStuntScore()
	{
		Host host = Play.Race(("botsCount", 1), ("playerMoney", 10));
		// Pause freezes Time.time across a one-second wait, and a second click starts the clock
		// again.
		host.Run("click 900 110");
		Assert.True(Play.Shown("pausedMenu"));
		float time = Time.time;
		host.Run("wait 1");
		Assert.Equal(time, Time.time);
		host.Run("click 900 110");
		host.Run("wait 1");
		Assert.True(Time.time > time + 0.9f);
		Assert.False(Play.Shown("pausedMenu"));
		host.Run("click 900 110");
		Play.Find<StuntDetect>("player").score = 20.4f;
		// Restart adds the stunt score as whole money, so 10 + 20.4 saves 30, then reloads race
		// with timeScale 1. Garage later adds 5 more, for 35.
		host.Run("click 340 420");
		Assert.Equal(30, PlayerPrefs.GetInt("playerMoney"));
		Assert.Equal("race", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		host.Run("wait 4");
		host.Run("click 900 110");
		Play.Find<StuntDetect>("player").score = 5;
		host.Run("click 580 420");
		Assert.Equal(35, PlayerPrefs.GetInt("playerMoney"));
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void ResetLiftsTheCarUprightAndComesBackAfterASecond()
	{
		Host host = Play.Race(("botsCount", 1));
		Transform car = Car("player").transform;
		car.eulerAngles = new Vector3(30, 90, 10);
		car.GetComponent<Rigidbody>().velocity = new Vector3(1, 2, 3);
		int shows = AdmobAd.Instance().shows;
		// Reset lifts the car 3 units, levels it with its 90 degree heading kept, stops it and
		// shows an ad. A second click at once is ignored, but after one second another click lifts
		// the car to y 6.
		host.Run("click 60 300");
		Assert.Equal(3, car.position.y, 3);
		Assert.Equal(new Vector3(0, 90, 0).ToString(), car.eulerAngles.ToString());
		Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
		Assert.Equal(shows + 1, AdmobAd.Instance().shows);
		Assert.DoesNotContain("[buttonReset]", host.Run("click 60 300"));
		Assert.Equal(3, car.position.y, 3);
		host.Run("wait 1");
		host.Run("click 60 300");
		Assert.Equal(6, car.position.y, 3);
	}
}
