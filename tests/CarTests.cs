/*
 * Drives race scenes through Play and the Host command runner, and checks how CarControl turns
 * player input, bot logic, crashes, pickups and triggers into VehicleParent inputs and game state.
 * Each test starts from cleared saved settings. Race also waits out the countdown, so the
 * assertions run with the cars released. Inputs are read back from the VehicleParent fields that
 * its Set methods write, and cars and checkpoints are looked up by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests
{
	static CarControl Car(string name) { return Play.Find<CarControl>(name); }
	static VehicleParent Vp(string name) { return Play.Find<VehicleParent>(name); }

	/// <summary>
	/// Puts botsCount 1 ahead of the caller's pairs. Play.Start applies pairs in order, so a
	/// caller's own botsCount, such as 2 in the survival test, is set later and wins.
	/// </summary>
	static Host Race(params (string, int)[] prefs) { return Play.Race(prefs.Prepend(("botsCount", 1)).ToArray()); }

	[Fact]
	public void PlayerDrivesWithAxesAndTouchButtons()
	{
		Host host = Play.Start("race", ("botsCount", 1));
		host.Run("wait 0.1");
		// Before the countdown ends, both cars carry an ebrake input of 100000. The end of the
		// test expects the same value once the player has entered the fail collider.
		Assert.All(new[] { "player", "bot1" }, c => Assert.Equal(100000f, Vp(c).ebrakeInput));
		// Adding 3.4 s to the 0.1 s already waited reaches the 3.5 s that Play.Race waits for GO.
		host.Run("wait 3.4");
		VehicleParent vp = Vp("player");
		host.Run("axis Horizontal 0.5");
		host.Run("axis Accel -0.5");
		// Half axes pass straight through. Accel -0.5 feeds both the accel and brake inputs,
		// Horizontal feeds steering, and the ebrake input is 0.
		Assert.Equal((-0.5f, -0.5f, 0.5f, 0f), (vp.accelInput, vp.brakeInput, vp.steerInput, vp.ebrakeInput));
		host.Run("axis Horizontal 0");
		host.Run("axis Accel 0");
		GUITexture throttle = Host.Race().buttonUp;
		host.Run("touch 880 500");
		Assert.Equal((1f, 1f), (vp.accelInput, vp.brakeInput));
		// While pressed, the throttle texture's alpha drops to 0.2; after release it returns to
		// 0.3.
		Assert.Equal(0.2f, throttle.color.a);
		host.Run("untouch");
		Assert.Equal(0f, vp.accelInput);
		Assert.Equal(0.3f, throttle.color.a);
		// The remaining touches are expected to hit the brake, left, right and handbrake buttons,
		// each giving a full -1 or 1 input.
		host.Run("touch 700 520");
		Assert.Equal(-1f, vp.brakeInput);
		host.Run("touch 100 520");
		Assert.Equal(-1f, vp.steerInput);
		host.Run("touch 250 520");
		Assert.Equal(1f, vp.steerInput);
		host.Run("touch 900 330");
		Assert.Equal(1f, vp.ebrakeInput);
		host.Run("untouch");
		host.Run("enter player failCollider");
		host.Run("wait 0.1");
		Assert.Equal(100000f, vp.ebrakeInput);
	}

	[Fact]
	public void WithoutButtonsOnAPhoneTheTiltSteers()
	{
		// isButtons 0 with the platform set to Android makes the tilt reading the steering input:
		// 0.4 passes as is and 3 is clamped to 1.
		Host host = Race(("isButtons", 0));
		Application.platform = RuntimePlatform.Android;
		host.Run("tilt 0.4");
		Assert.Equal(0.4f, Vp("player").steerInput, 3);
		host.Run("tilt 3");
		Assert.Equal(1f, Vp("player").steerInput);
	}

	[Fact]
	public void DerbyBotChasesItsTargetBacksUpAndIsLiftedWhenStuck()
	{
		Host host = Race();
		CarControl bot = Car("bot1");
		// bot1 starts at (0, 0, 10), so the player at (6, 0, 18) is ahead and to its right. With
		// currentWaypoint 0, the bot is expected to steer 0.6 at full throttle after one frame.
		Car("player").transform.position = new Vector3(6, 0, 18);
		bot.currentWaypoint = 0;
		host.Run("wait 0.1");
		Assert.Equal((1f, 0.6f), (Vp("bot1").accelInput, Vp("bot1").steerInput));
		host.Run("wait 3");
		// VehicleParent moves nothing, so the bot never closes in. After three seconds it is
		// expected to reverse with accel -2 and isRear set.
		Assert.Equal(-2f, Vp("bot1").accelInput);
		Assert.True(bot.isRear);
		// The bot is tipped over and left for 5 s. It is then expected at y 3, upright, with its
		// 45 degree heading kept.
		bot.transform.eulerAngles = new Vector3(20, 45, 10);
		host.Run("wait 5");
		Assert.Equal(3f, bot.transform.position.y);
		Assert.Equal(new Vector3(0, 45, 0).ToString(), bot.transform.eulerAngles.ToString());
	}

	[Fact]
	public void InSurvivalABotThatReachesItsTargetTakesThePlayerAgain()
	{
		// bot1 aims at waypoint 1 and bot2 is put two units ahead of it. In survival mode
		// (gameMode 1) this reach is expected to send the index back to 0.
		Host host = Race(("gameMode", 1), ("botsCount", 2));
		CarControl bot = Car("bot1");
		bot.currentWaypoint = 1;
		Car("bot2").transform.position = new Vector3(0, 0, 12);
		host.Run("wait 0.1");
		Assert.Equal(0, bot.currentWaypoint);
	}

	[Fact]
	public void RacingBotSteersToItsCheckpointBrakesNearItAndDrivesOnAtTheEnd()
	{
		Host host = Race();
		CarControl bot = Car("bot1");
		// randomTargets on, with checkpoint 01 as the waypoint object, makes the bot drive toward
		// that checkpoint.
		bot.randomTargets = true;
		GameObject point = GameObject.Find("01");
		bot.currentWaypointObject = point;
		host.Run("wait 0.1");
		Assert.Equal(1f, Vp("bot1").accelInput);
		// The expected steering is 40 divided by the length of (40, 0, 110): 40 / 117.05 ≈ 0.342,
		// checked to three places.
		Assert.Equal(40 / new Vector3(40, 0, 110).magnitude, Vp("bot1").steerInput, 3);
		// With the checkpoint speed at 100 and the bot placed near it moving at 20, the input
		// becomes a light brake of -0.05.
		point.GetComponent<wayPointScript>().speed = 100;
		bot.transform.position = new Vector3(40, 0, 100);
		bot.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
		host.Run("wait 0.1");
		Assert.Equal(-0.05f, Vp("bot1").accelInput, 3);
		// Once stopped for another 3.1 s, the bot is expected to hold full reverse, -1.
		bot.GetComponent<Rigidbody>().velocity = Vector3.zero;
		host.Run("wait 3.1");
		Assert.Equal(-1f, Vp("bot1").accelInput);
		// With nextTargets emptied, 01 has no successor, so entering it leaves the bot at full
		// throttle with zero steering.
		point.GetComponent<wayPointScript>().nextTargets = new GameObject[0];
		host.Run("enter bot1 01");
		host.Run("wait 0.1");
		Assert.Equal((1f, 0f), (Vp("bot1").accelInput, Vp("bot1").steerInput));
	}

	[Fact]
	public void CrashesCostHitPointsAndPushesPayThePlayer()
	{
		Host host = Race();
		CarControl player = Car("player"), bot = Car("bot1");
		// The first crash, with 5 and -30, does no damage. The second, with 30 and -30, takes 64
		// hit points from bot1, counts 64 as the player's applied damage and pays the player 5.
		player.transform.position = new Vector3(0, 0, -22);
		host.Run("crash bot1 player 5 -30");
		Assert.Equal(1000f, bot.hitPoints);
		host.Run("crash bot1 player 30 -30");
		Assert.Equal(936f, bot.hitPoints);
		Assert.Equal(1000f, player.hitPoints);
		Assert.Equal(64f, player.totalAppliedDamage);
		Assert.Equal(5, player.roundMoney);
		// The softer hit with 30 and -10 raises applied damage by 24, from 64 to 88, but pays
		// nothing more.
		host.Run("crash bot1 player 30 -10");
		Assert.Equal(88f, player.totalAppliedDamage);
		Assert.Equal(5, player.roundMoney);
		Assert.True(Play.Find<Renderer>("bot1health").transform.localScale.x > 0.9f);
		// Hit points set directly drive the health bar. At 450 it is yellow, sits one unit above
		// bot1 at (0, 1, 10) and scales to 0.45, the share of 1000 left. At 150 it is red and
		// smoke shows.
		bot.hitPoints = 450;
		host.Run("wait 0.1");
		Assert.Equal("yellow", Play.Find<Renderer>("bot1health").color.ToString());
		Assert.Equal(new Vector3(0, 1, 10), Play.Find<Renderer>("bot1health").transform.position);
		Assert.Equal(0.45f, Play.Find<Renderer>("bot1health").transform.localScale.x);
		bot.hitPoints = 150;
		host.Run("wait 0.1");
		Assert.Equal("red", Play.Find<Renderer>("bot1health").color.ToString());
		Assert.True(bot.smoke.activeSelf);
		// The killing crash counts one kill and raises the pay from 5 to 110. A frame later the
		// bot is dead and burning with its bar hidden, and a crash on the wreck adds no kill.
		host.Run("crash bot1 player 30 -80");
		Assert.Equal(1, player.killedEnemies);
		Assert.Equal(110, player.roundMoney);
		host.Run("wait 0.1");
		Assert.False(bot.isAlife);
		Assert.True(bot.isGameOver && bot.fire.activeSelf);
		Assert.False(Play.Shown("bot1health"));
		host.Run("crash bot1 player 30 -80");
		Assert.Equal(1, player.killedEnemies);
	}

	[Fact]
	public void ExplosionCostsTwoHundredAndTheHudBarFollowsTheDamage()
	{
		Host host = Race();
		// The explosion is placed 2 units ahead of the player, and the crash with it takes 200 hit
		// points.
		Object.Instantiate(Resources.Load("explosion"), new Vector3(0, 0, 2), Quaternion.identity);
		host.Run("crash player explosion 0 0");
		Assert.Equal(800f, Car("player").hitPoints);
		host.Run("wait 0.1");
		// The expected bar width is 960 / 3.2 = 300, times 0.2 for the 200 of 1000 hit points
		// lost, which gives 60.
		Assert.Equal(960 / 3.2f * 0.2f, Host.Race().healthBarColor.pixelInset.width, 2);
	}

	[Fact]
	public void PickupsPayThePlayerOnlyAndCheckpointsCountLaps()
	{
		Host host = Race();
		CarControl player = Car("player");
		// Each note logs its reward sound. Together they pay 10 + 20 + 50 + 100 + 500 = 680, and a
		// collected note leaves the scene.
		foreach (string money in new[] { "10", "20", "50", "100", "500" })
			Assert.Contains("log: sound reward from", host.Run("enter player money" + money));
		Assert.Equal(680, player.roundMoney);
		Assert.False(Play.Shown("money500"));
		// In a fresh race, a bot entering a note removes it but earns nothing.
		host = Race();
		host.Run("enter bot1 money100");
		Assert.Equal(0, Car("bot1").roundMoney);
		Assert.False(Play.Shown("money100"));

		player = Car("player");
		// Passing start and then 00 at once keeps the compass hidden. Entering 00 again after 1.1
		// s shows the compass and the wrong-way text, and reaching 01 hides both.
		host.Run("enter player start");
		host.Run("enter player 00");
		Assert.False(player.compas.activeSelf);
		host.Run("wait 1.1");
		host.Run("enter player 00");
		Assert.True(player.compas.activeSelf && player.wrongWayText.activeSelf);
		host.Run("enter player 01");
		Assert.False(player.compas.activeSelf || player.wrongWayText.activeSelf);
		// The lap count rises only when 00 follows 01, and the next target becomes 01.
		Assert.Equal(0, player.lap);
		host.Run("enter player 00");
		Assert.Equal(1, player.lap);
		Assert.Equal("01", player.currentWaypointObject.name);
	}

	[Fact]
	public void BonusesZombiesAndTheFailCollider()
	{
		Host host = Race();
		CarControl player = Car("player");
		launcherScript launcher = player.rocketLauncher.GetComponent<launcherScript>();
		// The rocket bonus leaves exactly one rocket, both from the starting count and after the
		// count is zeroed.
		host.Run("enter player rocketBonus");
		Assert.Equal(1, launcher.rocketsCount);
		launcher.rocketsCount = 0;
		host.Run("enter player rocketBonus");
		Assert.Equal(1, launcher.rocketsCount);
		// The health bonus adds 300, taking 600 to 900. A second bonus stops at 1000.
		player.hitPoints = 600;
		host.Run("enter player healthBonus");
		Assert.Equal(900f, player.hitPoints);
		host.Run("enter player healthBonus");
		Assert.Equal(1000f, player.hitPoints);
		// A zombie pays the player 10 and a bot nothing. The fail collider kills the player after
		// one frame.
		host.Run("crash player zombie 1 0");
		Assert.Equal(10, player.roundMoney);
		host.Run("crash bot1 zombie 1 0");
		Assert.Equal(0, Car("bot1").roundMoney);
		host.Run("enter player failCollider");
		host.Run("wait 0.1");
		Assert.False(player.isAlife);
	}
}
