/*
 * Drives the game through a test host as a player would: each test seeds stored preferences with
 * Start, moves to a screen, issues named commands through Run (a "wait" command advances time),
 * then checks preferences, active objects, text and printed log lines. Each test calls Start
 * before any Find, Run or Pref call. The cases cover level clears and rewards, timer text, the
 * rate prompt, robot selection and buying, level unlocking, failing without a rewarded video, and
 * paid purchases.
 */
using System.Linq;
using SWS;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on, through the host as a player would reach them.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Each row gives the level index, the stored unlock count before it, the count expected after
	/// clearing it, and which robot preference the clear sets, if any; row (1, 3, 3) leaves the
	/// count at 3 and sets Robot2Buy.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 1, null)]
	[InlineData(1, 3, 3, "Robot2Buy")]
	[InlineData(2, 2, 3, "Robot3Buy")]
	[InlineData(3, 3, 4, "Robot4Buy")]
	[InlineData(4, 4, 4, "Robot5Buy")]
	public void EachKillCountsAndEveryPathOfTheLevelIsFlownOnce(int level, int unlocked, int unlockedAfter, string robotGranted)
	{
		Start(("unlocklevel", unlocked));
		ToGameplay(level);
		var manager = Find<LevelManager>();
		// The loop runs totalCount + 1 times, so the single LevelComplete check below also covers
		// one call past the count.
		for (int kill = 0; kill <= manager.totalCount; kill++)
			Run("LevelManager.EnemyCheckAndBalance");
		// Gathers the path name of each spawned enemy's spline mover, dropping enemies with no
		// path, sorted for comparison as a sequence.
		var flown = manager.helicopters.Concat(manager.tanks).Concat(manager.paratropers)
			.Select(enemy => enemy.GetComponent<splineMove>().pathContainer).Where(path => path != null).Select(path => path.name).OrderBy(name => name);
		// Expected paths are the PathManager fields of LevelManager: for level 0 those not
		// starting with "level", otherwise those starting with "level" plus level + 1, so "level3"
		// for level 2.
		var levelPaths = typeof(LevelManager).GetFields().Where(f => f.FieldType == typeof(PathManager)).Select(f => f.Name)
			.Where(name => level == 0 ? !name.StartsWith("level") : name.StartsWith("level" + (level + 1))).OrderBy(name => name);
		// Sorted lists match only if each expected path is used once and no other path appears.
		Assert.Equal(levelPaths, flown);
		Assert.Single(Printed.Split('\n'), line => line.EndsWith(":LevelComplete"));
		Assert.Equal(unlockedAfter, Pref("unlocklevel"));
		// Only the granted robot reads 1; the other robots from 2 to 5 stay 0.
		for (int n = 2; n <= 5; n++)
			Assert.Equal("Robot" + n + "Buy" == robotGranted ? 1 : 0, Pref("Robot" + n + "Buy"));
	}

	/// <summary>
	/// The text has a leading space and pads minutes and seconds to two digits: 125 seconds is 2
	/// minutes 5 seconds, " 02:05".
	/// </summary>
	[Theory]
	[InlineData(125, " 02:05")]
	[InlineData(9, " 00:09")]
	[InlineData(605, " 10:05")]
	[InlineData(615, " 10:15")]
	public void TheTimerPadsWhatIsBelowTen(int seconds, string shown)
	{
		Start();
		ToGameplay();
		Find<LevelManager>().timeAmount = seconds;
		Run("LevelManager.StartTestTime");
		Assert.Equal(shown, Text("TimeText"));
	}

	[Theory]
	[InlineData(1, 0, "LevelManager.OnRateUs")]
	[InlineData(3, 0, "LevelManager.OnRateUsNoThanks")]
	[InlineData(3, 1, null)]
	public void TheRatePanelComesOnEverySecondClearUntilRated(int clears, int rated, string answer)
	{
		Start(("RateUS", clears), ("Rated", rated));
		ToGameplay();
		// The 2.1 second wait lets the delayed end-of-level panel appear.
		for (int kill = 0; kill < 8; kill++)
			Run("LevelManager.EnemyCheckAndBalance");
		Run("wait 2.1");
		Assert.Equal(answer != null, Active("RateUsPanel"));
		Assert.Equal(answer == null, Active("LevelCompletePanel"));
		if (answer == null)
			return;
		Run(answer);
		Assert.True(Active("LevelCompletePanel") && !Active("RateUsPanel"));
		// Only the accepting answer stores Rated as 1 and prints the store page address.
		Assert.Equal(answer.EndsWith("OnRateUs") ? 1 : 0, Pref("Rated"));
		Assert.Equal(answer.EndsWith("OnRateUs"), Printed.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.traingame"));
	}

	[Fact]
	public void ARobotDearerThanTheCashIsNotBought()
	{
		// With 999 coins, Buy on the second robot opens the panel and leaves both cash and
		// ownership unchanged.
		Start(("totalCash", 999));
		ToCharacterSelection();
		Run("UI.SelectionButton right", "UI.Buy");
		Assert.True(Active("NotEnoughCoinsPanel"));
		Assert.Equal(0, Pref("Robot2Buy"));
		Assert.Equal(999, Pref("totalCash"));
	}

	[Fact]
	public void TheRobotArrowsStopAtBothEnds()
	{
		Start();
		ToCharacterSelection();
		Run("UI.SelectionButton left");
		// The index is clamped: left at 0 stays 0, and five steps right stop at 4.
		Assert.Equal(0, RobotSelection.SelectionIndex);
		for (int i = 0; i < 5; i++)
			Run("UI.SelectionButton right");
		Assert.Equal(4, RobotSelection.SelectionIndex);
		Assert.True(Active("Robot5") && Active("Robot5Specs"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(4)]
	public void LevelsUpToTheUnlockedOneAreOpen(int unlocked)
	{
		Start(("unlocklevel", unlocked));
		Run("MyMainMenu.OnPlay");
		// Button n is open when n <= unlocked + 1; at 4 all five are open and the unlock button is
		// hidden.
		for (int n = 1; n <= 5; n++)
			Assert.Equal(n <= unlocked + 1, Obj("Level" + n + "Button").GetComponent<Button>().interactable);
		Assert.Equal(unlocked != 4, Active("UnlockLevelsButton"));
	}

	[Fact]
	public void WithoutALoadedVideoTheLevelFailsAtOnce()
	{
		Start();
		ToCharacterSelection();
		// With no video loaded no reward panel shows, so the check logs LevelFailed at once and
		// the fail panel follows the wait.
		Run("UI.ShowRewarded", "UI.Select", "wait 0.1", "LevelManager.checkforFailOrReward");
		Assert.False(Active("RewardPanel"));
		Assert.Contains("Design event: LevelProgression:Gameplay 1:LevelFailed", Printed);
		Run("wait 2.1");
		Assert.True(Active("LevelFailPanel"));
	}

	[Fact]
	public void PaidPurchasesUnlockWhatTheyName()
	{
		// Set before Start so each purchase below succeeds.
		Store.pays = true;
		Start();
		Run("IAPPlugin.BuyProductID com.atdrtg.removeads");
		Assert.Equal(1, Pref("removeAds"));
		Assert.False(Active("RemoveAdsButton"));
		Run("MyMainMenu.OnPlay", "LevelSelectionManager.UnlockLevels com.atdrtg.unlocklevels");
		Assert.Equal(4, Pref("unlocklevel"));
		Assert.All(Enumerable.Range(1, 5), n => Assert.True(Obj("Level" + n + "Button").GetComponent<Button>().interactable && !Obj("Level" + n + "Lock").GetComponent<Image>().enabled));
		Assert.False(Active("UnlockLevelsButton"));
		Run("LevelSelectionManager.Next", "wait 0.1");
		Assert.True(Active("UnlockAllRobotsPanel"));
		Run("UI.UnlockRobots com.atdrtg.unlockrobots");
		Assert.All(Enumerable.Range(1, 5), n => Assert.Equal(1, Pref("Robot" + n + "Buy")));
		Assert.False(Active("UnlockAllRobotsPanel") || Active("UnlockAllRobotsButton"));
		Run("UI.Select", "wait 0.1");
		Assert.True(Active("UnlockAllGameButton"));
		Run("LevelManager.UnlockAllGame com.atdrtg.unlockallgame");
		Assert.Equal(1, Pref("unlockallgame"));
		Assert.False(Active("UnlockAllGameButton") || Active("UnlockOffersPanel"));
		// The next start reads "removeAds": no banner, and no remove-ads button.
		ClearPrinted();
		Host.Start();
		Assert.DoesNotContain("banner", Printed);
		Assert.False(Active("RemoveAdsButton"));
	}
}
