/*
 * Builds every popup and on-screen control of the Main scene in code, adds the controller
 * components that drive them, and wires each button to a handler method on those controllers.
 * BuildWindows needs root, soundObj, optionWindow and rankingWindow, which Build makes first.
 * LinkWindows can only run after BuildBattle, because gameControoler, battleVeiwScrool and
 * tyutorealWindow exist only from then on. Plate templates are built under the WindowPrefabs
 * object and turned into prefabs, which the list windows copy for each row. The yes/no and alert
 * windows are single instances handed to several controllers, so every caller shares them.
 */
using UnityEngine;

/// <summary>
/// The Main scene's windows: MainControoler (with ShopControoler and the ad service), the menu, the team, unit detail,
/// item list, collection, equip check, skill list and skill detail windows, the mining guild, the alert, the yes/no
/// dialog, help, the floor input, and the close buttons of the option and ranking windows. Windows start inactive.
/// LinkWindows gives them the battle part's objects once BuildBattle has made them.
/// </summary>
public partial class MainScene {
	/// <summary>
	/// These are static so that LinkWindows can reach them after BuildBattle. magicEffectObj,
	/// menuHand and teamHand are not windows, but they are also handed on there.
	/// </summary>
	public static GameObject mainControoler, yesNoWindow, arratWindow, mainerWindow, teamWindow, unitDetealWindow,
		itemWindow, colectionWindow, quiteCheckWindow, skillListWindow, skillDetealWindow, helpWindow, floorInputWindow,
		magicEffectObj, menuHand, teamHand;

	/// <summary>
	/// The order of the steps matters. The yes/no and alert windows must exist before the mining
	/// guild is linked to them. The item plate is copied for the collection before its protect
	/// button is added.
	/// </summary>
	static void BuildWindows() {
		// Index 0 (white) and 1 (mid grey) are shared by the mining guild, the item plate, the
		// skill plate and the help page.
		Color[] buttonColor = { Color.white, new Color(0.5f, 0.5f, 0.5f) };
		// up is green and down is red. They serve as the state colours of the item plate and the
		// equip check window.
		Color up = new Color(0.3f, 1f, 0.3f), down = new Color(1f, 0.3f, 0.3f);
		SoundController sound = soundObj.GetComponent<SoundController>();
		// Parent of the plate templates, which are kept apart from the live windows.
		GameObject prefabs = Obj("WindowPrefabs", root, 0f, 0f);

		mainControoler = Obj("MainControoler", root, 0f, 0f);
		// Unity throws if a tag is assigned that is not defined in the project's tag list.
		mainControoler.tag = "MainControoler";
		MainControoler mc = mainControoler.AddComponent<MainControoler>();
		ShopControoler shop = mainControoler.AddComponent<ShopControoler>();
		mc.adControoler = mainControoler.AddComponent<ADController>();
		mc.optionWindow = optionWindow;
		// This relies on rankingWindow being a child of the Cassle object, which Build sets up.
		mc.socialController = rankingWindow.transform.parent.GetComponent<CassleControoler>();
		// These close buttons are added here rather than in Build, because their handler object mc
		// exists only from this point.
		Button("CloseOptionWindow", optionWindow, 0f, -0.7f, mc.CloseOptionWindow);
		Button("CloseRankingWindow", rankingWindow, 0f, -0.7f, mc.CloseRankingWindow);

		// メニュー（下からスライド）と画面のボタン
		mc.callMenuButton = Button("OpenMenu", root, -0.45f, -0.93f, mc.OpenMenu).gameObject;
		// The open and close buttons sit at the same spot, (-0.45, -0.93). The close button starts
		// inactive, so at first only the open button shows.
		mc.menuButton = Slide(Button("CloseMenu", root, -0.45f, -0.93f, mc.CloseMenu).gameObject);
		// Slide makes this row travel up from y -1.35, below the bottom screen edge of -1, to
		// -0.75.
		mc.SubMenuButtons = Slide(Obj("SubMenu", root, 0f, -0.75f));
		mc.advaiceLabel = Label("AdvaiceLabel", mc.SubMenuButtons, 0f, -0.55f, "");
		// The sub menu has four buttons on row y -0.68, at x -0.36 to 0.36 in steps of 0.24, and
		// three more on row y -0.8.
		Button("OpenTeamWindow", mc.SubMenuButtons, -0.36f, -0.68f, mc.OpenTeamWindow);
		Button("OpenSellItemWindow", mc.SubMenuButtons, -0.12f, -0.68f, mc.OpenSellItemWindow);
		Button("OpenColectionWindow", mc.SubMenuButtons, 0.12f, -0.68f, mc.OpenColectionWindow);
		Button("OpenRankingWindow", mc.SubMenuButtons, 0.36f, -0.68f, mc.OpenRankingWindow);
		Button("OpenOptionWindow", mc.SubMenuButtons, -0.24f, -0.8f, mc.OpenOptionWindow);
		Button("OpenHelpWindow", mc.SubMenuButtons, 0f, -0.8f, mc.OpenHelpWindow);
		mc.dansionChangeButton = Button("OpenDansionChangeWindow", mc.SubMenuButtons, 0.24f, -0.8f, mc.OpenDansionChangeWindow).gameObject;
		mc.dansionChangeButton.SetActive(false);
		// Hiding SubMenu also hides its children, including advaiceLabel and teamHand.
		mc.SubMenuButtons.SetActive(false);
		mc.menuButton.SetActive(false);
		Button("OpenMainerWindow", root, -0.2f, -0.93f, mc.OpenMainerWindow);
		Button("OpenInputFloorWindow", root, 0.1f, -0.93f, mc.OpenInputFloorWindow);
		// チュートリアルの手（メニュー、チーム、採掘ギルド）
		menuHand = Sprite("MenuHand", root, -0.4f, -0.86f, "hand").gameObject;
		// As a child of SubMenu, this hand can only show while the sub menu is active. The same
		// object is stored in teamHand and mc.tyutorealHand, and LinkWindows later gives it to the
		// tutorial window.
		teamHand = mc.tyutorealHand = Sprite("TeamHand", mc.SubMenuButtons, -0.31f, -0.62f, "hand").gameObject;
		// Both guild hands sit next to the OpenMainerWindow button at (-0.2, -0.93).
		mc.tyutorealHand2 = new GameObject[] { Sprite("GuildHand0", root, -0.15f, -0.86f, "hand").gameObject, Sprite("GuildHand1", root, -0.2f, -0.8f, "hand").gameObject };
		foreach (GameObject hand in new GameObject[] { menuHand, teamHand, mc.tyutorealHand2[0], mc.tyutorealHand2[1] }) {
			hand.SetActive(false);
		}
		// 宝箱出現率UP中の表示（GameControolerが残り時間を数える）
		magicEffectObj = Sprite("MagicEffect", root, 0.3f, 0.85f, "magic").gameObject;
		// effectTitle and effectTime are kept as locals and passed to the mining guild.
		// LinkWindows later fetches effectTime through the guild for gameControoler.
		UILabel effectTitle = Label("EffectTitle", magicEffectObj, 0.3f, 0.85f, "");
		UILabel effectTime = Label("EffectTime", magicEffectObj, 0.3f, 0.8f, "");
		magicEffectObj.SetActive(false);

		// 確認ダイアログ
		yesNoWindow = Obj("YesNoWindow", root, 0f, 0f);
		YesNoWindowControoler yesNo = yesNoWindow.AddComponent<YesNoWindowControoler>();
		yesNo.text = Label("YesNoText", yesNoWindow, 0f, 0.1f, "");
		Button("YesButton", yesNoWindow, -0.2f, -0.1f, yesNo.YesButton);
		Button("NoButton", yesNoWindow, 0.2f, -0.1f, yesNo.NoButton);
		mc.yesNoWindow = yesNoWindow;

		// アラート
		arratWindow = Obj("ArratWindow", root, 0f, 0f);
		ArratWindow arrat = arratWindow.AddComponent<ArratWindow>();
		arrat.text = Label("ArratText", arratWindow, 0f, 0.1f, "");
		// Needs the LeaderBoardController that Build put on rankingWindow.
		arrat.leaderBoradControoler = rankingWindow.GetComponent<LeaderBoardController>();
		Button("CloseArratWindow", arratWindow, 0f, -0.1f, arrat.CloseWindow);
		mc.arrartWindow = arratWindow;

		// 採掘ギルド：0 ゴールド 1 採掘師 2 貯蓄庫 3 速度 4 宝箱出現率UP
		mainerWindow = Obj("MainerWindow", root, 0f, 0f);
		MainerWindow mainer = mainerWindow.AddComponent<MainerWindow>();
		// The order of the callbacks fixes each row's meaning, matching the index list above.
		// Every per-row array below therefore has exactly five slots.
		EventDelegate.Callback[] upButton = { mainer.UpMainerGetGold, mainer.UpMainerNum, mainer.UpMainerStock, mainer.UpSpeed, mainer.TorejyarAppearUpButton };
		mainer.textLabel = new UILabel[5];
		mainer.needPointLabel = new UILabel[5];
		mainer.buttonLabel = new UILabel[5];
		mainer.button = new UIButton[5];
		mainer.levelUPLavel = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// For i from 0 to 4, the rows fall at y 0.6, 0.35, 0.1, -0.15 and -0.4.
			float y = 0.6f - 0.25f * i;
			mainer.textLabel[i] = Label("MainerWindowText" + i, mainerWindow, -0.15f, y, "");
			mainer.needPointLabel[i] = Label("NeedPoint" + i, mainerWindow, 0.3f, y + 0.05f, "");
			// Each button is named after its handler method. For example, row 1 yields
			// "UpMainerNum", and its label on the next line is "UpMainerNumLabel".
			mainer.button[i] = Button(upButton[i].Method.Name, mainerWindow, 0.4f, y, upButton[i]);
			mainer.buttonLabel[i] = Label(upButton[i].Method.Name + "Label", mainer.button[i].gameObject, 0.4f, y, "UP");
			mainer.levelUPLavel[i] = Label("LevelUP" + i, mainerWindow, 0.3f, y, "LEVEL UP!").gameObject;
			// The tween grows the banner from zero scale. Tween leaves it disabled, so it plays
			// only once something enables it.
			Tween<TweenScale>(mainer.levelUPLavel[i], 0.3f).from = Vector3.zero;
			mainer.levelUPLavel[i].SetActive(false);
		}
		mainer.buttonColor = buttonColor;
		mainer.yesNoWindow = yesNoWindow;
		mainer.arratWindow = arratWindow;
		mainer.flashEff = Sprite("FlashEff", mainerWindow, 0f, 0f, "white").gameObject;
		// The white flash fades its alpha toward 0 over 0.5 s. It too starts disabled and hidden.
		Tween<TweenAlpha>(mainer.flashEff, 0.5f).to = 0f;
		mainer.flashEff.SetActive(false);
		mainer.magicEffectObj = magicEffectObj;
		mainer.effectTitle = effectTitle;
		mainer.effectTime = effectTime;
		mainer.soundControoler = sound;
		Button("CloseMainerWindow", mainerWindow, 0f, -0.75f, mc.CloseMainerWindow);
		// These links let the main controller, the yes/no dialog and the alert each reach the
		// guild. The alert also gets the guild's window object.
		mc.mainerWindow = mainer;
		yesNo.mainerWindow = mainer;
		arrat.mainerWindow = mainer;
		arrat.specialWindow = mainerWindow;

		// アイテムのプレート（アイテムリスト用。図鑑用はプロテクトマークを付ける前の複製）
		GameObject plateObj = Obj("ItemPlate", prefabs, 0f, 0f);
		ItemPlate plate = plateObj.AddComponent<ItemPlate>();
		plate.itemNameLabel = Label("ItemName", plateObj, -0.15f, 0.1f, "");
		plate.typeLabel = Label("ItemType", plateObj, 0.15f, 0.1f, "");
		plate.raretyLabel = Label("Rarety", plateObj, -0.4f, 0.1f, "");
		plate.descaveryLavel = Label("Descavery", plateObj, 0f, -0.12f, "");
		plate.descaveryLavel.gameObject.SetActive(false);
		plate.itemIcon = Sprite("ItemIcon", plateObj, -0.45f, 0f, "");
		plate.shaine = Sprite("Shaine", plateObj, -0.45f, 0f, "shine");
		plate.newMark = Sprite("NewMark", plateObj, -0.5f, 0.1f, "new").gameObject;
		plate.newMark.SetActive(false);
		plate.itemTextLabel = new UILabel[6];
		plate.textObj = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// Six text slots are laid out in two rows of three: i % 3 picks the column and i / 3
			// picks the row. For example, i = 4 gives x -0.15 and y -0.04.
			plate.textObj[i] = Obj("ItemText" + i, plateObj, -0.3f + 0.15f * (i % 3), 0.03f - 0.07f * (i / 3));
			plate.itemTextLabel[i] = Label("ItemTextLabel" + i, plate.textObj[i], -0.3f + 0.15f * (i % 3), 0.03f - 0.07f * (i / 3), "");
		}
		plate.BigText = Label("BigText", plateObj, -0.1f, 0f, "").gameObject;
		UIButton choice = Button("ItemButton", plateObj, 0.42f, 0f, plate.ChoiceButton);
		plate.buttonObj = choice.gameObject;
		plate.buttonLabel = Label("ItemButtonLabel", plate.buttonObj, 0.42f, 0f, "");
		// rarertyColor is the same array object as FlameColor, so a change to an element of one
		// shows in the other.
		plate.FlameColor = new Color[] { Color.white, new Color(0.5f, 1f, 0.5f), new Color(0.4f, 0.6f, 1f), new Color(0.8f, 0.4f, 1f), new Color(1f, 0.7f, 0.2f), new Color(1f, 0.3f, 0.3f) };
		plate.rarertyColor = plate.FlameColor;
		plate.textColor = new Color[] { down, buttonColor[1] };
		plate.stateColor = new Color[] { up, down };
		plate.noSaleColor = buttonColor[1];
		plate.blackColor = Color.black;
		plate.noProtectColor = buttonColor[1];
		plate.ProtectColor = Color.white;
		// Instantiate copies the plate as it stands now, before the protect button is added.
		// Collection plates therefore have no protect button, and their itemRockMark stays
		// unassigned. The copy's default "(Clone)" name is replaced.
		GameObject colectionPlateObj = Prefab(Object.Instantiate(plateObj));
		colectionPlateObj.name = "ColectionPlate";
		plate.itemRockMark = Button("ProtectButton", plateObj, 0.3f, 0.1f, plate.ProtectionButton).gameObject;
		// The list plate becomes a template only after the protect button is added, so item-list
		// copies do get the button.
		Prefab(plateObj);

		// 装備画面（チーム画面から開く）
		unitDetealWindow = Obj("UnitDetealWindow", root, 0f, 0f);
		UnitDetealWindow deteal = unitDetealWindow.AddComponent<UnitDetealWindow>();
		GameObject detealScroll = Obj("UnitDetealScroll", unitDetealWindow, 0f, 0f);
		// OpenItemWindow and OpenSkillListWindow find this scroll view with GetComponentInChildren
		// and disable it while a list is open.
		detealScroll.AddComponent<UIScrollView>();
		deteal.nameLabel = Label("UnitName", detealScroll, -0.2f, 0.8f, "");
		deteal.levelLabel = Label("UnitLevel", detealScroll, 0.3f, 0.8f, "");
		deteal.paramLabel = new UILabel[5];
		for (int i = 0; i < 5; i++) {
			// The five stats go in rows from y 0.65 downward, 0.08 apart.
			deteal.paramLabel[i] = Label("UnitParam" + i, detealScroll, 0.2f, 0.65f - 0.08f * i, "");
		}
		deteal.itemLabel = new UILabel[5];
		for (int i = 0; i < 5; i++) {
			// The lambda needs its own copy of the slot. A for loop's i is one variable shared by
			// all iterations, so a lambda capturing i would see 5 after the loop ends.
			int pos = i;
			// The equipment slots go at y 0.2, 0.08, -0.04, -0.16 and -0.28. The label on each
			// slot button is what InstanceDetealPlate fills with an item name.
			deteal.itemLabel[i] = ButtonLabel(Button("OpenItemWindow" + i, detealScroll, 0f, 0.2f - 0.12f * i, () => deteal.OpenItemWindow(pos)));
		}
		deteal.skillLabel = new UILabel[2];
		for (int i = 0; i < 2; i++) {
			int pos = i;
			// Each skill slot gets two buttons: one at x -0.1 that opens the list, and one at x
			// 0.35 that opens the detail.
			deteal.skillLabel[i] = ButtonLabel(Button("OpenSkillListWindow" + i, detealScroll, -0.1f, -0.5f - 0.12f * i, () => deteal.OpenSkillListWindow(pos)));
			Button("OpenSkillDetealWindow" + i, detealScroll, 0.35f, -0.5f - 0.12f * i, () => deteal.OpenSkillDetealWindow(pos));
		}
		Button("CloseDetealWindow", unitDetealWindow, 0f, -0.9f, deteal.CloseDetealWindow);
		mc.unitDetealWindow = unitDetealWindow;

		// チーム
		teamWindow = Obj("TeamWindow", root, 0f, 0f);
		TeamWindow team = teamWindow.AddComponent<TeamWindow>();
		team.gridObj = Obj("TeamGrid", teamWindow, 0f, 0f);
		team.startPlate = Obj("TeamStartPlate", team.gridObj, 0f, 0.6f);
		// A null callback means Button attaches no handler. TeamWindow adds a handler to each copy
		// when it builds the member plates.
		UIButton member = Button("MemberPlate", prefabs, 0f, 0f, null);
		Label("MemberLabel", member.gameObject, 0f, 0f, "");
		team.generatePlate = Prefab(member.gameObject);
		team.unitDetealWindow = deteal;
		Button("CloseTeamWindow", teamWindow, 0f, -0.9f, mc.CloseTeamWindow);
		mc.teamWindow = team;

		// アイテムリスト（売却と装備）と図鑑
		itemWindow = Obj("ItemWindow", root, 0f, 0f);
		ItemWindowControoler items = itemWindow.AddComponent<ItemWindowControoler>();
		colectionWindow = Obj("ColectionWindow", root, 0f, 0f);
		ItemColectionWindowControoler colection = colectionWindow.AddComponent<ItemColectionWindowControoler>();
		// colection can go into this array because ItemColectionWindowControoler is assignable to
		// ItemWindowControoler. Both lists therefore get the same grid, scroll view and
		// start-plate setup.
		foreach (ItemWindowControoler list in new ItemWindowControoler[] { items, colection }) {
			list.gridObj = Obj(list == items ? "ItemList" : "ColectionList", list.gameObject, 0f, 0f);
			list.gridObj.AddComponent<UIScrollView>();
			list.startPlate = Obj(list.gridObj.name + "StartPlate", list.gridObj, 0f, 0.7f);
			// The item list uses the plate that has the protect button. The collection uses the
			// copy made before that button was added.
			list.generatePlate = list == items ? plateObj : colectionPlateObj;
			list.unitDetealWindow = deteal;
		}
		Button("CloseItemWindow", itemWindow, 0f, -0.93f, mc.CloseItemWindow);
		Button("CloseColectionWindow", colectionWindow, 0f, -0.93f, mc.CloseColectionWindow);
		mc.itemWindow = itemWindow;
		mc.itemCollectionControoler = colection;
		shop.itemWindow = items;
		deteal.itemWindow = items;

		// 装備確認：0/1 攻撃 2/3 防御 4/5 HP 8/9 攻撃間隔（変更前/変更後）
		quiteCheckWindow = Obj("QuiteCheckWindow", root, 0f, 0f);
		QuiteCheckWindowControoler quite = quiteCheckWindow.AddComponent<QuiteCheckWindowControoler>();
		quite.titleText = Label("QuiteTitle", quiteCheckWindow, 0f, 0.4f, "");
		quite.text = new UILabel[10];
		for (int i = 0; i < 10; i++) {
			// Even indices go in the left column (x -0.15) and odd indices in the right (x 0.2),
			// one pair per row. For example, i = 5 lands at x 0.2, y 0.05.
			quite.text[i] = Label("QuiteText" + i, quiteCheckWindow, i % 2 == 0 ? -0.15f : 0.2f, 0.25f - 0.1f * (i / 2), "");
		}
		quite.color = new Color[] { up, down, Color.white };
		quite.unitDetealWindow = deteal;
		quite.soundContorooler = sound;
		Button("QuiteYesButton", quiteCheckWindow, -0.2f, -0.3f, quite.YesButton);
		Button("QuiteNoButton", quiteCheckWindow, 0.2f, -0.3f, quite.NoButton);
		deteal.quiteCheckWindow = quite;

		// スキルリスト
		skillListWindow = Obj("SkillListWindow", root, 0f, 0f);
		SkillListWindowControoler skills = skillListWindow.AddComponent<SkillListWindowControoler>();
		skills.gridObj = Obj("SkillList", skillListWindow, 0f, 0f);
		skills.gridObj.AddComponent<UIScrollView>();
		skills.startPlate = Obj("SkillListStartPlate", skills.gridObj, 0f, 0.7f);
		GameObject skillPlateObj = Obj("SkillPlate", prefabs, 0f, 0f);
		SkillListPlate skillPlate = skillPlateObj.AddComponent<SkillListPlate>();
		skillPlate.itemNameLabel = Label("SkillName", skillPlateObj, -0.2f, 0.1f, "");
		skillPlate.quiteUnitLabel = Label("QuiteUnit", skillPlateObj, 0.15f, 0.1f, "");
		skillPlate.skillTextLabel = Label("SkillText", skillPlateObj, -0.1f, 0f, "");
		skillPlate.costLabel = Label("SkillCost", skillPlateObj, -0.3f, -0.1f, "");
		skillPlate.itemIcon = Sprite("SkillIcon", skillPlateObj, -0.45f, 0f, "");
		skillPlate.buttonObj = Button("DisideButton", skillPlateObj, 0.42f, 0f, skillPlate.DisideButton);
		skillPlate.buttonText = Label("DisideButtonLabel", skillPlate.buttonObj.gameObject, 0.42f, 0f, "");
		skillPlate.buttonColor = new Color[] { Color.white, Color.black, buttonColor[1], down };
		skills.generatePlate = Prefab(skillPlateObj);
		// The skill list receives the equipment screen's GameObject, while the team and item lists
		// above receive its component.
		skills.unitDetealWindow = unitDetealWindow;
		skills.noSkillLabel = Label("NoSkillLabel", skillListWindow, 0f, 0.3f, "-").gameObject;
		skills.soundController = sound;
		skills.sortButton = Button("SortButton", skillListWindow, -0.3f, 0.9f, skills.SortButton).gameObject;
		skills.sortText = Label("SortText", skills.sortButton, -0.3f, 0.9f, "");
		// The skill list is given empty tab arrays, so there are no tab buttons.
		skills.tab = new UIButton[0];
		skills.tabText = new UILabel[0];
		skills.color = new Color[] { Color.white, buttonColor[1], Color.black, Color.white };
		Button("CloseSkillList", skillListWindow, 0f, -0.93f, skills.CloseSkillList);
		deteal.skillListWindow = skills;

		// スキルの説明
		skillDetealWindow = Obj("SkillDetealWindow", root, 0f, 0f);
		SkillDetealWindow skillDeteal = skillDetealWindow.AddComponent<SkillDetealWindow>();
		// The detail text label belongs to the equipment screen, which fills it in
		// OpenSkillDetealWindow. The detail window itself only closes.
		deteal.skillDetealText = Label("SkillDetealText", skillDetealWindow, 0f, 0.1f, "");
		Button("CloseSkillDeteal", skillDetealWindow, 0f, -0.2f, skillDeteal.Close);
		deteal.skillDetealWindow = skillDetealWindow;
		deteal.arratWindow = arratWindow;

		// ヘルプ（ページはチュートリアルと同じ窓で送る）
		helpWindow = Obj("HelpWindow", root, 0f, 0f);
		HelpWindow help = helpWindow.AddComponent<HelpWindow>();
		// There are nine help topics, stacked from y 0.7 downward in steps of 0.15, so the last
		// one is at -0.5.
		EventDelegate.Callback[] helpButton = { help.Help0Button, help.Help1Button, help.Help2Button, help.Help3Button, help.Help4Button, help.Help5Button, help.Help6Button, help.Help7Button, help.Help8Button };
		for (int i = 0; i < helpButton.Length; i++) {
			Button("Help" + i + "Button", helpWindow, 0f, 0.7f - 0.15f * i, helpButton[i]);
		}
		Button("CloseHelpWindow", helpWindow, 0f, -0.93f, help.CloseHelpWindow);
		help.helpDetealWindow = Obj("HelpDetealWindow", helpWindow, 0f, 0f);
		// A TyutorealWindow component pages the help text. The title and text labels below are
		// shared between it and the HelpWindow.
		TyutorealWindow helpDeteal = help.helpDetealWindow.AddComponent<TyutorealWindow>();
		help.title = helpDeteal.title = Label("HelpTitle", help.helpDetealWindow, 0f, 0.35f, "");
		help.text = helpDeteal.text = Label("HelpText", help.helpDetealWindow, 0f, 0.1f, "");
		Button("HelpPageButton", help.helpDetealWindow, 0f, 0f, helpDeteal.TyutorealButton);
		helpDeteal.helpWindow = help;
		// The help pager gets no hands or menu buttons. The tutorial window built in BuildBattle
		// gets its hands in LinkWindows.
		helpDeteal.tyutorealHand = new GameObject[0];
		helpDeteal.menuButton = new UIButton[0];
		helpDeteal.menuButtonLabel = new UILabel[0];
		helpDeteal.buttonColor = buttonColor;
		// The page view stays hidden inside the help window until a topic is chosen.
		help.helpDetealWindow.SetActive(false);
		mc.helpWindow = helpWindow;

		// フロア入力
		floorInputWindow = Obj("FloorInputWindow", root, 0f, 0f);
		Obj("FloorInput", floorInputWindow, 0f, 0.2f).AddComponent<UIInput>();
		Button("ChangeFloor", floorInputWindow, -0.2f, 0f, mc.ChangeFloor);
		Button("RetrunFloor", floorInputWindow, 0.2f, 0f, mc.RetrunFloor);
		Button("CloseInputFloorWindow", floorInputWindow, 0f, -0.2f, mc.CloseInputFloorWindow);
		mc.floorInputWindow = floorInputWindow;

		// Each window is hidden only after all of its wiring is done. Objects stay active while
		// being built, so components added to them run Awake as they are added.
		foreach (GameObject window in new GameObject[] { yesNoWindow, arratWindow, mainerWindow, unitDetealWindow, teamWindow, itemWindow, colectionWindow, quiteCheckWindow, skillListWindow, skillDetealWindow, helpWindow, floorInputWindow }) {
			window.SetActive(false);
		}
	}

	/// <summary>The battle part's objects for the windows (after BuildBattle).</summary>
	static void LinkWindows() {
		// Needs BuildWindows and BuildBattle to have run: the components come from the former, and
		// gameControoler, battleVeiwScrool and tyutorealWindow from the latter.
		MainControoler mc = mainControoler.GetComponent<MainControoler>();
		UIScrollView scroll = battleVeiwScrool.GetComponent<UIScrollView>();
		mc.gameControoler = gameControoler;
		mc.battleVeiwScrool = scroll;
		mc.tyutorealWindow = tyutorealWindow;
		yesNoWindow.GetComponent<YesNoWindowControoler>().battleVeiwScrool = scroll;
		ArratWindow arrat = arratWindow.GetComponent<ArratWindow>();
		arrat.gameControoler = gameControoler;
		arrat.battleVeiwScrool = scroll;
		arrat.tyutorealWindow = tyutorealWindow;
		mainerWindow.GetComponent<MainerWindow>().gameControoler = gameControoler;
		gameControoler.yesNoWindow = yesNoWindow;
		gameControoler.magicEffectObj = magicEffectObj;
		gameControoler.effectTime = mainerWindow.GetComponent<MainerWindow>().effectTime;
		// This replaces the tutorial window's hands with the menu hand and the team hand made in
		// BuildWindows.
		tyutorealWindow.GetComponent<TyutorealWindow>().tyutorealHand = new GameObject[] { menuHand, teamHand };
	}

	/// <summary>Slides go up from below the screen to where it stands (TweenPosition, world space).</summary>
	static GameObject Slide(GameObject go) {
		// The tween is created disabled and lasts 0.4 s. Its end point is read from
		// transform.position, which is in world space, hence worldSpace = true. For example,
		// SubMenu at y -0.75 slides from -1.35.
		TweenPosition tween = Tween<TweenPosition>(go, 0.4f);
		tween.worldSpace = true;
		tween.to = go.transform.position;
		tween.from = tween.to - new Vector3(0f, 0.6f, 0f);
		return go;
	}
}
