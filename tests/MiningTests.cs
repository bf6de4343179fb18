/*
 * Tests mining floors in the Main scene. Mining resumes a save with TrainingTyutorealFlg0 at 2
 * plus the test's own keys. The tests then step frames or run seconds and check gold, floor
 * labels, dropped chests and the timed chest boost.
 */
using System;
using UnityEngine;
using Xunit;

public class MiningTests {
	static void Mining(Action save = null) {
		Game.Resume(() => { PlayerPrefs.SetInt("TrainingTyutorealFlg0", 2); save?.Invoke(); });
	}

	[Fact]
	public void MinersDigGoldAndATapDigsAtOnce() {
		// a dig gives 47 G; a kill on floor 1 gives less
		Mining(() => PlayerPrefs.SetInt("MainerGetGold", 5));
		long gold = GlobalParam.haveGold;
		// Up to 300 frames for gold to rise by a full dig of 47.
		for (int i = 0; i < 300 && GlobalParam.haveGold < gold + 47; i++) EngineHost.Frame();
		Assert.True(GlobalParam.haveGold >= gold + 47);
		// the next dig is two seconds away; a tap digs now
		gold = GlobalParam.haveGold;
		// The tap must add another 47 or more within 0.5 s instead of waiting two seconds for the
		// next dig.
		Game.Click("MainerClick0");
		EngineHost.Run(0.5f);
		Assert.True(GlobalParam.haveGold >= gold + 47);
	}

	[Fact]
	public void AChestOnAMiningFloorGivesItsItemAndAFirstFindTheBadge() {
		Mining();
		// Game.Start seeded the generator with 0; reseeding with 3 here fixes the random sequence
		// for the chest search, which is allowed up to 18000 frames.
		UnityEngine.Random.InitState(3);
		for (int i = 0; i < 600 * 30 && EngineHost.Find("ItemGetLabel") == null; i++) EngineHost.Frame();
		// A first find gives the NEW prefix, shows Bage, leaves pending diamonds above 0 and sets
		// GetItemNum to 1.
		Assert.StartsWith("NEW ", Game.Label("ItemGetLabel").text);
		Assert.EndsWith("を入手", Game.Label("ItemGetLabel").text);
		Assert.NotNull(EngineHost.Find("GetItemIcon(Clone)"));
		// the chest fell 90 below its floor's rock, at most 50.5 to its side
		GameObject box = EngineHost.Find("TorejyarBox(Clone)");
		Vector3 rock = box.transform.parent.GetComponent<FloorControoler>().RockObj.transform.localPosition;
		Assert.InRange(box.transform.localPosition.x - rock.x, -50.5f, 50.5f);
		Assert.Equal(rock.y - 90f, box.transform.localPosition.y, 2);
		Assert.NotNull(EngineHost.Find("Bage"));
		Assert.True(PlayerPrefs.GetInt("StanbyGetDaiyaPoint") > 0);
		Assert.Equal(1, PlayerPrefs.GetInt("GetItemNum"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AScrolledPlateComesBackAsAnotherFloor() {
		Mining(() => PlayerPrefs.SetInt("ClearMissionID", 40));
		Assert.Equal("40F", Game.Label("FloorLabel0").text);
		// With 40 floors cleared the top plate reads 40F; a drag of -3.5 turns it into 28F after
		// 0.1 s, and dragging back restores 40F.
		Assert.Equal("scrolled battleVeiwScrool", EngineHost.Scroll("battleVeiwScrool", -3.5f));
		EngineHost.Run(0.1f);
		Assert.Equal("28F", Game.Label("FloorLabel0").text);
		EngineHost.Scroll("battleVeiwScrool", 3.5f);
		EngineHost.Run(0.1f);
		Assert.Equal("40F", Game.Label("FloorLabel0").text);
	}

	[Fact]
	public void MinersScrolledAwayEarnAsMuchAsOnScreen() {
		// 100F with three miners, on floors 99 to 97
		Mining(() => { PlayerPrefs.SetInt("ClearMissionID", 99); PlayerPrefs.SetInt("MaxMainer", 3); });
		EngineHost.Run(60f);
		long onScreen = GlobalParam.haveGold;
		EngineHost.Scroll("battleVeiwScrool", -8f);
		EngineHost.Run(60f);
		Assert.Equal("87F", Game.Label("FloorLabel0").text);
		// The second 60 s, scrolled to 87F, must earn between 3/4 and 5/4 of the gold held after
		// the first 60 s; for 1000 gold that is 750 to 1250.
		Assert.InRange(GlobalParam.haveGold - onScreen, onScreen * 3 / 4, onScreen * 5 / 4);
	}

	[Fact]
	public void TheChestBoostCountsDownAndEndsAfterSixtySeconds() {
		Mining(() => {
			PlayerPrefs.SetInt("MagicEffect", 1);
			// The boost started 50 s ago, so 10 s remain and EffectTime reads 00:10.
			PlayerPrefs.SetString("MagicEffectTime", (DateTime.Now.Ticks - TimeSpan.TicksPerSecond * 50).ToString());
		});
		Assert.Equal(1, GlobalParam.magicEffect);
		Assert.Equal("00:10", Game.Label("EffectTime").text);
		// Moving oldTime back 10 s makes the next frame see the boost expired: magicEffect is -1
		// in memory and in the save, and the MagicEffect object is removed.
		MainScene.gameControoler.oldTime -= TimeSpan.TicksPerSecond * 10;
		EngineHost.Frame();
		Assert.Equal(-1, GlobalParam.magicEffect);
		Assert.Equal(-1, PlayerPrefs.GetInt("MagicEffect"));
		Assert.Null(EngineHost.Find("MagicEffect"));
	}
}
