using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void PlaySavesSinglePlayerAndLoadsGarageAndRussianSwitchesTexts()
	{
		Host host = Play.Start("mainMenu");
		Assert.Contains("Play", Play.Texts());
		host.Run("click 90 570");
		Assert.Equal(1, PlayerPrefs.GetInt("language"));
		Assert.Contains("Играть", Play.Texts());
		Assert.Contains("Мультиплеер", Play.Texts());
		string screen = host.Run("click 700 360");
		Assert.Equal(0, PlayerPrefs.GetInt("isMultiplayer"));
		Assert.True(PlayerPrefs.HasKey("isMultiplayer"));
		Assert.Contains("log: LoadLevel garage", screen);
	}
}
