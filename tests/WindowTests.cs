/*
 * Tests that drive the Main scene's windows by clicking buttons by name through Game.Click, then
 * check label text, GlobalParam statics, saved PlayerPrefs keys and whether objects can be found.
 * Each test starts from Play, which resumes a saved game with the tutorial flags the menu needs
 * plus the test's own keys. EngineHost.Run and EngineHost.Frame advance time, so delayed effects
 * land before the asserts. GlobalParam.WindowOpenCount and BattleViewNotActveFlg are shared window
 * bookkeeping, and tests check that they return to 0 and false after each window closes.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The Main scene's menu and windows, each job from its button: mining guild, menu, options, help, floor jump,
/// dungeon switch, ranking, ads (jobs 7, 8, 14, 16-20).</summary>
public class WindowTests {
	/// <summary>A saved game past the first tutorials, so the menu opens; then the test's own keys.</summary>
	internal static void Play(Action save = null) {
		// The test's keys are written after the two tutorial flags in the same callback, so a test
		// can also override those flags.
		Game.Resume(() => {
			PlayerPrefs.SetInt("TrainingTyutorealFlg0", 1);
			PlayerPrefs.SetInt("TrainingTyutorealFlg3", 1);
			save?.Invoke();
		});
	}

	/// <summary>
	/// Counts an object as shown whenever EngineHost.Find returns it for the name, so a closed
	/// window must stop being findable.
	/// </summary>
	internal static bool Active(string name) { return EngineHost.Find(name) != null; }

	[Fact]
	public void MiningGuildUpgradeSpendsDiamondsOnYesAndNothingOnNo() {
		Play(() => PlayerPrefs.SetInt("HaveDaiya", 100));
		Game.Click("OpenMainerWindow");
		Assert.Contains("1人", Game.Label("MainerWindowText1").text);

		Game.Click("UpMainerGetGold");
		// The upgrade button hides the guild window while the yes/no prompt asks. No brings the
		// window back and spends nothing.
		Assert.False(Active("MainerWindow"));
		Game.Click("NoButton");
		Assert.True(Active("MainerWindow"));
		Assert.Equal(100, GlobalParam.haveDaiya);

		Game.Click("UpMainerNum");
		Assert.Equal("採掘師を増やしますか？", Game.Label("YesNoText").text);
		Game.Click("YesButton");
		Assert.Equal(2, PlayerPrefs.GetInt("MaxMainer"));
		// With 100 diamonds and one miner, the price is read from index 1 of
		// UnitData.MainerMAxNumData, the step that raises MaxMainer to 2.
		Assert.Equal(100 - UnitData.MainerMAxNumData[1], GlobalParam.haveDaiya);
		Assert.Contains("2人", Game.Label("MainerWindowText1").text);
		Assert.True(Active("MainerWindow"));
	}

	[Fact]
	public void MiningGuildShowsThePendingDiamondRewardFirst() {
		// The pending 3 diamonds are paid as soon as the guild opens, before the alert is closed:
		// 10 becomes 13 held and 20 becomes 23 total.
		Play(() => { PlayerPrefs.SetInt("StanbyGetDaiyaPoint", 3); PlayerPrefs.SetInt("HaveDaiya", 10); PlayerPrefs.SetInt("TotalDaiya", 20); });
		Game.Click("OpenMainerWindow");
		Assert.Contains("ダイヤを[ffcc00]3個[-]獲得", Game.Label("ArratText").text);
		// The diamonds the alert promises are added, not a fixed amount set.
		Assert.Equal(13, GlobalParam.haveDaiya);
		Assert.Equal(13, PlayerPrefs.GetInt("HaveDaiya"));
		Assert.Equal(23, PlayerPrefs.GetInt("TotalDaiya"));
		Assert.False(Active("MainerWindow"));
		Game.Click("CloseArratWindow");
		// The pending count is cleared only when the alert closes, and the guild window appears
		// only then.
		Assert.Equal(0, PlayerPrefs.GetInt("StanbyGetDaiyaPoint"));
		Assert.True(Active("MainerWindow"));
	}

	[Fact]
	public void MiningGuildShowsTheSpeedInTenthsOfASecond() {
		// A stored speed of 9 is expected to read as 1.1 seconds, and the label also says this
		// speed is the maximum.
		Play(() => PlayerPrefs.SetInt("MainerSpeed", 9));
		Game.Click("OpenMainerWindow");
		Assert.Equal("採掘師の採掘速度は[ffcc00]1.1秒[-]で最大です", Game.Label("MainerWindowText3").text);
	}

	[Fact]
	public void ChestBoostCostsGoldAndRunsOnceConfirmed() {
		Play(() => PlayerPrefs.SetString("HaveGold", "5000"));
		Game.Click("OpenMainerWindow");
		Game.Click("TorejyarAppearUpButton");
		Game.Click("YesButton");
		// The boost costs 100 gold per current floor, and it is paid when Yes is clicked.
		Assert.Equal(5000 - 100 * GlobalParam.floorCount, GlobalParam.haveGold);
		// The 60-second alert appears only after two simulated seconds, so it is read after
		// running that time.
		EngineHost.Run(2f);
		Assert.Contains("60秒間", Game.Label("ArratText").text);
		Game.Click("CloseArratWindow");
		Assert.Equal(1, PlayerPrefs.GetInt("MagicEffect"));
		Assert.Equal(1, GlobalParam.magicEffect);
		Assert.True(Active("MagicEffect"));
		Assert.False(GlobalParam.BattleViewNotActveFlg);
		Assert.Equal(0, GlobalParam.WindowOpenCount);
	}

	[Fact]
	public void ChestBoostRefusedGivesTheCountBack() {
		Play(() => PlayerPrefs.SetString("HaveGold", "5000"));
		Game.Click("OpenMainerWindow");
		Game.Click("TorejyarAppearUpButton");
		Game.Click("NoButton");
		// Refusing undoes the count the prompt added, reopens the guild and leaves all 5000 gold.
		Assert.Equal(0, GlobalParam.WindowOpenCount);
		Assert.True(Active("MainerWindow"));
		Assert.Equal(5000, GlobalParam.haveGold);
	}

	[Fact]
	public void MenuOpensWithAdviceAndCloses() {
		Play();
		Game.Click("OpenMenu");
		Assert.True(Active("SubMenu"));
		Assert.NotEqual("", Game.Label("AdvaiceLabel").text);
		Assert.False(Active("OpenMenu"));
		Game.Click("CloseMenu");
		// Closing the menu takes simulated time; SubMenu is checked only after half a second.
		EngineHost.Run(0.5f);
		Assert.False(Active("SubMenu"));
		Assert.True(Active("OpenMenu"));
	}

	[Fact]
	public void OptionsOpenFromTheMenuAndClose() {
		Play();
		Game.Click("OpenMenu");
		Game.Click("OpenOptionWindow");
		Assert.Equal("OFF", Game.Label("LightEffButtonLabel").text);
		Game.Click("CloseOptionWindow");
		Assert.False(Active("OptionWindow"));
		Assert.False(GlobalParam.BattleViewNotActveFlg);
	}

	[Fact]
	public void HelpPagesThroughATopic() {
		Play();
		Game.Click("OpenMenu");
		Game.Click("OpenHelpWindow");
		Game.Click("Help0Button");
		Assert.Equal("フロアの制圧について", Game.Label("HelpTitle").text);
		// Help0Button opens the first page of its topic. A close click while a topic is open
		// leaves the help window up.
		Assert.StartsWith("各フロアを制圧するには", Game.Label("HelpText").text);
		Game.Click("CloseHelpWindow");
		Assert.True(Active("HelpWindow"));
		Game.Click("HelpPageButton");
		Game.Click("HelpPageButton");
		// Two page clicks reach this topic's third page; one more click moves past the last page
		// and closes the detail window.
		Assert.StartsWith("逆に味方が倒されたり", Game.Label("HelpText").text);
		Game.Click("HelpPageButton");
		Assert.False(Active("HelpDetealWindow"));
		Game.Click("CloseHelpWindow");
		Assert.False(Active("HelpWindow"));
		Assert.False(GlobalParam.BattleViewNotActveFlg);
	}

	[Fact]
	public void FloorJumpToAConqueredFloorAndToTheNext() {
		Play(() => PlayerPrefs.SetInt("ClearMissionID", 10));
		Game.Click("OpenInputFloorWindow");
		// With ClearMissionID 10, floor 5 counts as conquered. Frame lets the move apply, and
		// retrunFlg marks play on an earlier floor.
		EngineHost.Type("FloorInput", "5");
		Game.Click("ChangeFloor");
		Assert.Equal("5Fへ移動しますか？", Game.Label("YesNoText").text);
		Game.Click("YesButton");
		EngineHost.Frame();
		Assert.Equal(5, GlobalParam.floorCount);
		Assert.True(GlobalParam.retrunFlg);
		Assert.Equal("5F", Game.Label("BattleFloorText").text);

		Game.Click("OpenInputFloorWindow");
		Game.Click("RetrunFloor");
		Game.Click("YesButton");
		EngineHost.Frame();
		// RetrunFloor goes back to floor 11, the first floor not yet conquered, and clears
		// retrunFlg.
		Assert.Equal(11, GlobalParam.floorCount);
		Assert.False(GlobalParam.retrunFlg);
	}

	[Fact]
	public void FloorJumpRefusesAFloorNotConqueredAndIgnoresEmptyInput() {
		Play(() => { PlayerPrefs.SetInt("ClearMissionID", 10); PlayerPrefs.SetInt("TrainingTyutorealFlg6", 1); });
		Game.Click("OpenInputFloorWindow");
		// With no text typed, ChangeFloor does nothing: the input window stays open and no prompt
		// opens.
		Game.Click("ChangeFloor");
		Assert.True(Active("FloorInputWindow"));
		Assert.False(Active("YesNoWindow"));

		EngineHost.Type("FloorInput", "12");
		Game.Click("ChangeFloor");
		Assert.Equal("そのフロアは\nまだ制圧してません", Game.Label("ArratText").text);
		Game.Click("CloseArratWindow");
		Assert.Equal(11, GlobalParam.floorCount);
		Assert.False(GlobalParam.BattleViewNotActveFlg);
		// The alert counted itself in, so the sell window still opens and closes after it.
		Assert.Equal(0, GlobalParam.WindowOpenCount);
		Game.Click("OpenMenu");
		Game.Click("OpenSellItemWindow");
		Game.Click("CloseItemWindow");
		Assert.False(Active("ItemWindow"));
	}

	[Fact]
	public void FloorJumpDeclinedKeepsTheFloorAndUnlocks() {
		Play(() => PlayerPrefs.SetInt("ClearMissionID", 10));
		Game.Click("OpenInputFloorWindow");
		Game.Click("RetrunFloor");
		Game.Click("NoButton");
		Assert.False(GlobalParam.BattleViewNotActveFlg);
		// Declining also re-enables scrolling on the battle view.
		Assert.True(MainScene.battleVeiwScrool.GetComponent<UIScrollView>().enabled);
		Assert.Equal(11, GlobalParam.floorCount);
	}

	[Fact]
	public void DungeonSwitchGoesToTheTowerAndBack() {
		Play(() => PlayerPrefs.SetInt("ClearMissionID", 150));
		Game.Click("OpenMenu");
		Game.Click("OpenDansionChangeWindow");
		Assert.Equal("神の塔へ\n移動しますか？", Game.Label("YesNoText").text);
		Game.Click("YesButton");
		EngineHost.Frame();
		Assert.True(GlobalParam.SPDansionFlg);
		Assert.Equal(1, PlayerPrefs.GetInt("PraimalyDungeon"));
		// The tower starts at floor 1 and is saved as PraimalyDungeon 1.
		Assert.Equal(1, GlobalParam.floorCount);

		Game.Click("OpenMenu");
		Game.Click("OpenDansionChangeWindow");
		Game.Click("YesButton");
		EngineHost.Frame();
		Assert.False(GlobalParam.SPDansionFlg);
		// Switching back to the main dungeon expects floor 150 for this save.
		Assert.Equal(150, GlobalParam.floorCount);
	}

	[Fact]
	public void RankingOpensFromTheMenuAndCloses() {
		Play();
		Game.Click("OpenMenu");
		Game.Click("OpenRankingWindow");
		Assert.True(Active("RankingWindow"));
		Game.Click("ShowRanking");
		// ShowRanking is expected to leave singInFlg set.
		Assert.True(GlobalParam.singInFlg);
		Game.Click("CloseRankingWindow");
		Assert.False(Active("RankingWindow"));
		Assert.False(GlobalParam.BattleViewNotActveFlg);
	}

	[Fact]
	public void ClosingTheTeamGuildRankingCollectionAndSellWindowsAsksForAnAd() {
		Play(() => PlayerPrefs.SetInt("TrainingTyutorealFlg6", 1));
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// Console output is captured to count ad messages. The finally block puts the original
		// writer back even when a click throws.
		try {
			Game.Click("OpenMenu");
			foreach (string window in new[] { "TeamWindow", "RankingWindow", "ColectionWindow", "SellItemWindow" }) {
				Game.Click("Open" + window);
				// The sell window closes through CloseItemWindow, not a button named after the
				// window.
				Game.Click(window == "SellItemWindow" ? "CloseItemWindow" : "Close" + window);
			}
			Game.Click("OpenMainerWindow");
			Game.Click("CloseMainerWindow");
		} finally {
			Console.SetOut(console);
		}
		// Splitting on the message gives one more piece than there are matches. Four windows plus
		// the mining guild make five.
		Assert.Equal(5, output.ToString().Split("Interstitial ad 1 would show").Length - 1);
	}
}
