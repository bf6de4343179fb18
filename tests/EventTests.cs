/*
 * Drives the Event scene through EngineHost's simulated frames, taps and clicks, and checks the
 * story label against rows of EventData.eventTextJp. Each test starts a fresh game with Game.Start
 * or Game.Resume, sometimes choosing the story through GlobalParam.storyMissonID, then moves time
 * on with EngineHost.Run. It asserts on the typed text, the Pointer marker, portraits and effects.
 * TapUntil reaches a given row without counting the taps in between. The later tests follow a
 * cleared floor into its story and back to Main, and check what the skip button and the share
 * window save.
 */
using System;
using UnityEngine;
using Xunit;

public class EventTests {
	/// <summary>
	/// Assert.StartsWith(Text(), Row(n)) passes when the shown text is a prefix of row n, so a line
	/// still typing passes it while Assert.Equal does not.
	/// </summary>
	static string Text() { return Game.Label("Text").text; }
	static string Row(int row) { return EventData.eventTextJp[row, 0]; }

	/// <summary>Taps through the story, a tap every 0.1 s, until done holds.</summary>
	static void TapUntil(Func<bool> done) {
		// The cap of 1000 taps bounds the loop at 100 simulated seconds, so a story that never
		// reaches the condition fails at the Assert below instead of hanging.
		for (int i = 0; i < 1000 && !done(); i++) {
			EngineHost.Tap();
			EngineHost.Run(0.1f);
		}
		Assert.True(done());
	}

	/// <summary>
	/// Mission 0 opens on row 0 and mission 1 on row 29; both must follow the same pattern: typing,
	/// a tap completes the line and shows Pointer, a second tap starts the next row, which then
	/// finishes typing within 3 s.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 29)]   // a later story types its first line once: a tap finishes it, not skips it
	public void AStoryTypesItsLinesATapFinishesOneAndTheNextAdvances(int mission, int row) {
		Game.Start(() => GlobalParam.storyMissonID = mission, "Event");
		EngineHost.Run(1.1f);
		Assert.StartsWith(Text(), Row(row));
		// The row must be a prefix match but not yet equal, which proves the line is mid-typing
		// after 1.1 s.
		Assert.NotEqual(Row(row), Text());
		Assert.Null(EngineHost.Find("Pointer"));

		EngineHost.Tap();
		Assert.Equal(Row(row), Text());
		Assert.NotNull(EngineHost.Find("Pointer"));

		EngineHost.Tap();
		Assert.StartsWith(Text(), Row(row + 1));
		Assert.NotEqual(Row(row + 1), Text());
		EngineHost.Run(3f);
		Assert.Equal(Row(row + 1), Text());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ASceneChangeHoldsInputThenThePortraitSlidesIn() {
		Game.Start(null, "Event");
		EngineHost.Run(1.1f);
		TapUntil(() => Text() == Row(3));
		EngineHost.Tap();   // 行4「場面転換」: 文は出さず1秒待って明るくする
		// This second tap lands inside the one-second hold, so the label must still read row 3
		// with no Pointer, showing the tap was ignored.
		EngineHost.Tap();
		Assert.Equal(Row(3), Text());
		Assert.Null(EngineHost.Find("Pointer"));

		// After the hold, row 5 starts typing while Chara5 appears with sprite player_6; half a
		// second later it has reached x 0 and BlackFade is fully transparent.
		EngineHost.Run(1f);
		Assert.StartsWith(Text(), Row(5));
		UISprite soldier = EngineHost.Find("Chara5").GetComponent<UISprite>();
		Assert.Equal("player_6", soldier.spriteName);
		EngineHost.Run(0.5f);
		Assert.Equal(0f, soldier.transform.position.x, 3);
		Assert.Equal(0f, EngineHost.Find("BlackFade").GetComponent<UISprite>().alpha);

		EngineHost.Tap();
		Assert.Equal(Row(5), Text());
		Assert.NotNull(EngineHost.Find("Pointer"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void APortraitShownWithoutASlideLeavesToTheRightAndHides() {
		Game.Start(() => GlobalParam.storyMissonID = 6, "Event");
		EngineHost.Run(1.1f);
		Assert.Equal("player_7", EngineHost.Find("Chara5").GetComponent<UISprite>().spriteName);
		// Mission 6 shows Chara5 as player_7 from the start; the tap after row 108 sends it right,
		// past x 0.1 at 0.3 s, and the object is gone by 0.6 s.
		TapUntil(() => Text() == Row(108));
		EngineHost.Tap();
		EngineHost.Run(0.3f);
		Assert.True(EngineHost.Find("Chara5").transform.position.x > 0.1f);
		EngineHost.Run(0.3f);
		Assert.Null(EngineHost.Find("Chara5"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheSlowFlashBringsTheGodAndHoldsInputUntilItsWaitEnds() {
		Game.Start(() => GlobalParam.storyMissonID = 23, "Event");
		EngineHost.Run(1.1f);
		TapUntil(() => Text() == Row(398));
		// Row 399 brings both FlashSlowEffect and Chara7 at once.
		EngineHost.Tap();
		Assert.StartsWith(Text(), Row(399));
		Assert.NotNull(EngineHost.Find("FlashSlowEffect"));
		Assert.NotNull(EngineHost.Find("Chara7"));
		EngineHost.Tap();
		Assert.NotEqual(Row(399), Text());   // 効果中のタップは効かない

		EngineHost.Run(4f);   // 4秒の待ちが終わると次の行へ
		Assert.StartsWith(Text(), Row(400));
		// 1.5 s after row 400 begins, Chara7 has reached alpha 1, the flash alpha 0, and row 400
		// is fully typed; only then does a tap move on to row 401.
		EngineHost.Run(1.5f);
		Assert.Equal(1f, EngineHost.Find("Chara7").GetComponent<UISprite>().alpha);
		Assert.Equal(0f, EngineHost.Find("FlashSlowEffect").GetComponent<UISprite>().alpha);
		Assert.Equal(Row(400), Text());
		EngineHost.Tap();
		Assert.StartsWith(Text(), Row(401));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SkipEndsTheOpeningAtOnceAndLoadsMain() {
		Game.Start(null, "Event");
		EngineHost.Run(1.5f);
		// Skipping the opening saves OpningEvenEndFlg 1 and CurrentEvent 0 and sets storyMissonID
		// to -1, yet the scene is still Event right after the click and becomes Main within 0.5 s.
		Game.Click("SkipButton");
		Assert.Equal(1, PlayerPrefs.GetInt("OpningEvenEndFlg"));
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentEvent"));
		Assert.Equal(-1, GlobalParam.storyMissonID);
		Assert.Equal("Event", Application.loadedLevelName);
		EngineHost.Run(0.5f);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void TheBackKeyQuits() {
		Game.Start(null, "Event");
		EngineHost.Key(KeyCode.Escape);
		Assert.True(EngineHost.quitRequested);
	}

	[Fact]
	public void ClearingAnEventFloorPlaysItsStoryAndTheGrantedUnitFightsInMain() {
		Game.Resume(() => { PlayerPrefs.SetInt("ClearMissionID", 4); PlayerPrefs.SetInt("TrainingTyutorealFlg0", 2); });
		// Up to 600 frames to reach the battle step; cost is then set to maxCost, and up to 900
		// more frames are allowed for the cleared floor to load Event with story mission 1.
		for (int i = 0; i < 600 && GlobalParam.nowStep != GlobalParam.STEP.BATTLE; i++) EngineHost.Frame();
		GlobalParam.cost = GlobalParam.maxCost;
		for (int i = 0; i < 900 && Application.loadedLevelName != "Event"; i++) EngineHost.Frame();
		Assert.Equal("Event", Application.loadedLevelName);
		Assert.Equal(1, GlobalParam.storyMissonID);
		EngineHost.Run(1.5f);
		Game.Click("SkipButton");
		// Skipping mission 1 grants unit 7: team {0, 7, -1, -1, -1}, BuyUnitCount 1, unitLevel7 1,
		// its first skill from UnitDatas column 19, item 266 in slot 1 of member 1, and
		// CurrentEvent 1.
		Assert.Equal(new[] { 0, 7, -1, -1, -1 }, GetState.GetMissionMember());
		Assert.Equal(1, PlayerPrefs.GetInt("BuyUnitCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("unitLevel7"));
		Assert.Equal(UnitData.UnitDatas[7, 19], PlayerPrefs.GetInt("skill1_0"));
		Assert.Equal(266, PlayerPrefs.GetInt("UnitItem1_1"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentEvent"));

		// Three seconds later Main is at floorCount 6, BattleData row 1 holds unit 7, and Player1
		// shows the sprite named by UnitDatas column 15.
		EngineHost.Run(3f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(6, GlobalParam.floorCount);
		Assert.Equal(7, GlobalParam.BattleData[1, 0]);
		Assert.Equal("player_" + UnitData.UnitDatas[7, 15], EngineHost.Find("Player1").GetComponent<UISprite>().spriteName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AStoryCutShortPlaysAtTheNextStart() {
		// the save as the 5F clear leaves it when the back key quits during its story
		Game.Resume(() => { PlayerPrefs.SetInt("ClearMissionID", 5); PlayerPrefs.SetInt("NextEventID", 1); });
		// With NextEventID 1 in the save, the start goes straight to Event with mission 1;
		// finishing it clears NextEventID to 0 and puts unit 7 in the team.
		Assert.Equal("Event", Application.loadedLevelName);
		Assert.Equal(1, GlobalParam.storyMissonID);
		EngineHost.Run(1.5f);
		Game.Click("SkipButton");
		EngineHost.Run(3f);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("NextEventID"));
		Assert.Equal(7, GlobalParam.BattleData[1, 0]);
	}

	[Fact]
	public void The150thFloorStoryEndsOnTheShareWindow() {
		Game.Start(() => { GlobalParam.storyMissonID = 14; PlayerPrefs.SetInt("OpningEvenEndFlg", 1); }, "Event");
		EngineHost.Run(1.1f);
		// Mission 14 ends by opening SocialWindow on row 255; clicking EventEnd after the post
		// button saves CurrentEvent 14 and loads Main 0.5 s later.
		TapUntil(() => EngineHost.Find("SocialWindow") != null);
		Assert.Equal(Row(255), Text());
		Game.Click("PostTwitter");
		Game.Click("EventEnd");
		Assert.Equal(14, PlayerPrefs.GetInt("CurrentEvent"));
		EngineHost.Run(0.5f);
		Assert.Equal("Main", Application.loadedLevelName);
	}
}
