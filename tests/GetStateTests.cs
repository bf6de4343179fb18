using UnityEngine;
using Xunit;

public class GetStateTests {
	static void EmptySave(int haveEach) {
		Game.Resume();
		GlobalParam.haveGold = 0;
		GlobalParam.SPDansionFlg = false;
		if (haveEach > 0)
			for (int id = 0; id < ItemData.ItemDatas.GetLength(0); id++) PlayerPrefs.SetInt("HaveItem" + id, haveEach);
	}

	[Fact]
	public void FirstFindIsKeptCountedAndPendsDiamondsByRarity() {
		EmptySave(0);
		int id = GetDoropItem.GetDropItemID(0, 0);
		Assert.Equal(1, PlayerPrefs.GetInt("HaveItem" + id));
		Assert.Equal(ItemData.ItemDatas[id, 4] + 1, PlayerPrefs.GetInt("StanbyGetDaiyaPoint"));
		Assert.Equal(1, PlayerPrefs.GetInt("GetItemNum"));
		Assert.True(GlobalParam.torejyarNewFlg);
		Assert.Equal(0, GlobalParam.haveGold);
	}

	[Theory]
	[InlineData(1, 0, true)]    // a repeat find is kept
	[InlineData(1, 5, false)]   // below AutoSellFlg: sold
	[InlineData(99, 0, false)]  // 99 kept already: sold
	public void RepeatFindIsKeptOrSoldForItsPrice(int have, int autoSell, bool kept) {
		EmptySave(have);
		PlayerPrefs.SetInt("AutoSellFlg", autoSell);
		int id = GetDoropItem.GetDropItemID(1, 3);
		Assert.Equal(kept ? have + 1 : have, PlayerPrefs.GetInt("HaveItem" + id));
		Assert.Equal(kept ? 0 : ItemData.ItemDatas[id, 2], GlobalParam.haveGold);
		Assert.Equal(have == 99, GlobalParam.overItemFlg);
		Assert.False(GlobalParam.torejyarNewFlg);
		Assert.Equal(0, PlayerPrefs.GetInt("GetItemNum"));
	}

	[Fact]
	public void UnitParamAddsLevelAndEquippedItems() {
		EmptySave(0);
		for (int slot = 0; slot < 5; slot++) PlayerPrefs.SetInt("UnitItem0_" + slot, -1);
		// The hero at level 2: base plus one level of growth, the interval of UnitDatas column 10.
		Assert.Equal(new[] { 60, 60, 60, 0, 250 }, GetState.GetUnitParam(false, -1, -1, 2, true, 0, 0));

		PlayerPrefs.SetInt("UnitItem0_2", 5);   // ATK +15 %, attack interval -0.15 s
		Assert.Equal(15, ItemData.ItemDatas[5, 1]);
		Assert.Equal(new[] { 69, 60, 60, 0, 235 }, GetState.GetUnitParam(false, -1, -1, 2, true, 0, 0));
		// Trying the slot empty gives the bare stats back.
		Assert.Equal(new[] { 60, 60, 60, 0, 250 }, GetState.GetUnitParam(true, 2, -1, 2, true, 0, 0));
	}
}
