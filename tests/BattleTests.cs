/*
 * Drives the battle scene end to end: each test starts a fresh game with Game.Start or a saved one
 * with Game.Resume, whose callback writes PlayerPrefs and static fields that the resumed game then
 * reads (a stored ClearMissionID of 7 gives floor 8). Time advances with EngineHost.Run for
 * seconds or EngineHost.Frame for one frame, buttons are pressed by name with Game.Click, and
 * results are read from labels, PlayerPrefs and GlobalParam. Some tests set static game state
 * directly, such as the conquest cost, the gold or a skill's table entry, to reach a moment
 * without playing up to it.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class BattleTests {
	/// <summary>A resumed game past the attack tutorials, run until the battle is under way.</summary>
	static void Fighting(Action save = null) {
		// The flag is set before the callback runs, so a test's callback can still overwrite it or
		// anything else in the save.
		Game.Resume(() => { PlayerPrefs.SetInt("TrainingTyutorealFlg0", 2); save?.Invoke(); });
		EngineHost.Run(2f);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
	}

	/// <summary>Presses the tutorial window's page button until the window closes.</summary>
	static void ReadTyutoreal() {
		EngineHost.Run(1.1f);
		// Clicks at most ten pages, so a window that never closes fails the assert below instead
		// of looping forever.
		for (int i = 0; i < 10 && EngineHost.Find("TyutorealWindow") != null; i++) Game.Click("TyutorealButton");
		Assert.Null(EngineHost.Find("TyutorealWindow"));
	}

	static void RunUntil(Func<bool> done, float seconds) {
		// At 30 frames a second, seconds * 30 bounds the wait: 10 s allows at most 300 frames, and
		// done is checked before each one and once more at the end.
		for (int i = 0; i < seconds * 30 && !done(); i++) EngineHost.Frame();
		Assert.True(done());
	}

	[Fact]
	public void AFreshSaveStartsWithTheOpeningStory() {
		Game.Start();
		Assert.Equal("Event", Application.loadedLevelName);
		Assert.Equal(0, GlobalParam.storyMissonID);
		// first-run defaults: one enemy, no chest boost, one miner, the hero's first skill and starter equipment
		Assert.Equal(1, PlayerPrefs.GetInt("EnemyNum"));
		Assert.Equal(-1, PlayerPrefs.GetInt("MagicEffect"));
		Assert.Equal(1, PlayerPrefs.GetInt("MaxMainer"));
		Assert.Equal(UnitData.UnitDatas[0, 19], PlayerPrefs.GetInt("skill0_0"));
		Assert.Equal(266, PlayerPrefs.GetInt("UnitItem0_1"));
		// the opening skipped: Main at floor 1 with tutorial 0
		EngineHost.Run(1.5f);
		Game.Click("SkipButton");
		EngineHost.Run(1f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("1F", Game.Label("BattleFloorText").text);
		Assert.Equal("ようこそ進撃の勇者へ！", Game.Label("TyutorealTitle").text);
	}

	[Fact]
	public void AResumedGameStartsAfterTheLastClearedFloorWithItsSave() {
		Game.Resume(() => {
			PlayerPrefs.SetInt("ClearMissionID", 7);
			PlayerPrefs.SetString("HaveGold", "1234");
			PlayerPrefs.SetInt("HaveDaiya", 56);
			PlayerPrefs.SetInt("MainerGetGold", 2);
			PlayerPrefs.SetInt("MaxMainer", 3);
			PlayerPrefs.SetInt("lowEffectFlg", 1);
			PlayerPrefs.SetInt("TrainingTyutorealFlg0", 2);
		});
		// The current floor follows the last cleared one: 7 gives 8.
		Assert.Equal(8, GlobalParam.floorCount);
		Assert.False(GlobalParam.retrunFlg);
		Assert.Equal("1234G", Game.Label("GoldLabel").text);
		Assert.Equal("56", Game.Label("DaiyaLabel").text);
		// Row 2 of the miner gold table matches the saved MainerGetGold of 2.
		Assert.Equal(UnitData.MainerGetGold[2, 1], GlobalParam.getMainerGold);
		Assert.True(GlobalParam.lowEffectFlg);
		EngineHost.Frame();
		Assert.Equal("8F", Game.Label("BattleFloorText").text);
		Assert.Equal("7F", Game.Label("FloorLabel0").text);
		// three miners: floors 7, 6 and 5 dig, floor 4 does not
		Assert.NotNull(EngineHost.Find("Mainer2"));
		Assert.Null(EngineHost.Find("Mainer3"));
		Assert.Null(EngineHost.Find("TyutorealWindow"));
		Assert.Equal(GlobalParam.STEP.BATTLESTANDY, GlobalParam.nowStep);
	}

	[Fact]
	public void AConqueredFloorIsSavedAndTheNextFloorStartsWithItsMiner() {
		Fighting();
		// A full gauge conquers the floor without fighting; up to 10 s (300 frames) are allowed
		// for the count to reach 2.
		GlobalParam.cost = GlobalParam.maxCost;
		RunUntil(() => GlobalParam.floorCount == 2, 10f);
		Assert.Equal(1, PlayerPrefs.GetInt("ClearMissionID"));
		EngineHost.Run(0.2f);
		Assert.Equal("2F", Game.Label("BattleFloorText").text);
		Assert.Equal(GlobalParam.haveGold.ToString(), PlayerPrefs.GetString("HaveGold"));
		Assert.Equal("1F", Game.Label("FloorLabel0").text);
		Assert.Equal("採掘開始", Game.Label("MainerText0").text);
		EngineHost.Run(2f);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EveryFifthFloorIsABossFloor() {
		// Four cleared floors make this floor 5, the fifth one.
		Game.Resume(() => { PlayerPrefs.SetInt("ClearMissionID", 4); PlayerPrefs.SetInt("TrainingTyutorealFlg0", 2); });
		EngineHost.Run(0.5f);
		Assert.True(GlobalParam.bossFlg);
		Assert.Equal("BOSSバトル\n開始", Game.Label("GameText").text);
	}

	[Fact]
	public void AConqueredFloorPlayedAgainNeverEnds() {
		// Floor 3 is set inside the callback while floors up to 10 are cleared, so the floor being
		// played is one already conquered.
		Fighting(() => { PlayerPrefs.SetInt("ClearMissionID", 10); GlobalParam.floorCount = 3; });
		Assert.True(GlobalParam.retrunFlg);
		Assert.Equal("制圧済み", Game.Label("SubText").text);
		GlobalParam.cost = GlobalParam.maxCost;
		// Even with a full gauge, five seconds later the floor count and step are unchanged.
		EngineHost.Run(5f);
		Assert.Equal(3, GlobalParam.floorCount);
		Assert.Equal(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
	}

	[Fact]
	public void AnEnglishPhoneShowsTheEnglishTexts() {
		// Application.systemLanguage reads the UI culture, so en-US selects the English texts
		// instead of the Japanese 制圧済み.
		Fighting(() => { PlayerPrefs.SetInt("ClearMissionID", 10); GlobalParam.floorCount = 3; CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US"); });
		Assert.Equal("Conquered.", Game.Label("SubText").text);
	}

	[Fact]
	public void TheConquestGaugeShowsWholePercents() {
		Fighting();
		var seen = new System.Collections.Generic.List<string>();
		// Every frame's gauge text is recorded until the cost passes 3000, within 60 s (1800
		// frames); the checks then ask for one exact 7% and only whole numbers before the sign.
		RunUntil(() => { seen.Add(Game.Label("CostParLabel").text); return GlobalParam.cost > 3000; }, 60f);
		Assert.Contains("7%", seen);
		Assert.All(seen, t => Assert.Matches("^[0-9]+%$", t));
	}

	[Fact]
	public void TheAttackButtonMakesTheHeroAttackAndSpendsStamina() {
		Fighting();
		float stamina = GlobalParam.stamina;
		int enemyHP = GlobalParam.BattleData[5, 3];
		Game.Click("AttackButton");
		Assert.True(GlobalParam.stamina < stamina);
		EngineHost.Run(0.1f);
		Assert.True(GlobalParam.BattleData[5, 3] < enemyHP || GlobalParam.BattleData[5, 0] != 0 && EngineHost.Find("DamageText(Clone)") != null);
	}

	[Fact]
	public void EquippedSkillsFireInBattleWithTheirNameAndStateIcon() {
		// slot 0: 強打 (damage), slot 1: 攻撃力アップ (own ATK up)
		Fighting(() => PlayerPrefs.SetInt("skill0_1", 2));
		// Seeding UnityEngine.Random makes the skill rolls come out the same on every run.
		UnityEngine.Random.InitState(5);
		bool name = false, icon = false;
		RunUntil(() => {
			GameObject text = EngineHost.Find("SkillText(Clone)");
			// The name and the icon are latched with |= because they need not be on screen in the
			// same frame; the wait allows 300 s, 9000 frames.
			name |= text != null && text.GetComponent<UILabel>().text == SkillData.SkillNameJp[0];
			GameObject state = EngineHost.Find("Player0State0");
			icon |= state != null && state.GetComponent<UISprite>().spriteName == "skill_0" && GlobalParam.upState[0, 0] == 30;
			return name && icon;
		}, 300f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ASingleTargetSkillThatMissesShowsMissAndTheHeroFightsOn() {
		// The miss is shown on the chosen target instead of index -1.
		Fighting(() => PlayerPrefs.SetInt("skill0_0", 0));
		SkillData.SkillDatas[0, 8] = 0;   // 強打 never hits
		UnityEngine.Random.InitState(5);
		RunUntil(() => EngineHost.Show().Contains("\"MISS\""), 120f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheHPBarOptionShowsTheBarsWithoutARestart() {
		Fighting(() => PlayerPrefs.SetInt("TrainingTyutorealFlg3", 1));
		Game.Click("OpenMenu");
		Game.Click("OpenOptionWindow");
		Game.Click("AutoFloorButton");
		Game.Click("CloseOptionWindow");
		// The HP bar must appear within 60 s in the same game, with no second Resume after the
		// option changes.
		RunUntil(() => EngineHost.Find("Enemy0HP") != null, 60f);
	}

	[Fact]
	public void TutorialsZeroToFourShowAtTheirMoments() {
		// No callback: no tutorial flag is saved, so tutorial 0 opens at once.
		Game.Resume();
		Assert.Equal("ようこそ進撃の勇者へ！", Game.Label("TyutorealTitle").text);
		EngineHost.Run(2f);
		Assert.NotEqual(GlobalParam.STEP.BATTLE, GlobalParam.nowStep);
		ReadTyutoreal();
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg0"));
		EngineHost.Run(2f);

		// 1: on the tap after five taps that found a target
		for (int i = 0; i < 20 && EngineHost.Find("TyutorealWindow") == null; i++) {
			Game.Click("AttackButton");
			EngineHost.Run(0.2f);
		}
		Assert.Equal("フロアを制圧してみよう", Game.Label("TyutorealTitle").text);
		ReadTyutoreal();
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg1"));

		// 2: on the floor just conquered
		GlobalParam.cost = GlobalParam.maxCost;
		RunUntil(() => EngineHost.Find("TyutorealWindow") != null, 15f);
		Assert.Equal("採掘してみよう", Game.Label("TyutorealTitle").text);
		Assert.NotNull(EngineHost.Find("MainerHand0"));
		ReadTyutoreal();

		// 3: after ten taps on that floor
		for (int i = 0; i < 11; i++) {
			Game.Click("MainerClick0");
			EngineHost.Run(0.1f);
		}
		Assert.Equal("採掘してみよう2", Game.Label("TyutorealTitle").text);
		ReadTyutoreal();
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg2"));

		// 4: once the gold reaches 340; it stores the flag the menu waits for
		GlobalParam.haveGold = 340;
		EngineHost.Frame();
		Assert.Equal("レベルアップしてみよう", Game.Label("TyutorealTitle").text);
		Assert.Equal(1, PlayerPrefs.GetInt("TrainingTyutorealFlg3"));
		Assert.NotNull(EngineHost.Find("MenuHand"));
		Assert.Empty(EngineHost.Errors);
	}
}
