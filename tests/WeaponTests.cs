/*
 * Tests rockets, explosions, traps and cameras in a one-bot race. It covers the launcher with its
 * radar target and rocket, the Exploder blasts an impact records, explosion damage, the tag checks
 * of traps and triggers, and the camera key. Contacts are fired with the Host's enter and crash
 * commands, and most results are read from the log lines those commands return.
 */
using System.Linq;
using Exploder;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	static launcherScript Launcher(string car) { return Play.Find<CarControl>(car).rocketLauncher.GetComponent<launcherScript>(); }

	static Host Race() { return Play.Race(("botsCount", 1)); }

	[Fact]
	public void PlayerFiresAtTheRadarTargetAndTheExplosionHurtsWhatItTouches()
	{
		Host host = Race();
		launcherScript launcher = Launcher("player");
		rocketScript rocket = launcher.rocket.GetComponent<rocketScript>();
		Assert.Equal(launcher.transform.position, rocket.transform.position);
		Assert.True(Play.Shown("buttonRocket"));
		// The radar locks onto bot1 and keeps it when the player's own car enters.
		host.Run("enter bot1 player/radar");
		Assert.Same(Host.Lookup("bot1"), launcher.radar.GetComponent<raddarScript>().target);
		host.Run("enter player player/radar");
		Assert.Same(Host.Lookup("bot1"), launcher.radar.GetComponent<raddarScript>().target);
		// Key x fires the rocket: the count drops to 0, the rocket heads for bot1, and its button
		// hides. After 0.1 s the rocket is between 1 and 9 units ahead.
		Assert.Contains("log: sound launch from launcher", host.Run("key x"));
		Assert.Equal(0, launcher.rocketsCount);
		Assert.True(rocket.isLaunch);
		Assert.Same(Host.Lookup("bot1"), rocket.target);
		Assert.False(Play.Shown("buttonRocket"));
		host.Run("wait 0.1");
		Assert.InRange(rocket.transform.position.z, 1, 9);

		// The impact records two Exploder blasts, the second at the rocket's position with force
		// 20, and spawns an explosion that plays a sound.
		string screen = host.Run("enter player/launcher/rocket bot1");
		ExploderObject exploder = Play.Find<ExploderObject>("Exploder");
		Assert.Equal(2, exploder.explosions.Count);
		Assert.Contains("force 10 fragments 10 radius 1", exploder.explosions[0]);
		Assert.Contains("at " + rocket.transform.position + " force 20 fragments 10 radius 1", exploder.explosions[1]);
		Assert.Contains("log: sound explosion from explosion(Clone)", screen);
		// The explosion takes 200 from bot1 once and touches nothing 0.1 s later. After 3 s it is
		// gone and the rocket is back on the launcher, where key x no longer fires.
		host.Run("crash bot1 explosion 0 0");
		Assert.Equal(800f, Play.Find<CarControl>("bot1").hitPoints);
		host.Run("wait 0.1");
		Assert.Contains("no contact", host.Run("crash bot1 explosion 0 0"));
		Assert.Equal(800f, Play.Find<CarControl>("bot1").hitPoints);
		host.Run("wait 3");
		Assert.False(Host.Lookup("explosion"));
		Assert.False(rocket.isLaunch);
		Assert.Equal(launcher.transform.position, rocket.transform.position);
		Assert.DoesNotContain("launch", host.Run("key x"));
	}

	[Fact]
	public void RocketButtonFiresAndOnlyBotsFireByThemselves()
	{
		Host host = Race();
		// Each car is put in the other's radar. bot1 still holds its rocket at 6 s and has fired
		// at the player by 6.6 s, while the player's rocket stays until the touch on its button.
		host.Run("enter bot1 player/radar");
		host.Run("enter player bot1/radar");
		host.Run("wait 6");
		Assert.Equal(1, Launcher("bot1").rocketsCount);
		host.Run("wait 0.6");
		Assert.Equal(0, Launcher("bot1").rocketsCount);
		Assert.Same(Host.Lookup("player"), Launcher("bot1").rocket.GetComponent<rocketScript>().target);
		Assert.Equal(1, Launcher("player").rocketsCount);
		Assert.Contains("log: sound launch from launcher", host.Run("touch 550 550"));
		Assert.Equal(0, Launcher("player").rocketsCount);
		Assert.False(Play.Shown("buttonRocket"));
	}

	[Fact]
	public void GarageCarsHaveNoRocket()
	{
		Play.Start("garage");
		// Garage cars carry a launcher with no rocket set.
		Assert.Null(Host.Lookup("car1RccPrefab/launcher").GetComponent<launcherScript>().rocket);
	}

	[Fact]
	public void TrapsAndTriggersAnswerTheirTags()
	{
		Host host = Race();
		// A car in the push trap gets an upward force of 500, the arm's push animation and a
		// sound, while a pedestrian gets nothing. With animation and sound cleared, a bot still
		// gets the force alone.
		string screen = host.Run("enter player pushTrap");
		Assert.Contains("log: force (0, 500, 0) on car1RccPrefab(Clone)", screen);
		Assert.Contains("log: animation push on pushTrapArm", screen);
		Assert.Contains("log: sound push from pushTrap", screen);
		Assert.DoesNotContain("force", host.Run("enter pedestrian pushTrap"));
		GameObject.Find("pushTrap").GetComponent<gunScript>().animateObject = null;
		GameObject.Find("pushTrap").GetComponent<gunScript>().sound = null;
		screen = host.Run("enter bot1 pushTrap");
		Assert.Contains("log: force", screen);
		Assert.DoesNotContain("push", screen.Replace("pushTrap", ""));

		// Crash sounds play for the player but not for an object named waterTile, and a rocket
		// touching the landscape makes no explosion.
		Assert.Contains("log: sound crash", host.Run("enter player crashSounds"));
		GameObject.Find("zombie").name = "waterTile";
		Assert.DoesNotContain("sound", host.Run("enter waterTile crashSounds"));
		host.Run("enter landscape player/launcher/rocket");
		Assert.False(Host.Lookup("explosion"));

		// The lose and disable-controls triggers react to a pedestrian but not to the player car.
		host.Run("enter player looseTrigger");
		host.Run("enter player disableControlsTrigger");
		Assert.False(Host.Race().isGameOver || Host.Race().isDisableControlsTriggerTouch);
		host.Run("enter pedestrian disableControlsTrigger");
		Assert.True(Host.Race().isDisableControlsTriggerTouch);
		host.Run("enter pedestrian looseTrigger");
		Assert.True(Host.Race().isGameOver);
	}

	[Fact]
	public void KeyCStepsThroughTheCamerasAndTheFollowCameraStopsAtGameOver()
	{
		Host host = Race();
		string[] Enabled() { return GameObject.Find("cameraControl").GetComponent<cameraControl>().cameras.Where(c => c.GetComponent<Camera>().enabled).Select(c => c.name).ToArray(); }
		// Key c switches between camera2 and camera1, and uppercase C does too while logging the
		// follow camera behind the player.
		host.Run("key c");
		Assert.Equal(new[] { "camera2" }, Enabled());
		host.Run("key c");
		Assert.Equal(new[] { "camera1" }, Enabled());
		Assert.Contains("follow camera camera at (0, 3, -6) on player\n", host.Run("key C"));
		Assert.Equal(new[] { "camera2" }, Enabled());
		// After this click the follow camera is expected at height 6, up from 3. Once the lose
		// trigger ends the game, the camera stops following.
		host.Run("click 60 298");
		Assert.Contains("follow camera camera at (0, 6, -6) on player\n", host.Run("wait 0.1"));
		Assert.Contains("follow camera camera at (0, 6, -6) on player (stopped: game over)", host.Run("enter pedestrian looseTrigger"));
	}
}
