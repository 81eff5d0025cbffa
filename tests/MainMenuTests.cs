/*
 * Checks the main menu buttons against PlayerPrefs and the loaded level: language, single and
 * multiplayer play, options, exit and the bonus button. Play.Start clears the settings first, so
 * the defaults test sees exactly what the menu writes into an empty store.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void PlaySavesSinglePlayerAndLoadsGarageAndRussianSwitchesTexts()
	{
		Host host = Play.Start("mainMenu");
		Assert.Contains("Play", Play.Texts());
		// The language button saves 1 and turns the labels Russian. Play then writes isMultiplayer
		// 0 explicitly, which HasKey tells apart from an absent key.
		host.Run("click 90 570");
		Assert.Equal(1, PlayerPrefs.GetInt("language"));
		Assert.Contains("Играть", Play.Texts());
		Assert.Contains("Мультиплеер", Play.Texts());
		string screen = host.Run("click 700 360");
		Assert.Equal(0, PlayerPrefs.GetInt("isMultiplayer"));
		Assert.True(PlayerPrefs.HasKey("isMultiplayer"));
		Assert.Contains("log: LoadLevel garage", screen);
		Assert.Equal("garage", Application.loadedLevelName);
	}

	[Fact]
	public void FirstStartSavesOnlyMissingDefaults()
	{
		Play.Start("mainMenu");
		Assert.Equal(1, PlayerPrefs.GetInt("botsCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("language"));
		// Saved values survive a restart: botsCount 3 is kept instead of the default 1, and
		// language 1 shows Russian at once.
		Play.Start("mainMenu", ("botsCount", 3), ("language", 1));
		Assert.Equal(3, PlayerPrefs.GetInt("botsCount"));
		Assert.Contains("Играть", Play.Texts());
	}

	[Fact]
	public void MultiplayerOptionsAndExit()
	{
		Host host = Play.Start("mainMenu", ("isMultiplayer", 0));
		host.Run("click 700 460");
		Assert.Equal(1, PlayerPrefs.GetInt("isMultiplayer"));
		Assert.Equal("garage", Application.loadedLevelName);
		host = Play.Start("mainMenu");
		// Options is expected to log a message and stay on the menu. Engine.quit turns true only
		// after Exit is clicked.
		Assert.Contains("level options is not in the sources", host.Run("click 700 560"));
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.False(Engine.quit);
		Assert.Contains("log: Application.Quit", host.Run("click 900 50"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void BonusButtonOpensItsLinkAndUnlocksTheNextTwoTracksOnce()
	{
		Host host = Play.Start("mainMenu");
		// The first click saves bonusGame 1 and unlocks track1 and track2, and a second click does
		// nothing. A start that already has track1 unlocks track2 and track3 instead.
		Assert.Contains("log: OpenURL https://example.org/bonus-game", host.Run("click 50 50"));
		Assert.Equal(1, PlayerPrefs.GetInt("bonusGame"));
		Assert.True(PlayerPrefs.HasKey("track1") && PlayerPrefs.HasKey("track2") && !PlayerPrefs.HasKey("track3"));
		Assert.DoesNotContain("[gameButton]", host.Run("click 50 50"));
		Assert.False(PlayerPrefs.HasKey("track3"));

		host = Play.Start("mainMenu", ("track1", 1));
		host.Run("click 50 50");
		Assert.True(PlayerPrefs.HasKey("track2") && PlayerPrefs.HasKey("track3") && !PlayerPrefs.HasKey("track4"));
	}
}
