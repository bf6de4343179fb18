/*
 * Each test starts from WindowTests.Play and uses its Active check (both imported by using
 * static), opens windows by clicking named buttons, and checks labels, PlayerPrefs keys and
 * GlobalParam flags such as WindowOpenCount. OpenUnitDeteal walks the menu to the first member's
 * detail window, and ScrollFourTimes drags a list so that its plates are reused for other rows.
 * Equipping moves an item or skill between the HaveItem/HaveSkill counts and the UnitItem/skill
 * slot keys, and taking it off moves it back. The scroll tests check that reused plates show their
 * own row's item, button text and enabled state. Some saves rewrite ItemData.ItemDatas cells to
 * make an item unequippable or a gold item.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;
using static WindowTests;

/// <summary>The team, unit detail, item list, skill list, sell and collection windows (jobs 9-13).</summary>
public class ItemWindowTests {
	/// <summary>
	/// Leaves the unit detail window of team member 0, the hero, open.
	/// </summary>
	static void OpenUnitDeteal() {
		Game.Click("OpenMenu");
		Game.Click("OpenTeamWindow");
		Game.Click("MemberPlate0");
	}

	/// <summary>Drags the list by DY four times, letting each drag settle.</summary>
	static void ScrollFourTimes(string list, float dy) {
		// Each drag gets 0.2 s of frames so the list settles and rebinds its plates before the
		// next drag.
		for (int i = 0; i < 4; i++) {
			EngineHost.Scroll(list, dy);
			EngineHost.Run(0.2f);
		}
	}

	[Fact]
	public void TeamShowsAPlatePerMemberAndItsUnitDetail() {
		Play();
		Game.Click("OpenMenu");
		Game.Click("OpenTeamWindow");
		Assert.Equal("勇者グレン  Lv1", Game.Label("MemberPlate0/MemberLabel").text);
		// Only the hero is on the team, so there is a single member plate and MemberPlate1 is
		// inactive.
		Assert.False(Active("MemberPlate1"));
		Game.Click("MemberPlate0");
		Assert.Equal("勇者グレン", Game.Label("UnitName").text);
		// The detail window's first stat must match element 0 of GetUnitParam for level 1 with no
		// slot being tried.
		Assert.Equal(GetState.GetUnitParam(false, -1, -1, 1, true, 0, 0)[0].ToString(), Game.Label("UnitParam0").text);
		Assert.Equal(ItemData.ItemNameJp[0], Game.Label("OpenItemWindow0Label").text);
		Assert.Equal(SkillData.SkillNameJp[PlayerPrefs.GetInt("skill0_0")], Game.Label("OpenSkillListWindow0Label").text);
		Game.Click("CloseDetealWindow");
		Game.Click("CloseTeamWindow");
		Assert.False(Active("TeamWindow"));
		// Closing both windows must also clear BattleViewNotActveFlg.
		Assert.False(GlobalParam.BattleViewNotActveFlg);
	}

	[Fact]
	public void EquipAnItemAfterTheStatCheckAndTakeItOffAgain() {
		Play(() => PlayerPrefs.SetInt("HaveItem320", 1));
		OpenUnitDeteal();
		Game.Click("OpenItemWindow2");
		Assert.StartsWith(ItemData.ItemNameJp[320], Game.Label("ItemPlate(Clone)/ItemName").text);
		// Choosing the owned item 320 for slot 2 opens a confirm window whose QuiteText3 shows a
		// stat gain marked "(+".
		Game.Click("ItemListButton0");
		Assert.Contains("(+", Game.Label("QuiteText3").text);
		Game.Click("QuiteYesButton");
		// Confirming moves item 320 from HaveItem320 (1 to 0) into UnitItem0_2, closes the list
		// and brings WindowOpenCount back to 0.
		Assert.Equal(320, PlayerPrefs.GetInt("UnitItem0_2"));
		Assert.Equal(0, PlayerPrefs.GetInt("HaveItem320"));
		Assert.Equal(ItemData.ItemNameJp[320], Game.Label("OpenItemWindow2Label").text);
		Assert.False(Active("ItemWindow"));
		Assert.Equal(0, GlobalParam.WindowOpenCount);

		Game.Click("OpenItemWindow2");
		// On reopening, the equipped item heads the list under 外す; clicking it returns the item to
		// HaveItem320, sets the slot to -1 and the label to "-".
		Assert.Equal("外す", Game.Label("ItemListButton0/ItemButtonLabel").text);
		Game.Click("ItemListButton0");
		Assert.Equal(-1, PlayerPrefs.GetInt("UnitItem0_2"));
		Assert.Equal(1, PlayerPrefs.GetInt("HaveItem320"));
		Assert.Equal("-", Game.Label("OpenItemWindow2Label").text);
		Assert.False(Active("ItemWindow"));
		Assert.Equal(0, GlobalParam.WindowOpenCount);
	}

	[Fact]
	public void TheStarterSwordIsKnownInItsUnequipRow() {
		Play();
		OpenUnitDeteal();
		Game.Click("OpenItemWindow0");
		// Slot 0 holds item 0 from the empty save, and its row is still named and offers 外す.
		Assert.StartsWith(ItemData.ItemNameJp[0], Game.Label("ItemPlate(Clone)/ItemName").text);
		Assert.Equal("外す", Game.Label("ItemListButton0/ItemButtonLabel").text);
	}

	[Fact]
	public void ASecondArmourOfTheSameKindIsRefused() {
		Play(() => PlayerPrefs.SetInt("HaveItem267", 1));
		OpenUnitDeteal();
		Game.Click("OpenItemWindow2");
		// Choosing item 267 for slot 2 shows the ArratText alert instead of the confirm window;
		// after the alert closes WindowOpenCount is still 1 and the slot stays -1.
		Game.Click("ItemListButton0");
		Assert.False(Active("QuiteCheckWindow"));
		Assert.Contains("同じ種類の防具", Game.Label("ArratText").text);
		Game.Click("CloseArratWindow");
		Assert.Equal(1, GlobalParam.WindowOpenCount);
		Assert.Equal(-1, PlayerPrefs.GetInt("UnitItem0_2"));
	}

	[Fact]
	public void RecycledPlatesEnableTheButtonAgainForAnItemTheUnitMayEquip() {
		// items 1 and 7 are for another kind of unit, so their plates read 装備不可
		Play(() => {
			for (int i = 1; i < 15; i++) PlayerPrefs.SetInt("HaveItem" + i, 1);
			ItemData.ItemDatas[1, 3] = ItemData.ItemDatas[7, 3] = 0;
		});
		OpenUnitDeteal();
		Game.Click("OpenItemWindow0");
		// EngineHost.Click reports "is disabled" rather than "clicked", so the row of item 1
		// starts with its button off.
		Assert.Equal("ItemListButton1 is disabled", EngineHost.Click("ItemListButton1"));
		ScrollFourTimes("ItemList", 0.7f);
		// the plate of item 1 now shows item 8, the plate on top (item 0) item 7
		Assert.Equal("装備", Game.Label("ItemListButton1/ItemButtonLabel").text);
		// The reused plate must turn its UIButton back on for item 8, not keep the disabled state
		// from item 1.
		Assert.True(EngineHost.Find("ItemListButton1").GetComponent<UIButton>().enabled);
		Assert.Equal("装備不可", Game.Label("ItemListButton0/ItemButtonLabel").text);
		ScrollFourTimes("ItemList", -0.7f);
		// back on top, the plate that showed item 7 takes the sword off again
		Assert.Equal("外す", Game.Label("ItemListButton0/ItemButtonLabel").text);
		// The top row's 外す click empties slot 0, so UnitItem0_0 becomes -1.
		Game.Click("ItemListButton0");
		Assert.Equal(-1, PlayerPrefs.GetInt("UnitItem0_0"));
	}

	[Fact]
	public void ScrollingDownShowsTheLastRowUnderTheEquippedOne() {
		// seven items and six skills below the equipped ones: the top row moves down to show the last
		Play(() => { for (int i = 1; i < 8; i++) { PlayerPrefs.SetInt("HaveItem" + i, 1); PlayerPrefs.SetInt("HaveSkill" + i, i < 7 ? 1 : 0); } });
		OpenUnitDeteal();
		Game.Click("OpenItemWindow0");
		ScrollFourTimes("ItemList", 0.7f);
		Assert.Contains(EngineHost.Find("ItemList").GetComponentsInChildren<ItemPlate>(), p => p.itemID == 7);
		Game.Click("CloseItemWindow");
		Game.Click("OpenSkillListWindow0");
		ScrollFourTimes("SkillList", 0.7f);
		Assert.Contains(EngineHost.Find("SkillList").GetComponentsInChildren<UILabel>(), l => l.text == SkillData.SkillNameJp[6]);
	}

	[Fact]
	public void EquipASkillFromTheListAndSortIt() {
		Play(() => PlayerPrefs.SetInt("HaveSkill1", 1));
		OpenUnitDeteal();
		Game.Click("OpenSkillListWindow1");
		Assert.Equal("全て表示", Game.Label("SortText").text);
		// One click switches the filter label from 全て表示 to 装備可能のみ.
		Game.Click("SortButton");
		Assert.Equal("装備可能のみ", Game.Label("SortText").text);
		Assert.Equal("装備", Game.Label("DisideButtonLabel").text);
		// Equipping skill 1 into slot 1 sets skill0_1 to 1, HaveSkill1 to 0 and BattleData[0, 8]
		// to 1, then closes the list and clears WindowOpenFlg.
		Game.Click("DisideButton");
		Assert.Equal(1, PlayerPrefs.GetInt("skill0_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("HaveSkill1"));
		Assert.Equal(1, GlobalParam.BattleData[0, 8]);
		Assert.Equal(SkillData.SkillNameJp[1], Game.Label("OpenSkillListWindow1Label").text);
		Assert.False(Active("SkillListWindow"));
		Assert.False(GlobalParam.WindowOpenFlg);
	}

	[Fact]
	public void ALaterRowOfTheSkillListReplacesAFilledSlot() {
		// rows: the equipped 強打 (外す), then the owned なぎ払い and 攻防アップ, all under buttons named DisideButton
		Play(() => { PlayerPrefs.SetInt("HaveSkill1", 1); PlayerPrefs.SetInt("HaveSkill3", 1); });
		OpenUnitDeteal();
		Game.Click("OpenSkillListWindow0");
		// Half a second lets the list build its rows before the click with 3 picks the 攻防アップ row.
		EngineHost.Run(0.5f);
		Assert.Equal("clicked DisideButton 3", EngineHost.Click("DisideButton", 3));
		// Skill 3 takes slot 0, its owned count drops to 0, and the replaced skill 0 goes back to
		// HaveSkill0 = 1.
		Assert.Equal(3, PlayerPrefs.GetInt("skill0_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("HaveSkill3"));
		Assert.Equal(1, PlayerPrefs.GetInt("HaveSkill0"));
		Assert.Equal(SkillData.SkillNameJp[3], Game.Label("OpenSkillListWindow0Label").text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnEnglishSkillListSaysASealSkillSealsSkills() {
		// Game.Start sets ja-JP just before invoking the save callback, so setting en-US inside
		// the callback is what makes this list English.
		Play(() => { PlayerPrefs.SetInt("HaveSkill48", 1); CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US"); });
		OpenUnitDeteal();
		Game.Click("OpenSkillListWindow1");
		Assert.EndsWith("0.5x, and its skills are sealed with 70% probability.", Game.Label("SkillText").text);
	}

	[Fact]
	public void SellItemsForTheirPriceUnlessProtected() {
		Play(() => { PlayerPrefs.SetInt("HaveItem5", 2); PlayerPrefs.SetInt("TrainingTyutorealFlg6", 1); });
		Game.Click("OpenMenu");
		Game.Click("OpenSellItemWindow");
		// Item 5 sells for 160G; selling one of two adds 160 gold and leaves HaveItem5 at 1.
		Assert.Equal("売却\n[ffcc00]160G[-]", Game.Label("ItemListButton0/ItemButtonLabel").text);
		Game.Click("ItemListButton0");
		Assert.Equal(160, GlobalParam.haveGold);
		Assert.Equal(1, PlayerPrefs.GetInt("HaveItem5"));

		// Protect disables the sell button and a second click lifts it; the second sale brings
		// gold to 320, the count to 0 and hides the row.
		Game.Click("ItemListProtect0");
		Assert.Equal("ItemListButton0 is disabled", EngineHost.Click("ItemListButton0"));
		Game.Click("ItemListProtect0");
		Game.Click("ItemListButton0");
		Assert.Equal(320, GlobalParam.haveGold);
		Assert.Equal(0, PlayerPrefs.GetInt("HaveItem5"));
		Assert.False(Active("ItemListButton0"));
		Game.Click("CloseItemWindow");
		Assert.False(Active("ItemWindow"));
		Assert.False(GlobalParam.BattleViewNotActveFlg);
	}

	[Fact]
	public void AGoldItemSellsForThePriceOfTheAreaReached() {
		// item 5 as a gold item (column 0 is 6) with floors up to 12 cleared: area 3, 160G x 3 x 1.25
		Play(() => {
			PlayerPrefs.SetInt("HaveItem5", 2);
			PlayerPrefs.SetInt("TrainingTyutorealFlg6", 1);
			PlayerPrefs.SetInt("ClearMissionID", 12);
			ItemData.ItemDatas[5, 0] = 6;
		});
		Game.Click("OpenMenu");
		Game.Click("OpenSellItemWindow");
		Assert.Equal("売却\n[ffcc00]600G[-]", Game.Label("ItemListButton0/ItemButtonLabel").text);
		Game.Click("ItemListProtect0");
		// Toggling protect off and on again must keep the area price of 600G on the button, not
		// fall back to the base 160G.
		Game.Click("ItemListProtect0");
		Assert.Equal("売却\n[ffcc00]600G[-]", Game.Label("ItemListButton0/ItemButtonLabel").text);
		Game.Click("ItemListButton0");
		Assert.Equal(600, GlobalParam.haveGold);
	}

	[Fact]
	public void CollectionListsEveryItemWithUnknownOnesHidden() {
		// Item 1 has a saved count of 0 yet is listed by name, while other rows show ????; row 0's
		// drop floors read F0 - F14.
		Play(() => PlayerPrefs.SetInt("HaveItem1", 0));
		Game.Click("OpenMenu");
		Game.Click("OpenColectionWindow");
		Assert.Equal(ItemData.ItemDatas.GetLength(0), GetState.haveItemDataList.Count);
		UILabel[] names = MainScene.colectionWindow.GetComponentsInChildren<UILabel>();
		Assert.Equal(ItemData.ItemNameJp[0], Array.Find(names, l => l.name == "ItemName").text);
		Assert.Contains(names, l => l.name == "ItemName" && l.text == ItemData.ItemNameJp[1]);
		Assert.Contains(names, l => l.name == "ItemName" && l.text == "????");
		Assert.Contains(names, l => l.name == "Descavery" && l.text == "出現フロア\nF0 - F14");
		Assert.False(Active("ColectionListButton1"));
		// Scrolling brings each row's own item: row 7 shows item 7, not item 6 again.
		ScrollFourTimes("ColectionList", 0.7f);
		ItemPlate[] plates = MainScene.colectionWindow.GetComponentsInChildren<ItemPlate>();
		Assert.Contains(plates, p => p.posIndex == 7);
		// Every plate's posIndex must equal its itemIndex after scrolling.
		Assert.All(plates, p => Assert.Equal(p.posIndex, p.itemIndex));
		Game.Click("CloseColectionWindow");
		Assert.False(Active("ColectionWindow"));
	}

	[Fact]
	public void ListsScrolledDownAndBackShowTheirFirstRowAgain() {
		Play(() => { for (int i = 0; i < 14; i++) PlayerPrefs.SetInt("HaveItem" + i, 1); PlayerPrefs.SetInt("TrainingTyutorealFlg6", 1); });
		Game.Click("OpenMenu");
		foreach (string list in new[] { "ItemList", "ColectionList" }) {
			Game.Click(list == "ItemList" ? "OpenSellItemWindow" : "OpenColectionWindow");
			ScrollFourTimes(list, 0.7f);
			ScrollFourTimes(list, -0.7f);
			ItemPlate[] plates = EngineHost.Find(list).GetComponentsInChildren<ItemPlate>();
			// For both the sell list and the collection, the plate at posIndex 0 must show item 0
			// after scrolling down and back; with no such plate the ?. gives null and the assert
			// fails.
			Assert.Equal(0, Array.Find(plates, p => p.posIndex == 0)?.itemID);
			Game.Click(list == "ItemList" ? "CloseItemWindow" : "CloseColectionWindow");
		}
	}

	[Fact]
	public void CollectionPlatesHaveNoProtectMarkAndShowTheirDropFloors() {
		Play();
		Game.Click("OpenMenu");
		Game.Click("OpenColectionWindow");
		// Collection rows have no protect toggle, so the click finds no active button.
		Assert.Equal("no active button ColectionListProtect0", EngineHost.Click("ColectionListProtect0"));
		// row 98: drop area 25 below rarity 5 spans three areas
		EngineHost.Scroll("ColectionList", 98 * 0.355f);
		EngineHost.Run(1f);
		Assert.Contains(MainScene.colectionWindow.GetComponentsInChildren<UILabel>(), l => l.name == "Descavery" && l.text == "出現フロア\nF125 - F139");
		Assert.Empty(EngineHost.Errors);
	}
}
