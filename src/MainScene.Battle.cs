/*
 * Builds the Main scene's battle objects and connects them to GameControoler fields. It first
 * creates templates under BattlePrefabs (coin, chest with item icon, popup texts, hit effects),
 * and then the objects that use them. It relies on root, soundObj and atlas being set before it
 * runs. The static fields let other parts of MainScene reach the controller, the battle plate, the
 * scroll view and the tutorial window.
 */
using UnityEngine;

/// <summary>
/// The Main scene's battle part: GameControoler (with MainerManerger), the battle plate with its ten fighters, HUD and
/// prefabs, the floor plates and the two under plates in the scroll view, the tutorial window, the HUD counters and
/// notices. GameControoler.Start places the plates and starts the battle, which is built inactive for it.
/// </summary>
public partial class MainScene {
	public static GameControoler gameControoler;
	public static GameObject battleObj, battleVeiwScrool, tyutorealWindow;

	static void BuildBattle() {
		// The battle view, every floor plate and both under plates share this one colour array.
		Color[] bgColor = { Color.white, new Color(0.8f, 0.7f, 0.6f), new Color(0.6f, 0.5f, 0.7f) };
		GameObject prefabs = Obj("BattlePrefabs", root, 0f, 0f);

		// 本体
		GameObject game = Obj("GameControoler", root, 0f, 0f);
		game.tag = "GameControoler";
		gameControoler = game.AddComponent<GameControoler>();
		game.AddComponent<MainerManerger>();
		gameControoler.soundControoler = soundObj.GetComponent<SoundController>();

		// プレハブ：金貨と宝箱（アイテムアイコン付き）
		UISprite coin = Sprite("GoldCoin", prefabs, 0f, 0f, "gold");
		coin.gameObject.AddComponent<GoldCoin>();
		// The coin's rotation tween is enabled, so the coin spins.
		Tween<TweenRotation>(coin.gameObject, 0.55f).enabled = true;
		coin.gameObject.AddComponent<Rigidbody2D>();
		Prefab(coin.gameObject);
		UISprite box = Sprite("TorejyarBox", prefabs, 0f, 0f, "TorejyarBox-0");
		TorejyarBox torejyar = box.gameObject.AddComponent<TorejyarBox>();
		Tween<TweenPosition>(box.gameObject, 1f);
		UISprite icon = Sprite("GetItemIcon", prefabs, 0f, 0f, "");
		icon.gameObject.AddComponent<DropItemMove>();
		// The icon template goes to the chest template, and the chest template is what
		// GameControoler instantiates on floor plates.
		torejyar.getItemIcon = Prefab(icon.gameObject);
		gameControoler.torejyarBox = Prefab(box.gameObject);

		// 階層プレートのスクロールビュー
		battleVeiwScrool = Obj("battleVeiwScrool", root, 0f, 0f);
		battleVeiwScrool.AddComponent<UIScrollView>();
		gameControoler.startPlate = Obj("StartPlate", battleVeiwScrool, 0f, 0f);
		gameControoler.TopObj = Sprite("TopObj", battleVeiwScrool, 0f, 0f, "top").gameObject;

		// バトル（GameControolerのStartで動かす）
		battleObj = gameControoler.obj = Obj("Battle", battleVeiwScrool, 0f, -0.45f);
		battleObj.SetActive(false);
		battleObj.tag = "BattleControoler";
		battleObj.AddComponent<UIPanel>();
		BattleControler battle = battleObj.AddComponent<BattleControler>();
		BattleViwe view = battleObj.AddComponent<BattleViwe>();
		battle.gameControoler = gameControoler;
		view.battleControoler = battle;
		view.UIPanel = battleObj;
		view.backSprite = Obj("BattleBack", battleObj, 0f, -0.45f).AddComponent<UITexture>();
		view.backSpriteButton = Button("AttackButton", battleObj, 0f, -0.45f, battle.AttackButton);
		view.bgColor = bgColor;
		battle.tyutorealHand = Sprite("AttackHand", battleObj, 0.25f, -0.55f, "hand").gameObject;
		battle.tyutorealHand.SetActive(false);
		view.floorText = Label("BattleFloorText", battleObj, -0.45f, -0.25f, "");
		view.SubText = Label("SubText", battleObj, -0.2f, -0.25f, "");
		// The sub text fades back and forth between alpha 1 and 0.3.
		TweenAlpha blink = Tween<TweenAlpha>(view.SubText.gameObject, 1f);
		blink.from = 1f;
		blink.to = 0.3f;
		blink.style = UITweener.Style.PingPong;
		view.costBar = Bar("CostBar", battleObj, 0.2f, -0.25f);
		view.costParLabel = Label("CostParLabel", battleObj, 0.45f, -0.25f, "");
		view.staminaBar = Bar("StaminaBar", battleObj, 0.2f, -0.32f);
		TweenColor flash = Tween<TweenColor>(view.staminaBar.gameObject, 0.5f);
		flash.to = new Color(1f, 0.2f, 0.2f);
		flash.style = UITweener.Style.PingPong;
		view.staminaLabel = Label("StaminaLabel", battleObj, -0.2f, -0.32f, "");
		UILabel gameText = Label("GameText", battleObj, 0f, -0.45f, "");
		Tween<TweenScale>(gameText.gameObject, 0.3f).from = Vector3.zero;
		view.GameText = gameText.gameObject;
		view.GameText.SetActive(false);
		view.textColor = new Color[] { Color.white, new Color(1f, 0.8f, 0f) };
		view.gametextDurationTime = new float[] { 0.3f, 1.5f, 0.3f };
		view.healTextColor = new Color(0.3f, 1f, 0.3f);

		// ポップアップとエフェクトのプレハブ
		view.DamageText = Prefab(Label("DamageText", prefabs, 0f, 0f, "").gameObject);
		UILabel heal = Label("HealText", prefabs, 0f, 0f, "");
		Tween<TweenPosition>(heal.gameObject, 0.95f);
		heal.gameObject.AddComponent<HealText>();
		view.HealText = Prefab(heal.gameObject);
		view.skillText = Prefab(Label("SkillText", prefabs, 0f, 0f, "").gameObject);
		UILabel state = Label("StateText", prefabs, 0f, 0f, "");
		state.gameObject.AddComponent<DamageText>();
		// The copy Prefab returns is not kept. Each character points at the state label itself
		// through stateTextLabel.
		Prefab(state.gameObject);
		view.HitEff = new GameObject[SkillData.EffectData.GetLength(0)];
		for (int i = 0; i < view.HitEff.Length; i++) {
			// There is one hit effect per row of EffectData, and each uses the sprite effect_
			// followed by its row number.
			view.HitEff[i] = Sprite("HitEff" + i, prefabs, 0f, 0f, "effect_" + i).gameObject;
			view.HitEff[i].AddComponent<DellEffect>();
			Prefab(view.HitEff[i]);
		}
		view.goldObj = coin.gameObject;
		view.torejarBox = box.gameObject;

		// 味方5人（右）と敵5体（左）
		Color[] stateColor = new Color[14];
		for (int i = 0; i < stateColor.Length; i++) {
			// Indices whose remainder by 4 is 0 or 1 get yellow and the rest get blue: 0 and 1
			// yellow, 2 and 3 blue, 4 and 5 yellow, and so on.
			stateColor[i] = i % 4 < 2 ? new Color(1f, 1f, 0.5f) : new Color(0.6f, 0.6f, 1f);
		}
		battle.playerObj = new GameObject[GlobalParam.playerPartyNum];
		battle.enemyObj = new GameObject[5];
		// Players fill charaSprite first and enemies follow them, and indexID is the index into
		// this array.
		view.charaSprite = new SpriteControolor[battle.playerObj.Length + battle.enemyObj.Length];
		for (int i = 0; i < view.charaSprite.Length; i++) {
			bool enemy = i >= battle.playerObj.Length;
			int slot = enemy ? i - battle.playerObj.Length : i;
			// Player slot 0 is at x 0.12 and slot 4 is at 0.48, mirrored to −0.12 and −0.48 for
			// enemies. Even slots sit at y −0.62 and odd slots at −0.67.
			float x = enemy ? -0.12f - 0.09f * slot : 0.12f + 0.09f * slot;
			float y = -0.62f - 0.05f * (slot % 2);
			string name = (enemy ? "Enemy" : "Player") + slot;
			SpriteControolor chara = Sprite(name, battleObj, x, y, "").gameObject.AddComponent<SpriteControolor>();
			chara.EnemyFlg = enemy;
			chara.battleViwe = view;
			chara.indexID = i;
			// Slots 0 and 1 get formationPos 0, and slots 2 to 4 get 1.
			chara.formationPos = slot < 2 ? 0 : 1;
			chara.atlas = atlas;
			chara.HPBar = Bar(name + "HP", chara.gameObject, x, y + 0.1f);
			chara.HPBar.gameObject.SetActive(false);
			chara.batSprite = chara.HPBar.GetComponent<UISprite>();
			chara.stateTextLabel = state.gameObject;
			chara.missTextColor = new Color(0.7f, 0.7f, 0.7f);
			chara.textColor = stateColor;
			chara.stateObj = new GameObject[4];
			for (int s = 0; s < chara.stateObj.Length; s++) {
				// The four state icons sit 0.13 above the character at x offsets −0.03, −0.01,
				// 0.01 and 0.03.
				chara.stateObj[s] = Sprite(name + "State" + s, chara.gameObject, x - 0.03f + 0.02f * s, y + 0.13f, "").gameObject;
				chara.stateObj[s].SetActive(false);
			}
			if (enemy) {
				UISprite dead = Sprite(name + "Dead", battleObj, x, y, "");
				dead.gameObject.AddComponent<DeadEnemy>().atlas = atlas;
				TweenScale fade = Tween<TweenScale>(dead.gameObject, 1f);
				fade.to = Vector3.zero;
				chara.deadEnemyTexture = dead.gameObject;
				chara.deadEnemyTexture.SetActive(false);
				chara.SPEnemyLabel = Label(name + "EscapeLabel", battleObj, x, y + 0.2f, "");
				chara.SPEnemyLabel.gameObject.SetActive(false);
				battle.enemyObj[slot] = chara.gameObject;
			} else {
				battle.playerObj[slot] = chara.gameObject;
			}
			view.charaSprite[i] = chara;
		}

		// 階層プレート（ボタン名 MainerClick0..）
		gameControoler.stackObj = new GameObject[12];
		for (int i = 0; i < gameControoler.stackObj.Length; i++) {
			GameObject plate = Obj("Floor" + i, battleVeiwScrool, 0f, 0f);
			FloorControoler floor = plate.AddComponent<FloorControoler>();
			floor.gameControoler = gameControoler;
			floor.startPlate = gameControoler.startPlate;
			floor.backSprite = Obj("FloorBack" + i, plate, 0f, 0f).AddComponent<UITexture>();
			// Each plate's click goes to its own FloorControoler.MainerClick.
			floor.backSpriteButton = Button("MainerClick" + i, plate, 0f, 0f, floor.MainerClick);
			floor.bgColor = bgColor;
			floor.floorLabel = Label("FloorLabel" + i, plate, 0.45f, 0.15f, "");
			floor.gameText = Label("MainerText" + i, plate, 0f, 0f, "");
			floor.gameText.gameObject.SetActive(false);
			floor.charaSprite = Sprite("Mainer" + i, plate, 0.05f, -0.1f, "mainer");
			UISprite rock = Sprite("Rock" + i, plate, -0.2f, -0.1f, "rock");
			// The rock pulses between its own colour and gold.
			Tween<TweenColor>(rock.gameObject, 1f).to = new Color(1f, 0.85f, 0.2f);
			rock.GetComponent<TweenColor>().style = UITweener.Style.PingPong;
			floor.RockObj = rock.gameObject;
			floor.goldObj = coin.gameObject;
			floor.tyutorealHand = Sprite("MainerHand" + i, plate, 0.1f, -0.05f, "hand").gameObject;
			floor.tyutorealHand.SetActive(false);
			gameControoler.stackObj[i] = plate;
		}

		// バトルの下の2枚
		gameControoler.anderObj = new GameObject[2];
		for (int i = 0; i < gameControoler.anderObj.Length; i++) {
			GameObject ander = Obj("AnderFloor" + i, battleVeiwScrool, 0f, 0f);
			ander.AddComponent<UIPanel>();
			AnderFloorControoler under = ander.AddComponent<AnderFloorControoler>();
			under.backSprite = Obj("AnderBack" + i, ander, 0f, 0f).AddComponent<UITexture>();
			under.floorText = Label("AnderFloorText" + i, ander, 0.45f, 0.15f, "");
			// Under plate 0 gets 1 for both fields and under plate 1 gets 2.
			under.plusCount = under.pulusFloor = i + 1;
			under.bossObj = Sprite("AnderBoss" + i, ander, 0f, 0f, "boss").gameObject;
			under.bgColor = bgColor;
			gameControoler.anderObj[i] = ander;
		}

		// 画面上の表示：所持金・ダイヤ、お知らせ、バッジ、フェード
		gameControoler.goldLabel = Label("GoldLabel", root, -0.3f, 0.94f, "");
		gameControoler.daiyaLabel = Label("DaiyaLabel", root, 0.15f, 0.94f, "");
		gameControoler.itemLabel = Label("ItemGetLabel", root, 0f, 0.8f, "");
		gameControoler.itemLabel.gameObject.SetActive(false);
		gameControoler.cristalBustLabel = Label("CristalBustLabel", root, 0f, 0.72f, "");
		gameControoler.cristalBustLabel.gameObject.SetActive(false);
		gameControoler.bageObj = Sprite("Bage", root, -0.4f, -0.85f, "bage").gameObject;
		gameControoler.bageObj.SetActive(false);
		// The black sheet's tween is enabled, so the scene opens black and fades to alpha 0 over
		// 0.5 s.
		UISprite black = Sprite("BlackSeet", root, 0f, 0f, "black");
		black.color = Color.black;
		TweenAlpha fadeIn = Tween<TweenAlpha>(black.gameObject, 0.5f);
		fadeIn.to = 0f;
		fadeIn.enabled = true;
		gameControoler.blackSeet = black.gameObject;

		// チュートリアル
		tyutorealWindow = gameControoler.tyutorealWindow = Obj("TyutorealWindow", root, 0f, 0f);
		TyutorealWindow tyutoreal = tyutorealWindow.AddComponent<TyutorealWindow>();
		tyutoreal.title = Label("TyutorealTitle", tyutorealWindow, 0f, 0.35f, "");
		tyutoreal.text = Label("TyutorealText", tyutorealWindow, 0f, 0.1f, "");
		Button("TyutorealButton", tyutorealWindow, 0f, 0f, tyutoreal.TyutorealButton);
		tyutoreal.tyutorealHand = new GameObject[2];
		// The menu button arrays are empty, so this window has no menu buttons to colour.
		tyutoreal.menuButton = new UIButton[0];
		tyutoreal.menuButtonLabel = new UILabel[0];
		tyutoreal.buttonColor = new Color[] { Color.white, new Color(0.5f, 0.5f, 0.5f) };
		// The window stays hidden until GameControoler activates it to show a tutorial.
		tyutorealWindow.SetActive(false);
	}
}
