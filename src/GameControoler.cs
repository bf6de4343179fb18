/*
 * Starts and runs the Main scene. Start fills missing save keys with defaults, or sends control to
 * the Event scene when a story is pending. Otherwise it copies the save into GlobalParam, builds
 * the player rows of BattleData and lays out the floor and under plates around the battle plate.
 * Update sends StartBattle two frames after Start, reloads Main when another part sets
 * nextMasterStep to FLOORADD, and counts down the chest-rate effect. Other parts share state
 * through GlobalParam and PlayerPrefs, and they call in to show item and gold-rush notices, to
 * recount miner floors or to put chests on floor plates.
 */
using UnityEngine;
using System;

/// <summary>
/// Mainシーンの本体。起動時にセーブを読み込み、バトル・階層プレート・採掘を動かし始める。
/// フロア制圧、フロア移動、ダンジョン切り替えはグローバルを設定してMainを読み直す。
/// </summary>
public class GameControoler : MonoBehaviour {

	public SoundController soundControoler;
	//フェード用の黒幕（TweenAlpha）
	public GameObject blackSeet;
	public GameObject yesNoWindow;
	public GameObject tyutorealWindow;
	//階層プレート（FloorControoler）。階層が足りない分はnull
	public GameObject[] stackObj;
	//バトルの下の2枚（AnderFloorControoler + UIPanel）
	public GameObject[] anderObj;
	public GameObject TopObj;
	//バトルプレート（BattleControler + BattleViwe + UIPanel）
	public GameObject obj;
	//ギフトのNEWバッジ
	public GameObject bageObj;
	//宝箱出現率UPの開始時刻（Ticks）
	public long oldTime;

	//1Fにあたる位置（プレートの基準）
	public GameObject startPlate;
	//プレートに出す宝箱のプレハブ
	public GameObject torejyarBox;
	public UILabel goldLabel;
	public UILabel daiyaLabel;
	//アイテム獲得とゴールドラッシュのお知らせ
	public UILabel itemLabel;
	public UILabel cristalBustLabel;
	//宝箱出現率UPの表示（MainerWindowと同じもの）
	public GameObject magicEffectObj;
	public UILabel effectTime;

	float plateMargin = 0.49f;
	//バトル開始までのフレーム数
	int battleStartCount;

	void Start () {
		//端末の言語：日本語なら0、それ以外は英語
		GlobalParam.langage = Application.systemLanguage == SystemLanguage.Japanese ? 0 : 1;
		//初回起動：セーブに無いものだけ初期値を入れる（主人公はパーティの0番、最初の剣と鎧は発見済みで在庫なし）
		string[] keys = {"EnemyNum","MagicEffect","MaxMainer","unitLevel0","skill0_0","skill0_1","UnitItem0_0","UnitItem0_1","UnitItem0_2","UnitItem0_3","UnitItem0_4","HaveItem0","HaveItem266"};
		// values[i] belongs to keys[i], so the two arrays must keep the same length and order. For
		// example, UnitItem0_1 starts at 266, the same id as HaveItem266.
		int[] values = {1,-1,1,1,UnitData.UnitDatas[0,19],-1,0,266,-1,-1,-1,0,0};
		for(int i=0;i<keys.Length;i++){
			if(!PlayerPrefs.HasKey(keys[i])){
				PlayerPrefs.SetInt(keys[i],values[i]);
			}
		}
		if(!PlayerPrefs.HasKey("HaveGold")){
			PlayerPrefs.SetString("HaveGold","0");
		}
		// The defaults are written to disk before either LoadLevel below, so they persist even
		// when Start leaves early for the Event scene.
		PlayerPrefs.Save();

		//オープニングがまだなら物語から
		if(!PlayerPrefs.HasKey("OpningEvenEndFlg")){
			GlobalParam.storyMissonID = 0;
			Application.LoadLevel("Event");
			return;
		}
		//途中で終わった物語があればその続きから
		if(PlayerPrefs.GetInt("NextEventID") > 0){
			GlobalParam.storyMissonID = PlayerPrefs.GetInt("NextEventID");
			Application.LoadLevel("Event");
			return;
		}

		//セーブから読み込み
		GlobalParam.getMainerGold = UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold"),1];
		// For example, a MainerSpeed level of 3 gives a mainerSpeed of 0.6.
		GlobalParam.mainerSpeed = PlayerPrefs.GetInt("MainerSpeed") * 0.2f;
		GlobalParam.maxStamina = UnitData.StaminaData[PlayerPrefs.GetInt("StaminaLevel"),1];
		GlobalParam.mainerNum = PlayerPrefs.GetInt("MaxMainer");
		GlobalParam.SPDansionFlg = PlayerPrefs.GetInt("PraimalyDungeon") > 0;
		int clearID = PlayerPrefs.GetInt("ClearMissionID");
		if(GlobalParam.SPDansionFlg){
			clearID = PlayerPrefs.GetInt("ClearSPDungeonID");
		}
		//起動して最初のMainだけ：所持金と、制圧済みの次のフロア（通常は150まで）
		if(GlobalParam.floorCount == 0){
			GlobalParam.haveGold = long.Parse(PlayerPrefs.GetString("HaveGold"));
			GlobalParam.haveDaiya = PlayerPrefs.GetInt("HaveDaiya");
			GlobalParam.floorCount = clearID + 1;
			if(!GlobalParam.SPDansionFlg && GlobalParam.floorCount > 150){
				GlobalParam.floorCount = 150;
			}
			GlobalParam.stamina = GlobalParam.maxStamina;
		}
		//制圧済みのフロアなら探索のみ
		GlobalParam.retrunFlg = GlobalParam.floorCount <= clearID;
		GlobalParam.cost = 0;
		//宝箱出現率UPが続いていれば残り時間から再開
		GlobalParam.magicEffect = PlayerPrefs.GetInt("MagicEffect");
		if(GlobalParam.magicEffect == 1){
			// The start time is stored as a string of DateTime Ticks, and Update measures the 60 s
			// from it.
			oldTime = long.Parse(PlayerPrefs.GetString("MagicEffectTime"));
			magicEffectObj.SetActive(true);
		}
		GlobalParam.lowEffectFlg = PlayerPrefs.GetInt("lowEffectFlg") == 1;
		GlobalParam.HPShowFlg = PlayerPrefs.GetInt("HPShowFlg") == 1;
		//ウインドウのロックを解除
		GlobalParam.BattleViewNotActveFlg = false;
		GlobalParam.WindowOpenFlg = false;
		GlobalParam.WindowOpenCount = 0;
		GlobalParam.tyutorealOpenFlg = false;

		RefleshBattleData(true);
		BattleFanction.Instance();
		SkillMaster.InstanceData();

		//階層プレート：バトルの上に下の階から積む（SPは下に）
		float sign = 1;
		if(GlobalParam.SPDansionFlg){
			sign = -1;
		}
		Vector3 pos = obj.transform.position;
		// With floorCount 10, startPlate sits 4.9 above the battle plate, or 4.9 below it in the
		// SP dungeon.
		startPlate.transform.position = new Vector3(pos.x, pos.y + sign * plateMargin * GlobalParam.floorCount, pos.z);
		for(int i=0;i<stackObj.Length;i++){
			FloorControoler floor = stackObj[i].GetComponent<FloorControoler>();
			// With floorCount 3, plates 0 to 2 show floors 2, 1 and 0. Plates 3 to 11 are
			// destroyed and set to null, and every later loop skips the nulls.
			if(GlobalParam.floorCount - 1 - i < 0){
				Destroy(stackObj[i]);
				stackObj[i] = null;
				continue;
			}
			floor.SetDefaltPos();
			floor.nowFloor = GlobalParam.floorCount - 1 - i;
			floor.nowPos = floor.nowFloor;
			// This works out to the battle's y plus sign·0.49·(i+1), so plate 0 sits one margin
			// above the battle plate, plate 1 sits two margins above it, and so on.
			floor.transform.position = new Vector3(pos.x, startPlate.transform.position.y - sign * plateMargin * floor.nowPos, pos.z);
			//制圧したばかりのフロアにはマイナーが登場する
			floor.StartMainFlg = GlobalParam.restartFlg && i == 0;
		}
		// restartFlg is cleared after use so that a later reload of Main does not bring the miner
		// back in.
		GlobalParam.restartFlg = false;
		// InstanceFloor runs in a second pass, after every plate has its position and nowFloor.
		for(int i=0;i<stackObj.Length;i++){
			if(stackObj[i] != null){
				stackObj[i].GetComponent<FloorControoler>().InstanceFloor();
			}
		}
		for(int i=0;i<anderObj.Length;i++){
			// Under plate 0 sits 0.49 below the battle and plate 1 sits 0.98 below it; in the SP
			// dungeon both are above it.
			anderObj[i].transform.position = new Vector3(pos.x, pos.y - sign * plateMargin * (i + 1), pos.z);
			anderObj[i].SendMessage("InstanceFloor");
		}

		//バトル：Startより前に位置を決め、Startの次のフレームで開始する
		obj.SetActive(true);
		obj.SendMessage("InstancePos");
		// Update lowers the count to 1 on the first frame and to 0 on the second, and it sends
		// StartBattle then.
		battleStartCount = 2;

		// While tutorial 0 is unseen, the battle view is locked and nextStep stays unset, so the
		// tutorial window has to move things on.
		if(PlayerPrefs.GetInt("TrainingTyutorealFlg0") == 0){
			tyutorealWindow.SetActive(true);
			tyutorealWindow.GetComponent<TyutorealWindow>().ShowTyutoreal(0);
			GlobalParam.BattleViewNotActveFlg = true;
		}else{
			GlobalParam.nextStep = GlobalParam.STEP.BATTLESTANDY;
		}
		if(PlayerPrefs.GetInt("StanbyGetDaiyaPoint") > 0){
			ShowBage();
		}
	}

	void Update () {
		if(battleStartCount > 0){
			battleStartCount--;
			if(battleStartCount == 0){
				obj.SendMessage("StartBattle");
			}
		}
		//フロア制圧：保存して次のフロアでMainを読み直す
		if(GlobalParam.nextMasterStep == GlobalParam.STEP.FLOORADD){
			// The step is reset before the reload, and the return skips the rest of this frame.
			GlobalParam.nextMasterStep = GlobalParam.STEP.NONE;
			SaveGold();
			Application.LoadLevel("Main");
			return;
		}
		//宝箱出現率UPは60秒
		if(GlobalParam.magicEffect == 1){
			// This is the remaining whole seconds. For example, 15 s after oldTime gives 45, shown
			// as 00:45. The display reads 01:00 only within the first second.
			long time = 60 - (DateTime.Now.Ticks - oldTime) / TimeSpan.TicksPerSecond;
			if(time > 0){
				effectTime.text = (time / 60).ToString("00") + ":" + (time % 60).ToString("00");
			}else{
				// −1 is the same "off" value that Start writes as the default.
				GlobalParam.magicEffect = -1;
				PlayerPrefs.SetInt("MagicEffect",-1);
				magicEffectObj.SetActive(false);
			}
		}
		//採掘のチュートリアルの後、340Gでレベルアップのチュートリアル
		if(PlayerPrefs.GetInt("TrainingTyutorealFlg2") == 1 && PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 0
		   && GlobalParam.haveGold >= 340 && !GlobalParam.BattleViewNotActveFlg){
			tyutorealWindow.SetActive(true);
			tyutorealWindow.GetComponent<TyutorealWindow>().ShowTyutoreal(4);
			GlobalParam.BattleViewNotActveFlg = true;
			// The flag is saved as 1 so this tutorial opens only once.
			PlayerPrefs.SetInt("TrainingTyutorealFlg3",1);
		}
		goldLabel.text = GlobalParam.haveGold + "G";
		daiyaLabel.text = GlobalParam.haveDaiya + "";
	}

	void OnApplicationPause(bool pauseFlg){
		if(pauseFlg){
			// Gold and diamonds are saved on pause, on quit and before a floor reload. Nothing
			// else is written here.
			SaveGold();
		}
	}

	void OnApplicationQuit(){
		SaveGold();
	}

	void SaveGold(){
		// Gold is a long and PlayerPrefs.SetInt takes only an int, so gold is stored as a string
		// and long.Parse reads it back in Start.
		PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());
		PlayerPrefs.SetInt("HaveDaiya",GlobalParam.haveDaiya);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 見つけたアイテム名をしばらく表示する（初めてならNEW）。アイテムはもう保存・売却済み
	/// </summary>
	public void GetItemShow(int itemID, bool newFlg){
		string newText = "";
		if(newFlg){
			newText = "NEW ";
		}
		if(GlobalParam.langage == 0){
			itemLabel.text = newText + ItemData.ItemNameJp[itemID] + "を入手";
		}else{
			itemLabel.text = newText + "Got " + ItemData.ItemNameEn[itemID];
		}
		itemLabel.gameObject.SetActive(true);
		// Cancelling first restarts the 2 s timer, so a second item shown quickly still stays up
		// for the full 2 s.
		CancelInvoke("HideItemLabel");
		Invoke("HideItemLabel",2f);
	}

	void HideItemLabel(){
		itemLabel.gameObject.SetActive(false);
	}

	public void ShowBage(){
		bageObj.SetActive(true);
	}

	public void ShowCristalBustText(int floor){
		if(GlobalParam.langage == 0){
			cristalBustLabel.text = floor + "Fでゴールドラッシュ発生";
		}else{
			cristalBustLabel.text = "Gold rush on " + floor + "F.";
		}
		cristalBustLabel.gameObject.SetActive(true);
		CancelInvoke("HideCristalBustLabel");
		Invoke("HideCristalBustLabel",3f);
	}

	void HideCristalBustLabel(){
		cristalBustLabel.gameObject.SetActive(false);
	}

	/// <summary>
	/// activeTopFloorを数え直す：下から10階のうち、マイナーがいてプレートに出ていない階の数（MainerManergerが採掘する）
	/// </summary>
	public void SerchMainerActiveFlg(){
		int count = 0;
		// At most min(10, MaxMainer) floors below floorCount are checked. For example, floorCount
		// 20 with MaxMainer 3 checks floors 19, 18 and 17, and counts those that no plate's
		// nowFloor shows.
		for(int floor = GlobalParam.floorCount - 1; floor >= 0 && GlobalParam.floorCount - floor <= 10 && GlobalParam.floorCount - floor <= PlayerPrefs.GetInt("MaxMainer"); floor--){
			bool showFlg = false;
			for(int i=0;i<stackObj.Length;i++){
				if(stackObj[i] != null && stackObj[i].GetComponent<FloorControoler>().nowFloor == floor){
					showFlg = true;
				}
			}
			if(!showFlg){
				count++;
			}
		}
		GlobalParam.activeTopFloor = count;
	}

	/// <summary>
	/// BattleDataのプレイヤー行をパーティから作り直す。startFlgなら確保から、違えば今のHPを引き継ぐ
	/// </summary>
	public void RefleshBattleData(bool startFlg){
		if(startFlg){
			GlobalParam.BattleData = new int[11,13];
		}
		for(int i=0;i<GlobalParam.playerPartyNum;i++){
			// The old current HP is kept before the row is rebuilt at full HP. The lower of the
			// two wins: with an old 30 and a new full 50, HP stays 30.
			int hp = GlobalParam.BattleData[i,3];
			AddActiveUnitStatsu(i);
			if(!startFlg && hp < GlobalParam.BattleData[i,3]){
				GlobalParam.BattleData[i,3] = hp;
			}
		}
	}

	/// <summary>
	/// パーティのindexID番の行を満タンで作る。空きは-1でHP0
	/// </summary>
	public void AddActiveUnitStatsu(int indexID){
		int unitID = GetState.GetMissionMember()[indexID];
		// An empty slot keeps the all-zero array, so its stats and both HP columns become 0.
		int[] param = new int[5];
		if(unitID != -1){
			param = GetState.GetUnitParam(false,-1,-1,PlayerPrefs.GetInt("unitLevel" + unitID),true,unitID,indexID);
		}
		GlobalParam.BattleData[indexID,0] = unitID;
		GlobalParam.BattleData[indexID,1] = param[0];
		GlobalParam.BattleData[indexID,2] = param[1];
		GlobalParam.BattleData[indexID,3] = param[2];
		// Column 6 takes the attack interval, and columns 4 and 5 are left as they were. Column 3
		// (current HP) and column 12 (max HP) both start at param[2].
		GlobalParam.BattleData[indexID,6] = param[4];
		GlobalParam.BattleData[indexID,7] = PlayerPrefs.GetInt("skill" + indexID + "_0");
		GlobalParam.BattleData[indexID,8] = PlayerPrefs.GetInt("skill" + indexID + "_1");
		GlobalParam.BattleData[indexID,9] = -1;
		GlobalParam.BattleData[indexID,10] = -1;
		//通常攻撃のエフェクト
		if(unitID != -1){
			GlobalParam.BattleData[indexID,11] = UnitData.UnitDatas[unitID,13];
		}
		GlobalParam.BattleData[indexID,12] = param[2];
	}

	/// <summary>
	/// フロアのプレートに宝箱を出す（BattleViwe.TorejyarBoxShowのプレート版）
	/// </summary>
	public void CheckTorejyarShow(int rank, int itemID, bool dropFlg, int floor, bool newFlg){
		// Every plate whose nowFloor equals floor gets a chest. If no plate shows that floor,
		// nothing is created.
		for(int i=0;i<stackObj.Length;i++){
			if(stackObj[i] != null && stackObj[i].GetComponent<FloorControoler>().nowFloor == floor){
				GameObject box = Instantiate(torejyarBox);
				box.transform.position = stackObj[i].GetComponent<FloorControoler>().RockObj.transform.position;
				box.transform.parent = stackObj[i].transform;
				box.transform.localScale = new Vector3(1,1,1);
				box.GetComponent<TorejyarBox>().dropRearity = rank;
				box.GetComponent<TorejyarBox>().itemID = itemID;
				box.GetComponent<TorejyarBox>().gameControoler = this;
				// InstanceTrejyrBox is called last, after rank, item and controller have been set
				// on the box.
				box.GetComponent<TorejyarBox>().InstanceTrejyrBox(dropFlg,newFlg);
			}
		}
	}
}
