/*
 * Runs the garage scene to check car choice, buying and the handoff to the race, reading the shown
 * car from changeCarScript and prices and prompts from the GUI texts. Money and unlocks live in
 * PlayerPrefs, so a new Host on the same settings sees a bought car as owned.
 */
using UnityEngine;
using Xunit;

public class GarageTests
{
	static string Car() { return GameObject.Find("garage").GetComponent<changeCarScript>().currentVhicle.name; }

	[Fact]
	public void BuyingACarTakesItsPriceAndKeepsItUnlocked()
	{
		Host host = Play.Start("garage", ("playerMoney", 400));
		// With 400 money, the next car shows as Locked at 300 with no Race button. Cancelling the
		// buy prompt keeps the 400, and confirming leaves 100.
		host.Run("click 880 220");
		Assert.Equal("car2RccPrefab(Clone)", Car());
		Assert.Contains("Locked", Play.Texts());
		Assert.Contains("300$", Play.Texts());
		Assert.DoesNotContain("Race", Play.Texts());
		host.Run("click 450 570");
		host.Run("click 540 400");
		Assert.Contains("Buy", Play.Texts());
		Assert.Equal(400, PlayerPrefs.GetInt("playerMoney"));
		host.Run("click 450 570");
		host.Run("click 300 400");
		Assert.Contains("100$", Play.Texts());
		Assert.Equal(100, PlayerPrefs.GetInt("playerMoney"));

		// The new Host keeps the saved settings, so the bought car offers Race. Racing saves
		// carIndex 1 and spawns that prefab.
		host = new Host("garage");
		host.Run("click 880 220");
		Assert.Contains("Race", Play.Texts());
		host.Run("click 900 570");
		Assert.Equal(1, PlayerPrefs.GetInt("carIndex"));
		Assert.Equal("race", Application.loadedLevelName);
		Assert.Equal("car2RccPrefab(Clone)", Host.Race().currentVhicle.name);
	}

	[Fact]
	public void NotEnoughMoneyShowsTheMessageUntilOk()
	{
		Host host = Play.Start("garage", ("playerMoney", 100));
		host.Run("click 880 220");
		host.Run("click 450 570");
		Assert.Contains("Not enough money", Play.Texts());
		Assert.DoesNotContain("Buy this car?", Play.Texts());
		host.Run("click 490 400");
		Assert.DoesNotContain("Not enough money", Play.Texts());
		Assert.Equal(100, PlayerPrefs.GetInt("playerMoney"));
		// Nothing is paid, and no key named 1 is written.
		Assert.False(PlayerPrefs.HasKey("1"));
	}

	[Fact]
	public void ArrowsWrapAndReplaceTheCar()
	{
		Host host = Play.Start("garage");
		// The left arrow on the first car wraps to car4, and the right arrow on car4 wraps back to
		// car1. Only one car object exists after each change.
		host.Run("click 50 220");
		Assert.Equal("car4RccPrefab(Clone)", Car());
		Assert.Equal(1, Play.Cars());
		host.Run("click 880 220");
		Assert.Equal("car1RccPrefab(Clone)", Car());
		Assert.Equal(1, Play.Cars());
		host.Run("click 50 570");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RotateCarTurnsTurntableAndCarByOneDegree()
	{
		Play.Start("garage");
		GameObject garage = GameObject.Find("garage");
		garage.SendMessage("RotateCar");
		Assert.Equal(1f, GameObject.Find("circle").transform.eulerAngles.y, 3);
		Assert.Equal(1f, garage.GetComponent<changeCarScript>().currentVhicle.transform.eulerAngles.y, 3);
	}
}
