/*
 * Plays whole rounds to check how a race ends and what it saves: the place as bots die, the game
 * over screen, and the money, score and career progress each mode saves.
 */
using UnityEngine;
using Xunit;

public class ModeTests
{
	[Fact]
	public void DeadBotsLowerThePlaceAndThePlayersDeathEndsTheRound()
	{
		Host host = Play.Race(("botsCount", 3));
		// Two of three bots die, so the place drops from 4 to 2. After the player's death, Restart
		// adds the stunt score 7 to the money, shows one ad and puts the place back at 4.
		host.Run("enter bot1 failCollider");
		host.Run("enter bot3 failCollider");
		host.Run("wait 0.1");
		Assert.Equal(2, Host.Race().place);
		Assert.False(Host.Race().isGameOver);
		host.Run("enter player failCollider");
		host.Run("wait 0.1");
		Assert.True(Host.Race().isGameOver);
		Assert.Contains("Game over", Play.Texts());
		Assert.Equal(0, PlayerPrefs.GetInt("playerMoney"));
		Play.Find<StuntDetect>("player").score = 7;
		int shows = AdmobAd.Instance().shows;
		host.Run("click 340 420");
		Assert.Equal(7, PlayerPrefs.GetInt("playerMoney"));
		Assert.Equal(shows + 1, AdmobAd.Instance().shows);
		Assert.Equal(4, Host.Race().place);
	}

	/// <summary>
	/// The columns are mode, career flag, win, saved money, saved score and career progress. Career
	/// wins save 180 and a progress of 1, and modes 2 to 4 also save a score of 5. Losses save 30,
	/// and mode 4 outside career saves nothing.
	/// </summary>
	[Theory]
	[InlineData(1, 1, true, 180, 0, 1)]
	[InlineData(1, 1, false, 30, 0, 0)]
	[InlineData(2, 1, true, 180, 5, 1)]
	[InlineData(2, 1, false, 30, 0, 0)]
	[InlineData(3, 1, true, 180, 5, 1)]
	[InlineData(3, 1, false, 30, 0, 0)]
	[InlineData(4, 1, true, 180, 5, 1)]
	[InlineData(4, 1, false, 30, 0, 0)]
	[InlineData(4, 0, true, 0, 0, 0)]
	public void EachModeJudgesAndPaysItsBranch(int mode, int career, bool win, int money, int score, int progress)
	{
		Host host = Play.Race(("gameMode", mode), ("careerMode", career), ("botsCount", 1));
		CarControl player = Play.Find<CarControl>("player");
		player.roundMoney = 30;
		// The win rows use 2001 applied damage and 2 kills, just past the 2000 and 1 of the losing
		// rows.
		player.totalAppliedDamage = win ? 2001 : 2000;
		player.killedEnemies = win ? 2 : 1;
		if (mode == 1 && win)
		{
			// Survival is won on time: the game is not over at 99 s but is over by 101 s.
			host.Run("wait 99");
			Assert.False(Host.Race().isGameOver);
			host.Run("wait 2");
		}
		else
			host.Run(win ? "enter bot1 failCollider" : "enter player failCollider");
		host.Run("wait 0.6");
		Assert.True(Host.Race().isGameOver);
		Assert.True(Play.Shown(win ? "playerWinEng" : "playerLooseEng"));
		Assert.False(Play.Shown(win ? "playerLooseEng" : "playerWinEng"));
		Assert.Equal(money, PlayerPrefs.GetInt("playerMoney"));
		Assert.Equal(score, PlayerPrefs.GetInt("playerScore"));
		Assert.Equal(progress, PlayerPrefs.GetInt("careerProgress"));
		Assert.Equal(money > 0 ? "Bonus: +30$" : "", Play.Shown("roundMoneyText") ? Play.Find<GUIText>("roundMoneyText").text : "");
		host.Run("click 580 420");
		Assert.Equal("garage", Application.loadedLevelName);
	}
}
