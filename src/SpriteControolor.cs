/*
 * Runs one battle unit's sprite, either an ally or an enemy depending on EnemyFlg. InstancesPrite
 * sets up the sprite, HP bar and skill cooldowns, then starts two looping coroutines.
 * UpdateFanction ticks every 0.02 s to time automatic attacks, play lunges and shakes, animate the
 * HP bar, refill a reviving ally and slide a new enemy in. StateCheck ticks every 0.1 s to apply
 * poison and expire timed states. All battle numbers live in GlobalParam arrays shared with other
 * classes, row indexID. Deaths go through DeadAction, which respawns an enemy later or starts an
 * ally's revive, and then through ResetCharaData.
 */
using UnityEngine;
using System.Collections;

public class SpriteControolor : MonoBehaviour {
	//他クラスから参照するフィールド値
	private UISprite	charaSprite; 			//スプライト取得オブジェクト
	/// <summary>
	/// Selects the side: it sets the lunge and shake direction, which lookup tables ChoiceSprite
	/// uses, and the side flag passed to BattleFanction.TargetChoice.
	/// </summary>
	public	bool		EnemyFlg;				//エネミーフラグ
	public	BattleViwe	battleViwe;				//バトレイ呼び出しオブジェクト
	/// <summary>
	/// Set only by Restart for a dead ally; while both this and deadFlg are true, UpdateFanction
	/// adds DeadRecoverTime to the HP bar on each tick until the bar reaches 1.
	/// </summary>
	private bool		restartFlg;				//再起動フラグ
	/// <summary>
	/// Set by CallEnamyAddMoveFlg and cleared by EnemyAddMove once the enemy has slid back to its
	/// home x.
	/// </summary>
	private bool		EnemyAddMoveFlg;		//敵加算移動フラグ
	public	UIAtlas		atlas;					//参照するAtlas
	public	UIProgressBar	HPBar;				//参照するHPBar
	public	UISprite		batSprite;			//参照するスプライト
	/// <summary>
	/// Row used in every per-unit GlobalParam array and in GlobalParam.objDefaltPos; the boss is
	/// recognised by this index equalling GlobalParam.playerPartyNum while bossFlg is set.
	/// </summary>
	public	int			indexID;				//インデックス
	/// <summary>
	/// Seconds since lastAttackTime, refreshed each tick while no lunge is running; AttackClick
	/// copies it into attackSpeed.
	/// </summary>
	public	float		AttackAddTime;			//攻撃加算
	/// <summary>
	/// Home position; lunges, shakes and entry slides all end by snapping the x back to this value.
	/// </summary>
	private Vector3		defoltPos;				//初期位置
	/// <summary>
	/// HP value the bar currently shows; LifeBarMove steps it toward the real HP, so the bar drains
	/// or fills over several ticks instead of jumping.
	/// </summary>
	private float		tmpHp;					//表示中のHP
	private bool		shake_is_active;		//シェイクモード
	public	bool		deadFlg;				//死亡フラグ
	private SoundController soundControoler;	//サウンドコントローラー
	/// <summary>
	/// One ready flag per skill slot: true means the slot may fire. SkillCheck clears a slot when
	/// its skill fires, and the SkillCoolDonw methods set it again through Invoke.
	/// </summary>
	private	bool[]		skillCoolDownFld;		//スキル機能フラグ
	/// <summary>
	/// Vertical offset between the sprite's y under a Center pivot and under a Bottom pivot,
	/// computed in ChoiceSprite.
	/// </summary>
	public float		middolPoint;			//中心点
	private float 		shakeTime;				//振動モード継続時間
	/// <summary>
	/// Grows by 1 (radian) on each shake tick and feeds Mathf.Cos, so the sign of the shake offset
	/// alternates irregularly.
	/// </summary>
	private float		angel;					//角度計算
	/// <summary>
	/// Raised when the attack interval has elapsed; it stays raised across ticks until a lunge
	/// starts, no target is found, AttackMove finishes or ResetCharaData clears it.
	/// </summary>
	private bool		AttackStartFlg;			//攻撃スタートフラグ
	/// <summary>
	/// Seconds that must pass between automatic attacks; recomputed after each attack and in
	/// ChoiceSprite.
	/// </summary>
	private float		attackSpeed;			//攻撃速度
	/// <summary>
	/// Amount added to HPBar.value per UpdateFanction tick while a dead ally revives; set in
	/// ChoiceSprite from UnitData column 11 divided by 10000.
	/// </summary>
	private float		DeadRecoverTime;		//死亡時リカバリータイム
	public int 			formationPos;			//フォーメーション位置
	private float		timeHealAddTime;		//タイムヒール確認加算
	/// <summary>
	/// Time.time of the last automatic attack. Setting it to 0 makes Time.time minus it large, so
	/// the next timer check passes at once.
	/// </summary>
	public double		lastAttackTime;			//攻撃間の時間記録
	private double		lastHealTime;			//ヒール間の時間記録
	/// <summary>
	/// Prefab cloned for each floating MISS or state label; each clone is destroyed 1.5 s after it
	/// is created.
	/// </summary>
	public GameObject	stateTextLabel;			//ステート表記オブジェクト
	public Color		missTextColor;			//ミステキスト色
	/// <summary>
	/// Set by ResetCharaData; it makes the next live StateCheck pass test every state row and clear
	/// the last row outright, and that pass then lowers it.
	/// </summary>
	private	bool		resetFlg;				//リセットフラグ
	public GameObject	deadEnemyTexture;		//エネミー残存
	/// <summary>
	/// Set by AttackClick and cleared when AttackMove ends a lunge; while it is set, SkillCheck
	/// uses no skill.
	/// </summary>
	private bool		ckiclFlg;				//連続クリックフラグ
	/// <summary>
	/// Set when AttackClick drives stamina below zero; the next normal hit from DoAttack is scaled
	/// down and the flag is cleared.
	/// </summary>
	private bool		noStaminaFlg;			//スタミナ消費フラグ
	/// <summary>
	/// State icons: index 0 shows attack states, 1 defense, 2 speed and 3 every other state, so the
	/// array needs at least four entries.
	/// </summary>
	public	GameObject[] stateObj;				//ステート状態表記オブジェクト
	private float		poisonAddTime;			//毒状態時間記録
	/// <summary>
	/// Gradient color pairs for state labels; ShowStateIcon reads indexes 0 to 13, so the array
	/// needs fourteen entries.
	/// </summary>
	public	Color[]		textColor;				//カラー格納
	/// <summary>
	/// Raised by ShowStateIcon cases 6 and 8 and lowered when the otherState row expires in
	/// StateCheck; while it is raised, SkillCheck skips skills.
	/// </summary>
	private	bool		skillStopFlg;			//スキル封印フラグ
	/// <summary>
	/// Tick counter shared by AttackMove, EnemyAddMove and EnemyEscapeMove; each of them resets it
	/// to 0 when its motion ends, and enemyChange also resets it.
	/// </summary>
	private int 		upCount;				//カウントアップ
	private float		hitBackDis;				//ヒット距離
	private	bool		AttackMove_is_active;	//攻撃移動フラグ
	private float		enemyAddTime;			//エネミー追加時間
	public UILabel		SPEnemyLabel;			//エネミー逃亡ラベル
	/// <summary>
	/// Seconds counted by SPEnemyEscapeBar; once past 3 the enemy runs away. DeadAction zeroes it
	/// when the enemy dies first.
	/// </summary>
	private float		SPEnemyTime;			//エネミー逃亡時間記録
	 
	/// <summary>
	/// Sizes skillCoolDownFld and bounds every skill loop; skill ids are read from BattleData
	/// columns 7 and 7+1, and -1 there means no skill.
	/// </summary>
	private int			maxSkillNum		= 2;	//スキルの最大数
	
	/// <summary>
	/// Wait between ticks of UpdateFanction, SPEnemyEscapeBar and EnemyEscapeMove. Movement steps
	/// are fixed per tick, so changing this changes on-screen speeds.
	/// </summary>
	private float		upDateTime 		= 0.02f;	//アップデート感覚
	/// <summary>
	/// Wait between StateCheck passes; it is also added to poisonAddTime on each pass, so poison
	/// hits about once per second.
	/// </summary>
	private float		stateUpDateTime	= 0.1f;		//状態チェック感覚
	/// <summary>
	/// Height above the sprite for the next floating label; ShowStateIcon raises it for 0.75 s so
	/// labels shown close together stack instead of overlapping.
	/// </summary>
	private float		margin			= 0.05f;	//表示マージン
	/// <summary>
	/// Effect id passed to ShowDamageEffect for each poison hit.
	/// </summary>
	private int			poisonEffectId	= 17;		//ポイズンエフェクト識別番号
	/// <summary>
	/// Amount by which margin rises per state label and falls again in ClearMargin.
	/// </summary>
	private float		stateTextMargin	= 0.04f;	//ステートラベルマージン

	//InstancesPriteメソッド
	//説明	:SpriteControolorクラス内での初期値設定メソッド
	//引数	:なし
	//戻り値:なし
	private void InstancesPrite(){
		// Must come first, since ChoiceSprite and the coroutines use charaSprite.
		charaSprite		= GetComponent<UISprite>();						//スプライトを取得
		// A new array starts all false, so no skill can fire until the Invoke scheduled by
		// SkillCollDownFlg marks its slot ready.
		skillCoolDownFld= new bool[maxSkillNum];
		defoltPos		= GlobalParam.objDefaltPos[indexID];			//指定した初期値を取得
		// Needs a live object tagged SoundController that has a SoundController component; without
		// one, the chained GetComponent call throws.
		soundControoler = GameObject.FindWithTag("SoundController").GetComponent<SoundController>();

		// An enemy builds its data row first, because everything below reads BattleData. It is
		// then placed 0.5 left of its home x. Its tmpHp stays 0, so the bar fills up through
		// LifeBarMove.
		if(EnemyFlg == true){
			EnemyDataBuilder.BuildEnemyData(indexID);			//初期データをビルド 
			gameObject.transform.position = new Vector3(defoltPos.x-0.5f,gameObject.transform.position.y,gameObject.transform.position.z);	
		}else{
			// An ally's displayed HP is taken straight from its data, so its bar starts at the
			// true value without animating.
			tmpHp = GlobalParam.BattleData[indexID,GlobalParam.HP];			//HPの初期値を代入する
			if(GlobalParam.BattleData[indexID,GlobalParam.HP] == 0){			//HPが0の時
				deadFlg = true;		//死亡フラグを立てる
			}
		}
		// Column 0 holds the unit id; with -1 there ChoiceSprite is skipped and the sprite keeps
		// its current settings.
		if(GlobalParam.BattleData[indexID,0] != -1){			//バトルデータのIDが-1でない場合
			ChoiceSprite(); //スプライトを選択する
		}
		
		if(GlobalParam.HPShowFlg == true){		//ライフ表示フラグ
			HPBar.gameObject.SetActive(true);	//HPバーを表示

			// For example, tmpHp 30 with hpMax 120 gives bar value 0.25 and red channel 0.75, so a
			// bar that empties turns red. hpMax must be nonzero.
			HPBar.value = tmpHp/GlobalParam.BattleData[indexID,GlobalParam.hpMax];		//現在のHP値
			batSprite.color = new Color(1 - tmpHp/GlobalParam.BattleData[indexID,GlobalParam.hpMax],batSprite.color.g,batSprite.color.b);		//進捗状況
		}else{
			HPBar.gameObject.SetActive(false);
		}

		// Stopping before starting keeps a repeated call from running two copies of each loop.
		// String names are used because StopCoroutine with a string only stops coroutines started
		// by that string.
		StopCoroutine("UpdateFanction");	//更新機能停止
		StopCoroutine("StateCheck");		//状態の再確認
		StartCoroutine("UpdateFanction");	//指定した時間で繰り返し更新する
		StartCoroutine("StateCheck");		//状態確認

		GlobalParam.BattleData[indexID,4] = formationPos;	//バトルデータ.フォーメーション.ポジション

		//スキルの機能を有効にする
		for(int i=0;i<maxSkillNum;i++){	//スキルの最大数分繰り返す
			if(GlobalParam.BattleData[indexID,7+i] != -1){		//バトルデータ.スキル1-(i)
				SkillCollDownFlg(i);
			}
		}
	}
	
	//UpdateFanctionメソッド
	//説明	:SpriteControolor内での実行メソッド
	//引数	:なし
	//戻り値:なし
	IEnumerator UpdateFanction(){	//Invokeでは使用できない
		// Runs until the object is disabled or the coroutine is stopped. Each pass waits
		// upDateTime, so per-tick constants below are distances or amounts per 0.02 s.
		while(true){	//繰り返す
			if(GlobalParam.nowStep == GlobalParam.STEP.BATTLE){		//現在のステップがバトル中の場合
				// Healing and attack timing run only while HP is positive; the motion, bar and
				// revive blocks further down run even for a dead unit.
				if(GlobalParam.BattleData[indexID,GlobalParam.HP] > 0){		//バトルデータのHPが0より大きい場合

					// Heal over time applies only to allies whose healStatsu code is 7. Comparing
					// Time.time with lastHealTime gives about one TimeHPRecover call per second.
					if(EnemyFlg == false && GlobalParam.healStatsu[indexID,0] == 7){		//敵のフラグがfalse・回復状態フラグが回復状態の場合
						timeHealAddTime = (float)(Time.time - lastHealTime);		//加算時間を参照する
						if(timeHealAddTime > 1){		//加算時間が1より大きい場合
							TimeHPRecover();			//自動回復する
							lastHealTime = Time.time;	//最終回復時間を更新する
						}
					}
					// While otherState code is 1, the unit neither counts toward nor starts
					// attacks, but lunges, shakes and bar motion below still run.
					if(GlobalParam.otherState[indexID,0] != 1){	//その他ステートフラグが麻痺状態ではない場合
						// The attack timer advances only between lunges, so a lunge in progress
						// delays the next attack.
						if(AttackMove_is_active == false){		//攻撃移動フラグがfalseの場合
							AttackAddTime = (float)(Time.time - lastAttackTime);		//攻撃加算時間を参照する
							// When the interval has passed, an attack is flagged and the next
							// interval is taken from column 6, adjusted by speed states. Example:
							// column 6 = 150, agiDown 20, agiUp 0 gives (150 + 150·20/100)/100 =
							// 1.8 s.
							if(AttackAddTime > attackSpeed){		//攻撃加算時間がスピードより大きい場合
								lastAttackTime = Time.time;			//最終攻撃の時間を更新する
								AttackStartFlg = true;				//攻撃を開始するフラグを有効にする
								attackSpeed = (GlobalParam.BattleData[indexID,6] + GlobalParam.BattleData[indexID,6]*
									(GlobalParam.agiDownState[indexID,0] - GlobalParam.agiUpState[indexID,0])/100f)/100f;	//攻撃速度を更新する
							}
						}
						if(AttackStartFlg == true && AttackMove_is_active == false){	//攻撃開始フラグがtrue・攻撃移動フラグがfalseの場合
							int tmpTarget = -1;			//一時ターゲット
							// Under otherState code 2, Random.Range(0,2) gives 0 or 1. On 0 the
							// target comes from the opposite side's flag; on 1 tmpTarget stays -1,
							// so the attack is dropped and AttackStartFlg is cleared.
							if(GlobalParam.otherState[indexID,0] == 2){		//その他ステートが混乱状態の場合
								int rand = Random.Range(0,2);		//0から2未満の値を求める
								if(rand == 0){				//上記で求めた値が0の場合
									if(EnemyFlg == true){				//敵フラグがtrueの場合
										tmpTarget = BattleFanction.TargetChoice(false);		//一時ターゲットに対象のフラグを代入する
									}else{								//違う場合
										tmpTarget = BattleFanction.TargetChoice(true);		//対象のフラグを代入する
									}
								}
							}else{										//混乱状態では無い場合
								// TargetChoice returns -1 when there is nothing to hit, which
								// sends the code to the branch that drops the attack.
								tmpTarget = BattleFanction.TargetChoice(EnemyFlg);		//対象のフラグを代入する
							}
							if(tmpTarget != -1){		//一時ターゲットが-1でない場合
								// Nudges the sprite 0.08 to start the lunge: right for enemies,
								// left for allies. AttackMove then sets the x from defoltPos on
								// its first tick.
								if(EnemyFlg == true){	//敵フラグがtrueの場合
									charaSprite.gameObject.transform.position = new Vector3(charaSprite.gameObject.transform.position.x + 0.08f,
									                                                     charaSprite.gameObject.transform.position.y,charaSprite.gameObject.transform.position.z);			//移動する
								}else{					//違う場合
									charaSprite.gameObject.transform.position = new Vector3(charaSprite.gameObject.transform.position.x - 0.08f,
									                                                     charaSprite.gameObject.transform.position.y,charaSprite.gameObject.transform.position.z);			//移動する
								}
								AttackMove_is_active = true;				//攻撃移動フラグを入れる
								
								// The attack runs before attackCount is used up, so the current
								// hit counts as one of the chained hits.
								DoAttack(tmpTarget);						//攻撃をかける
								// A positive attackCount means chained attacks, and each one uses
								// up one count. While some remain, lastAttackTime 0 makes the next
								// attack start right after the lunge. Example: count 2 gives one
								// immediate follow-up, then normal timing returns.
								if(GlobalParam.attackCount[indexID,0] > 0){		//攻撃回数が0より大きい場合
									GlobalParam.attackCount[indexID,0] -= 1;		//攻撃回数を減らす
									if(GlobalParam.attackCount[indexID,0] > 0){	//攻撃回数が0より大きい場合
										lastAttackTime = 0;		//最終攻撃時間を代入する
									}
								}
							}else{					//攻撃対象がいない場合
								AttackStartFlg = false;		//攻撃開始フラグを切る
							}
						}
					}
				}
				// A lunge takes priority over a shake, so a hit taken mid-lunge shakes only after
				// the lunge ends.
				if(AttackMove_is_active == true){		//攻撃移動フラグがtrueの場合
					AttackMove();		//攻撃移動する
				}else if(shake_is_active == true){		//振動モードがtrueの場合
					Shake();		//振動モードにする
				}
				// The bar animates on every tick while the shown HP differs from the real HP,
				// whoever changed it.
				if(tmpHp != GlobalParam.BattleData[indexID,GlobalParam.HP]){		//一時HPがバトルデータのHPと違う場合
					LifeBarMove();	//ライフバーの移動
				}
				// Revive refill for an ally flagged by Restart. Example: DeadRecoverTime 0.002
				// takes 500 ticks from an empty bar, at least 10 s at 0.02 s per tick.
				if(deadFlg == true && restartFlg == true){		//死亡フラグがtrue・再起動フラグがtrueの場合
					HPBar.value = HPBar.value + DeadRecoverTime;		//HPバーの値を加算する
					if(HPBar.value >= 1){		//HPバーの値が1以上の場合
						deadFlg = false;		//死亡フラグを切る
						restartFlg = false;		//再起動フラグを切る
						// deadFlg is cleared before ChoiceSprite so it picks the living sprite
						// rather than the dead one; HP is then restored to full.
						ChoiceSprite();			//スプライトを選択する
						GlobalParam.BattleData[indexID,GlobalParam.HP] = GlobalParam.BattleData[indexID,GlobalParam.hpMax];	//バトルデータのHPをMAXHPの値で代入する
						tmpHp = GlobalParam.BattleData[indexID,GlobalParam.hpMax];							//一時HPをMAXHPの値で代入する
					}
				}
				if(EnemyAddMoveFlg == true){	//敵追加移動フラグがtrueの場合
					EnemyAddMove();				//敵追加移動する
				}
			}else if(GlobalParam.nowStep == GlobalParam.STEP.BATTLEEND){	//現在のステップが戦闘終了の場合
				// After the battle every state icon is hidden, and this repeats on every tick
				// while that step lasts.
				for(int i=0;i<stateObj.Length;i++){				//ステートオブジェクト分繰り返す
					stateObj[i].SetActive(false);				//オブジェクトを非表示にする
				}
			}
			yield return new WaitForSeconds (upDateTime);	//指定値分の時間待つ
		}
	}
	
	//ChoiceSpriteメソッド
	//説明	:SpriteControolorクラス内でスプライトを選択するメソッド
	//引数	:なし
	//戻り値:なし
	public void ChoiceSprite(){
		// Base enlargement is 1.5; the boss gets 1.5 × 1.5 = 2.25.
		float zoomSprite	= 1.5f;										//スプライトの拡大率を指定する
		string tmpPartsName = string.Empty;								//一時オブジェクト名
		GetComponent<UISprite>().enabled = true;						//スプライトを有効にする
		if(GlobalParam.bossFlg == true && indexID == GlobalParam.playerPartyNum){		//ボスフラグがtrue・インデックスがプレイヤーのパーティ数の場合
			zoomSprite *= 1.5f;											//スプライトのサイズを変更する
		}

		// Three sprite sources: enemies use "monster_" plus column 0 of their monster row, dead
		// allies use "deadObj", and living allies use "player_" plus UnitData column 15.
		if(EnemyFlg == true){		//エネミーフラグがtrueの場合
			if(GlobalParam.bossFlg == true && indexID == GlobalParam.playerPartyNum){		//ボスフラグがtrue・インデックスがプレイヤーのパーティ数の場合
				tmpPartsName = "monster_" + MonsterData.BossMonstarDBData[GlobalParam.BattleData[indexID,0],0].ToString();	//一時パーツ名はボスモンスターのインデックスを代入する
			}else{																			//違う場合
				tmpPartsName = "monster_" + MonsterData.MonstarDBData[GlobalParam.BattleData[indexID,0],0].ToString();			//一時パーツ名はモンスターのインデックスを代入する
			}

			// An enemy with unit id 0, outside a boss fight, while cost is below its maximum,
			// starts the escape countdown. It is started by name so DeadAction can stop it.
			if(GlobalParam.BattleData[indexID,0] == 0 && GlobalParam.cost < GlobalParam.maxCost && GlobalParam.bossFlg == false){	//バトルデータのIDが0・コストが最大コストより小さい・ボスフラグがfalseの場合
				StartCoroutine("SPEnemyEscapeBar");		//SP追加出現コルーチンを開始する
				SPEnemyLabel.gameObject.SetActive(true);	//SP追加出現ラベルを有効にする
			}
			// In a boss fight, only the boss slot re-arms its skill cooldowns here.
			if(GlobalParam.bossFlg == false || indexID == GlobalParam.playerPartyNum){		//ボスフラグがfalse、またはインデックスがプレイヤーのパーティ数の場合
				for(int i=0;i<maxSkillNum;i++){	//スキルの最大数分繰り返す
					if(GlobalParam.BattleData[indexID,7+i] != -1){		//バトルデータ.スキル1(i)
						SkillCollDownFlg(i);			//スキルのクールダウンを設定する
					}
				}
			}
		}else if(deadFlg == true){		//死亡フラグがtrueの場合
			tmpPartsName = "deadObj";	//一時パーツ名をdeadObjにする
			// Example: UnitData column 11 = 20 gives 0.002 added to the bar per tick during
			// revive.
			DeadRecoverTime = UnitData.UnitDatas[GlobalParam.BattleData[indexID,0],11]/10000f;	//死亡時リバカリータイムを代入する
			for(int i=0;i<stateObj.Length;i++){		//ステートオブジェクトの分繰り返す
				stateObj[i].SetActive(false);		//オブジェクトを非表示にする
			}
		}else{			//違う場合
			tmpPartsName = "player_"+UnitData.UnitDatas[GlobalParam.BattleData[indexID,0],15];	//一時パーツ名をプレイヤーのユニットデータの値を代入する
		}

		// Size is the atlas sprite's pixel size times the zoom, then times a percentage column.
		// Example: height 100, zoom 1.5 and column 3 = 120 give 150, then 180. A name missing from
		// the atlas makes GetSprite's result unusable here.
		int tmpAtlasHeigth = (int)(atlas.GetSprite(tmpPartsName).height * zoomSprite);		//一時アトラスの縦幅を代入する
		int tmpAtlasWidth = (int)(atlas.GetSprite(tmpPartsName).width * zoomSprite);		//一時アトラスの横幅を代入する

		if(EnemyFlg == true){		//エネミーフラグがtrueの場合
			if(GlobalParam.bossFlg == true && indexID == GlobalParam.playerPartyNum){		//ボスフラグがtrue・インデックスがプレイヤーのパーティ数の場合
				tmpAtlasHeigth = (int)(tmpAtlasHeigth * MonsterData.BossMonstarDBData[GlobalParam.BattleData[indexID,0],3] / 100f);			//一時アトラスの縦幅の右辺をボスモンスターデータの上記の値で代入する
				tmpAtlasWidth = (int)(tmpAtlasWidth * MonsterData.BossMonstarDBData[GlobalParam.BattleData[indexID,0],3] / 100f);			//一時アトラスの横幅の右辺をボスモンスターデータの上記の値で代入する
			}else{																//違う場合
				tmpAtlasHeigth = (int)(tmpAtlasHeigth * MonsterData.MonstarDBData[GlobalParam.BattleData[indexID,0],3] / 100f);				//一時アトラスの縦幅の右辺をモンスターデータの上記の値で代入する
				tmpAtlasWidth = (int)(tmpAtlasWidth * MonsterData.MonstarDBData[GlobalParam.BattleData[indexID,0],3] / 100f);				//一時アトラスの横幅の右辺をモンスターデータの上記の値で代入する
			}
		}else{		//違う場合
			tmpAtlasHeigth = (int)(tmpAtlasHeigth * UnitData.UnitDatas[GlobalParam.BattleData[indexID,0],12] / 100f);				//一時アトラスの縦幅の右辺をユニットデータの上記の値で代入する
			tmpAtlasWidth = (int)(tmpAtlasWidth * UnitData.UnitDatas[GlobalParam.BattleData[indexID,0],12] / 100f);				//一時アトラスの横幅の右辺をユニットデータの上記の値で代入する
		}
		// The position is saved because the pivot changes below can move the transform; it is
		// restored at the end.
		Vector3 tmpPos = gameObject.transform.position;			//一時的な位置情報を保持している

		// Size is applied first under a Top pivot so the HP bar can be placed relative to the
		// sprite's top.
		charaSprite.spriteName 	= tmpPartsName;						//スプライト名
		charaSprite.height 		= tmpAtlasHeigth;					//高さ
		charaSprite.width 		= tmpAtlasWidth;					//幅
		charaSprite.pivot = UIWidget.Pivot.Top; 					//AtlasのスプライトのPivot設定をTopに変更

		float tmpPosY = 0;											//一時Y座標に代入する
		// The HP bar goes at the home x and z, 0.02 above the y the sprite has under the Top
		// pivot.
		tmpPosY = charaSprite.gameObject.transform.position.y + 0.02f;		//Y座標を代入する
		HPBar.gameObject.transform.position = new Vector3(defoltPos.x,tmpPosY,defoltPos.z);			//HPバーの初期位置に画像を下に下げる。（Spriteをボトム・センターに変更する為）
		// Changing the pivot moves the transform, so the y read under Center minus the y read
		// under Bottom gives middolPoint.
		charaSprite.pivot = UIWidget.Pivot.Center; 					//AtlasのスプライトのPivot設定をCenterに変更
		middolPoint = charaSprite.gameObject.transform.position.y;	//中心点の位置を代入する
		// Name and size are set again after the switch to the Bottom pivot so the sprite's final
		// layout uses that pivot.
		charaSprite.pivot = UIWidget.Pivot.Bottom; 					//AtlasのスプライトのPivot設定をBottomに変更
		charaSprite.spriteName 	= tmpPartsName;						//スプライト名にパーツ名を代入する
		charaSprite.height 		= tmpAtlasHeigth;					//高さにスプライトを拡大した値を代入する
		charaSprite.width 		= tmpAtlasWidth;					//横幅にスプライトを拡大した値を代入する

		middolPoint -= charaSprite.gameObject.transform.position.y;	//中心点でスプライトの位置座標_Y

		// Same interval formula as in UpdateFanction. Resetting lastAttackTime and lastHealTime
		// makes a new or revived unit wait a full interval before attacking or healing.
		attackSpeed = (GlobalParam.BattleData[indexID,6] + GlobalParam.BattleData[indexID,6]*
			(GlobalParam.agiDownState[indexID,0] - GlobalParam.agiUpState[indexID,0])/100f)/100f;
		lastAttackTime = Time.time;			//最終攻撃時間を記録する
		lastHealTime = Time.time;			//最終回復時間を記録する

		gameObject.transform.position = tmpPos;		//一時ポスに入れ込んでいた位置に以前と同じ位置にする
	}

	//DoAttackメソッド
	//説明	:SpriteControolorクラスで攻撃を行うメソッド
	//引数	:int型 _tmpTarget	攻撃対象
	//戻り値:なし
	private void DoAttack(int _tmpTarget){
		// A skill that fires replaces the normal hit for this attack.
		bool skillUseFlg = SkillCheck();		//スキルを使用する（スキル使用フラグに代入する）
		if(skillUseFlg == false){		//スキルを使用フラグがfalseの場合
			int damage = BattleFanction.DamageSet(indexID,_tmpTarget,false);		//ダメージを計算する
			// After stamina ran out, the hit keeps about 9.5% of its damage, cut to a whole
			// number; 200 becomes about 19.
			if(noStaminaFlg == true){		//スタミナ消費フラグがtrueの場合
				damage = (int)(damage * 0.095f);							//ダメージを低下させる
				noStaminaFlg = false;										//スタミナ消費フラグを切る
			}
			// Column 11 of the attacker's row is passed as the effect id, and _tmpTarget is the
			// target's row.
			battleViwe.ShowDamageEffect(_tmpTarget,GlobalParam.BattleData[indexID,11],damage);	//ダメージを受けた際のエフェクトを表示する
		}
	}

	//HitDamageメソッド
	//説明	:SpriteControolorクラスでダメージを受けた際に行うメソッド
	//引数	:int型 damage		ダメージ量
	//戻り値:なし
	public void HitDamage(int damage){
		// HP can go below zero here; BattleFanction.DeadCheck decides death, and the result
		// replaces deadFlg.
		GlobalParam.BattleData[indexID,GlobalParam.HP] -= damage;		//バトルデータからダメージを引く
		deadFlg = BattleFanction.DeadCheck(indexID,EnemyFlg);							//死亡計算する
		// A death runs DeadAction; a hit that does not kill starts a shake.
		if(deadFlg == true){															//死亡フラグがtrueの場合
			DeadAction();																//死亡時の行動
		}else{																			//違う場合
			shake_is_active = true;														//振動する
		}
	}

	//SkillMissTextShowメソッド
	//説明	:SpriteControolorクラス内でミスした際のテキストを表示するメソッド
	//引数	:なし
	//戻り値:なし
	public void SkillMissTextShow(){
		// The label is placed at the home x, margin above the sprite, under the same parent. Its
		// scale is reset to 1 after reparenting. It is destroyed 1.5 s later, so the lines after
		// Destroy still work on it.
		GameObject MissLabel = Instantiate(stateTextLabel);		//ミスラベルの生成
		MissLabel.transform.position = new Vector3(defoltPos.x, gameObject.transform.position.y + margin,defoltPos.z);		//表示する位置を決める
		MissLabel.transform.parent = gameObject.transform.parent;			//ミスラベルとゲームオブジェクトの親を同じにする
		MissLabel.transform.localScale = new Vector3(1,1,1);					//表示位置とラベルのスケール
		Destroy(MissLabel,1.5f);												//ミスラベルを消す
		MissLabel.GetComponent<UILabel>().text = "MISS";						//ミスラベルにMISSを入れる
		MissLabel.GetComponent<UILabel>().color = missTextColor;				//ミスラベルの色の設定をする
		MissLabel.SendMessage("DeBuffInstanse");								//デバフ表示にする
	}

	//SkillCheckメソッド
	//説明	:SpriteControolorクラスでスキルを使用するかをチェックするメソッド
	//引数	:なし
	//戻り値:bool型		skillUseFlg	スキル使用フラグ
	private bool SkillCheck(){
		bool skillUseFlg = false;				//スキル使用フラグ
		// The roll is from 0 to 9999; a skill's column 4 is its chance out of 10000. Example: 2500
		// fires when the roll is below 2500, which is 25%.
		int skillRand = Random.Range(0,10000);		//0から10000未満の値を求める
		int tmpSkillRand = 0;			//スキルの値に代入する

		//スキル使用が可能かをチェックする
		//スキル中止フラグ
		//連続攻撃回数
		//連続クリックフラグ
		if(skillStopFlg == false && GlobalParam.attackCount[indexID,0] == 0 && ckiclFlg == false){	
			// Slots are tried in order, and the first slot that beats the roll while ready ends
			// the loop through break. So if SkillMaster.CheckSkills refuses, no later slot is
			// tried in this call.
			for(int i=0;i<maxSkillNum;i++){				//繰り返し処理
				if(GlobalParam.BattleData[indexID,7+i] != -1){			//スキルが設定されている場合
					tmpSkillRand = SkillData.SkillDatas[GlobalParam.BattleData[indexID,7+i],4];	//Skillデータからランダムの値を代入していく
					if(tmpSkillRand > skillRand && skillCoolDownFld[i] == true){		//スキルのランダムの値がランダムの長さより大きい場合、スキル機能のフラグがtrueの場合
						skillUseFlg = SkillMaster.CheckSkills(GlobalParam.BattleData[indexID,7+i],indexID);	//スキルを使用するのを確認する
						if(skillUseFlg == true){		//スキルのフラグがtrueの場合
							// Cooldown is column 2 cut by the unit's coolDownTime percent.
							// Example: 10 s with 20 gives 10 − 2 = 8 s before the slot's
							// SkillCoolDonw method runs by name.
							Invoke("SkillCoolDonw"+i,
							       SkillData.SkillDatas[GlobalParam.BattleData[indexID,7+i],2] - 
									SkillData.SkillDatas[GlobalParam.BattleData[indexID,7+i],2]*
									GlobalParam.coolDownTime[indexID]/100f);			//指定した時間経過後に指定したメソッドを処理する
							skillCoolDownFld[i] = false;			//スキルフラグを切る
						}
						break;
					}
				}
			}
		}
		// True tells DoAttack to skip the normal hit.
		return skillUseFlg;
	}

	//SkillCoolDonw0メソッド
	//説明	:SpriteControolorクラスでスキルを使用できるように設定する
	//引数	:なし
	//戻り値:なし
	private void SkillCoolDonw0(){
		// Called by name through Invoke from SkillCheck and SkillCollDownFlg; it marks skill slot
		// 0 ready again.
		skillCoolDownFld[0] = true;		//スキル機能フラグを有効にする
	}

	//SkillCoolDonw1メソッド
	//説明	:SpriteControolorクラスでスキルを使用できるように設定する
	//引数	:なし
	//戻り値:なし
	private void SkillCoolDonw1(){
		// The same as SkillCoolDonw0 for skill slot 1.
		skillCoolDownFld[1] = true;		//スキル機能フラグを有効にする
	}

	//SkillCoolDonw2メソッド
	//説明	:SpriteControolorクラスでスキルを使用できるように設定する
	//引数	:なし
	//戻り値:なし
	private void SkillCoolDonw2(){
		skillCoolDownFld[2] = true;		//スキル機能フラグを有効にする
	}

	//SkillCoolDonw3メソッド
	//説明	:SpriteControolorクラスでスキルを使用できるように設定する
	//引数	:なし
	//戻り値:なし
	private void SkillCoolDonw3(){
		skillCoolDownFld[3] = true;		//スキル機能フラグを有効にする
	}

	//DeadActionメソッド
	//説明	:SpriteControolorクラスで死亡時に行うメソッド
	//引数	:なし
	//戻り値:なし
	private void DeadAction(){
		// A dead enemy is replaced by its dead texture, its bar and sprite are hidden, and it is
		// parked 0.5 left of home. CallEnamyAddMoveFlg then respawns it after 5 s for the boss or
		// 0.15 s otherwise.
		if(EnemyFlg == true){			//エネミーフラグがtrueの場合
			enemyChange();				//死亡したエネミーのテクスチャを表示する
			HPBar.gameObject.SetActive(false);			//HPバーを非表示にする
			charaSprite.enabled = false;			//スプライトを無効にする
			gameObject.transform.position = new Vector3(defoltPos.x-0.5f,gameObject.transform.position.y,gameObject.transform.position.z);		//Objを画面外に移動する
			if(GlobalParam.bossFlg == true && indexID == GlobalParam.playerPartyNum){		//ボスフラグがtrue・インデックスがプレイヤーのパーティ数の場合
				Invoke("CallEnamyAddMoveFlg", 5);		//指定した時間後にメソッドを呼ぶ
			}else{			//違う場合
				Invoke("CallEnamyAddMoveFlg", 0.15f);		//指定した時間後にメソッドを呼ぶ
			}

			// Stops the escape countdown of a unit-id-0 enemy killed before it fled, and hides its
			// label.
			if(GlobalParam.BattleData[indexID,0] == 0 && GlobalParam.bossFlg == false){		//バトルデータのIDが0・ボスフラグがfalseの場合
				StopCoroutine("SPEnemyEscapeBar");		//SPエネミー追加コルーチンを停止する
				SPEnemyLabel.gameObject.SetActive(false);	//SPエネミー追加ラベルを非表示にする
				SPEnemyTime = 0;							//SPエネミー追加時間をリセットする
			}
			// Cost reward unless retrunFlg is set. Boss: 1500/enemyPartyNum + 600, so 3 enemies
			// give 500 + 600 = 1100. Others outside the tutorial: 1500/enemyPartyNum + 100 ×
			// column 5, so column 5 = 2 gives 500 + 200 = 700.
			if(GlobalParam.retrunFlg == false){		//巻き戻しフラグがfalseの場合
				if(GlobalParam.bossFlg == true && indexID == GlobalParam.playerPartyNum){		//ボスフラグがtrue・インデックスがプレイヤーのパーティ数の場合
					GlobalParam.cost += 1500/GlobalParam.enemyPartyNum + 600;				//コスト量 = 1500/エネミーパーティ数 + 600;
				}else if(GlobalParam.tyutorealOpenFlg == false){									//違う場合
					GlobalParam.cost += 1500/GlobalParam.enemyPartyNum + 100*GlobalParam.BattleData[indexID,5];		//コスト量 = 1500/エネミーパーティ数 + 100 * バトルデータ5
				} 
			}
		}else{						//違う場合
			// deadFlg is true here, so ChoiceSprite picks the dead sprite and sets
			// DeadRecoverTime; restartFlg then lets UpdateFanction refill the bar.
			Restart();				//再起動する
			ChoiceSprite();			//スプライトを選択する
		}
		// Both paths clear this unit's state rows and motion flags.
		ResetCharaData();
	}

	//ResetCharaDataメソッド
	//説明	:SpriteControolorクラスでキャラクター情報をリセットするメソッド
	//引数	:なし
	//戻り値:なし
	private void ResetCharaData(){
		// A lunge or shake is stopped where it is; the sprite is not moved back home here.
		shake_is_active	 = false;					//振動させるフラグを切る
		AttackMove_is_active = false;				//攻撃移動フラグを切る
		AttackStartFlg = false;						//攻撃開始フラグを切る
		AttackAddTime = 0;							//攻撃加算時間をリセットする
		GlobalParam.attackCount[indexID,0] = 0;		//連続攻撃回数をリセットする
		// Each state row has three columns; all are zeroed so StateCheck and the stat formulas see
		// no effect.
		GlobalParam.upState[indexID,0] = 0;						//上昇ステートステータスアップをリセットする
		GlobalParam.upState[indexID,1] = 0;						//上昇ステートステータスダウンをリセットする
		GlobalParam.upState[indexID,2] = 0;							//上昇ステート経過時間をリセットする
		GlobalParam.downState[indexID,0] = 0;						//下降ステートステータスアップをリセットする
		GlobalParam.downState[indexID,1] = 0;					//下降ステートステータスダウンをリセットする
		GlobalParam.downState[indexID,2] = 0;							//下降ステート経過時間をリセットする
		GlobalParam.defUpState[indexID,0] = 0;						//上方防御ステートステータスアップをリセットする
		GlobalParam.defUpState[indexID,1] = 0;					//上方防御ステートステータスダウンをリセットする
		GlobalParam.defUpState[indexID,2] = 0;							//上方防御ステート経過時間をリセットする
		GlobalParam.defDownState[indexID,0] = 0;					//下方防御ステートステータスアップをリセットする
		GlobalParam.defDownState[indexID,1] = 0;					//下方防御ステートステータスダウンをリセットする
		GlobalParam.defDownState[indexID,2] = 0;						//下方防御ステート経過時間をリセットする
		GlobalParam.agiUpState[indexID,0] = 0;						//インデックスのアジリティアップステートステータスアップをリセットする
		GlobalParam.agiUpState[indexID,1] = 0;					//インデックスのアジリティアップステートステータスダウンをリセットする
		GlobalParam.agiUpState[indexID,2] = 0;							//インデックスのアジリティアップステート経過時間をリセットする
		GlobalParam.agiDownState[indexID,0] = 0;					//インデックスのアジリティダウンステートステータスアップをリセットする
		GlobalParam.agiDownState[indexID,1] = 0;					//インデックスのアジリティダウンステートステータスダウンをリセットする
		GlobalParam.agiDownState[indexID,2] = 0;						//インデックスのアジリティダウンステート経過時間をリセットする
		GlobalParam.otherState[indexID,0] = 0;						//その他ステートステータスアップをリセットする
		GlobalParam.otherState[indexID,1] = 0;					//その他ステートステータスダウンをリセットする
		GlobalParam.otherState[indexID,2] = 0;							//その他ステート経過時間をリセットする
		// Makes the next StateCheck pass hide icons and clear the other-state row even when no
		// timer is running.
		resetFlg = true;			//リセットフラグを有効にする
	}

	//enemyChangeメソッド
	//説明	:SpriteControolorクラスでエネミーを変更する
	//引数	:なし
	//戻り値:なし
	private void enemyChange(){
		// The boss slot reads the boss table; other enemies read the normal table, both with the
		// unit id from column 0.
		int monsterIndex = 0;				//モンスターのインデックスを初期化する
		if(GlobalParam.bossFlg == true && indexID == GlobalParam.playerPartyNum){				//ボスフラグがtrue・インデックスがプレイヤーのパーティ数の場合
			monsterIndex = MonsterData.BossMonstarDBData[GlobalParam.BattleData[indexID,0],0];				//モンスターインデックスを代入する
		}else{																							//違う場合
			monsterIndex = MonsterData.MonstarDBData[GlobalParam.BattleData[indexID,0],0];					//モンスターインデックスを代入する
		}
		deadEnemyTexture.SetActive(true);						//死亡テクスチャを表示する
		// The texture object receives the monster index through SendMessage and is placed where
		// the enemy died.
		deadEnemyTexture.SendMessage("ChoiceSprite",monsterIndex);		//テクスチャを選択するメソッドを呼ぶ
		deadEnemyTexture.transform.position = gameObject.transform.position;	//位置を決める
		// Resets the shared counter so EnemyAddMove starts its slide from step 1.
		upCount = 0;							//アップカウントをリセットする
	}

	//CallEnamyAddMoveFlgメソッド
	//説明	:SpriteControolorクラスでエネミーの追加移動を行う
	//引数	:なし
	//戻り値:なし
	private void CallEnamyAddMoveFlg(){
		// Builds fresh data for this enemy slot and picks its sprite. ChoiceSprite's enemy branch
		// ignores deadFlg, which EnemyAddMove clears on arrival.
		EnemyDataBuilder.BuildEnemyData(indexID);			//エネミーデータビルダーでの追加
		ChoiceSprite();										//スプライトを選択する
		EnemyAddMoveFlg = true;								//エネミー追加移動フラグをオンにする
	}

	//AttackClickメソッド
	//説明	:SpriteControolorクラスで攻撃ボタンを押下した際の処理
	//引数	:なし
	//戻り値:なし
	private void AttackClick(){
		// Click attacks are ignored while dead or while otherState code is 1.
		if(deadFlg == false && GlobalParam.otherState[indexID,0] != 1){			//死亡フラグがfalse・麻痺でない場合
			ckiclFlg = true;							//連続クリックフラグをオンにする
			// Zeroing lastAttackTime and setting attackSpeed to the elapsed time so far makes the
			// next timer check in UpdateFanction pass, so an attack starts on the next tick that
			// has no lunge.
			lastAttackTime = 0;							//最終攻撃時間を0にする
			attackSpeed = AttackAddTime;				//攻撃速度を攻撃加算時間にする
			// Stamina is spent only when retrunFlg is off and a target exists. Below zero it is
			// set to -1.5 and the next hit is weakened. Example: 0.5 becomes -0.5, then -1.5.
			if(GlobalParam.retrunFlg == false){			//戻るフラグがfalseの場合
				int target = BattleFanction.TargetChoice(EnemyFlg);		//対象をエネミーフラグから求め、ターゲットに代入する
				if(target != -1){		//ターゲットが-1でない場合
					GlobalParam.stamina--;					//スタミナを減らす
					if(GlobalParam.stamina < 0){			//スタミナが0より小さい場合
						GlobalParam.stamina = -1.5f;		//スタミナを切る
						noStaminaFlg = true;				//スタミナ消費フラグを立てる
					}
				}
			}
		}
	}

	//AttackCancelメソッド
	//説明	:SpriteControolorクラスで攻撃キャンセルメソッド
	//引数	:なし
	//戻り値:なし
	private void AttackCancel(){
		// Plays the tween forward and then rewinds it to its starting state.
		GetComponent<TweenScale>().PlayForward();			//トゥイーンのスケールで表示す
		GetComponent<TweenScale>().ResetToBeginning();		//リセットして最初から行う
	}

	//StateCheckメソッド
	//説明	:SpriteControolorクラスでステート状態を調べる
	//引数	:なし
	//戻り値:なし
	IEnumerator StateCheck(){
		// Runs every 0.1 s, but does nothing unless the battle step is on and this unit is alive
		// with positive HP.
		while(true){			//繰り返し行う
			if(GlobalParam.nowStep == GlobalParam.STEP.BATTLE && deadFlg == false && GlobalParam.BattleData[indexID,GlobalParam.HP] > 0){		//現在のステップがバトル中・死亡フラグがfalse・バトルデータのHPが0より大きい場合
				// Under otherState code 4, about once per second the unit takes poison damage
				// equal to column 1 percent of max HP. Example: 5 with max 400 gives 20. HP below
				// 1 is raised to 1 before the hit is shown.
				if(GlobalParam.otherState[indexID,0] == 4){		//その他ステートフラグが毒の場合
					poisonAddTime += stateUpDateTime;		//毒状態加算時間をカウントする
					if(poisonAddTime > 1){		//毒状態加算時間が1より大きい場合
						int poisonDamage = (int)(GlobalParam.otherState[indexID,1]*GlobalParam.BattleData[indexID,GlobalParam.hpMax]/100f);		//毒ダメージを算出する
						if(GlobalParam.BattleData[indexID,GlobalParam.HP] < 1 ){		//バトルデータのHPが1より小さい場合
							GlobalParam.BattleData[indexID,GlobalParam.HP] = 1;		//HPを1にする
						}
						battleViwe.ShowDamageEffect(indexID,poisonEffectId,poisonDamage);		//毒のエフェクトを表示する
						poisonAddTime = 0;		//毒状態加算時間をリセットする
					}
				}
				// For each state row, column 2 is the duration and the matching GlobalParam
				// start-time array holds when it began. Example: 10 s begun at 30 expires on the
				// first pass at or after 40. The up and down attack states share icon 0, so either
				// one expiring hides it.
				if(GlobalParam.upState[indexID,2] > 0 || resetFlg == true){		//ステート時間が0より大きい・リセットフラグがtrueの場合
					if(GlobalParam.upState[indexID,2] <= Time.time - GlobalParam.upATKStateTime[indexID]){		//ステート時間 <= 経過時間の場合
						stateObj[0].SetActive(false);		//オブジェクトを非表示にする
						GlobalParam.upState[indexID,0] = 0;		//上昇ステートステータスアップを切る
						GlobalParam.upState[indexID,1] = 0;		//上昇ステートステータスダウンを切る
						GlobalParam.upState[indexID,2] = 0;			//上昇ステート経過時間を切る
					}
				}
				if(GlobalParam.downState[indexID,2] > 0 || resetFlg == true){		//下降ステート時間が0より大きい・リセットフラグがtrueの場合
					if(GlobalParam.downState[indexID,2] <= Time.time - GlobalParam.downATKStateTime[indexID]){	//下降ステート時間が経過時間以下の場合
						stateObj[0].SetActive(false);		//オブジェクトを非表示にする
						GlobalParam.downState[indexID,0] = 0;		//下降ステートステータスアップを切る
						GlobalParam.downState[indexID,1] = 0;	//下降ステートステータスダウンを切る
						GlobalParam.downState[indexID,2] = 0;			//下降ステート時間を切る
					}
				}
				// The defense states share icon 1, in the same pattern as the attack rows above.
				if(GlobalParam.defUpState[indexID,2] > 0 || resetFlg == true){		//上方防御バフステート時間が0より大きい・リセットフラグがtrueの場合
					if(GlobalParam.defUpState[indexID,2] <= Time.time - GlobalParam.upDEFStateTime[indexID]){		//上方防御ステート時間が経過時間以下の場合
						stateObj[1].SetActive(false);		//オブジェクトを非表示にする
						GlobalParam.defUpState[indexID,0] = 0;		//上方防御ステートステータスアップを切る
						GlobalParam.defUpState[indexID,1] = 0;	//上方防御ステートステータスダウンを切る
						GlobalParam.defUpState[indexID,2] = 0;			//上方防御ステート時間を切る
					}
				}
				if(GlobalParam.defDownState[indexID,2] > 0 || resetFlg == true){		//下方防御バフステート時間が0より大きい・リセットフラグがtrueの場合
					if(GlobalParam.defDownState[indexID,2] <= Time.time - GlobalParam.downDEFStateTime[indexID]){		//下方防御ステート時間が経過時間以下の場合
						stateObj[1].SetActive(false);		//ステートオブジェクトを非表示にする
						GlobalParam.defDownState[indexID,0] = 0;	//下方防御ステートステータスアップを切る
						GlobalParam.defDownState[indexID,1] = 0;	//下方防御ステートステータスダウンを切る
						GlobalParam.defDownState[indexID,2] = 0;		//下方防御ステート時間を切る
					}
				}
				// The speed states share icon 2, and their column 0 values feed the attack
				// interval formula.
				if(GlobalParam.agiUpState[indexID,2] > 0 || resetFlg == true){		//攻撃速度上昇時間が0より大きい・リセットフラグがtrueの場合
					if(GlobalParam.agiUpState[indexID,2] <= Time.time - GlobalParam.upSPDStateTime[indexID]){		//攻撃速度上昇状態時間が経過時間以下の場合
						stateObj[2].SetActive(false);		//ステートオブジェクトを非表示にする
						GlobalParam.agiUpState[indexID,0] = 0;		//攻撃速度上昇状態ステータスアップをリセットする
						GlobalParam.agiUpState[indexID,1] = 0;	//攻撃速度上昇状態ステータスダウンをリセットする
						GlobalParam.agiUpState[indexID,2] = 0;			//攻撃速度上昇状態時間をリセットする
					}
				}
				if(GlobalParam.agiDownState[indexID,2] > 0 || resetFlg == true){		//攻撃速度下降状態時間が0より大きい・リセットフラグがtrueの場合
					if(GlobalParam.agiDownState[indexID,2] <= Time.time- GlobalParam.downSPDStateTime[indexID]){		//攻撃速度下降状態時間が経過時間以下の場合
						stateObj[2].SetActive(false);		//オブジェクトを非表示にする
						GlobalParam.agiDownState[indexID,0] = 0;		//攻撃速度下降状態ステータスアップをリセットする
						GlobalParam.agiDownState[indexID,1] = 0;		//攻撃速度下降状態ステータスダウンをリセットする
						GlobalParam.agiDownState[indexID,2] = 0;			//攻撃速度下降状態時間をリセットする
					}
				}
				// On reset this row is cleared even if its timer has not run out, and skills are
				// unsealed.
				if(GlobalParam.otherState[indexID,2] > 0 || resetFlg == true){		//その他ステート状態時間が0より大きい・リセットフラグがtrueの場合
					if(GlobalParam.otherState[indexID,2] <= Time.time - GlobalParam.otherStateTime[indexID] || resetFlg == true){		//その他ステート状態時間が経過時間以下・リセットフラグがtrueの場合
						skillStopFlg = false;			//スキル機能停止フラグを切る
						stateObj[3].SetActive(false);	//ステートオブジェクトを非表示にする
						GlobalParam.otherState[indexID,0] = 0;	//その他ステートステータスアップをリセットする
						GlobalParam.otherState[indexID,1] = 0;	//その他ステートステータスダウンをリセットする
						GlobalParam.otherState[indexID,2] = 0;		//その他ステート状態時間をリセットする
					}
				}
				// Cleared only inside the live-battle branch, so a reset requested while dead or
				// out of battle waits until that branch next runs.
				resetFlg = false;	//リセットフラグを切る
			}
			yield return new WaitForSeconds(stateUpDateTime);		//指定の時間待つ
		}
	}

	//ShowStateIconメソッド
	//説明	:SpriteControolorクラスでステータスアイコンを表示させる
	//引数	:int型 stateNum			ステータス番号
	//戻り値:なし
	public void ShowStateIcon(int stateNum){		//ステートアイコンを表示する
		// The label is set up like the MISS label, but it is placed at the current margin, which
		// the end of this method raises.
		GameObject StateLabel = Instantiate(stateTextLabel);				//ステートラベルを生成する
		StateLabel.transform.position = new Vector3(defoltPos.x, gameObject.transform.position.y + margin,defoltPos.z);	//ステートラベルの位置を調整する
		StateLabel.transform.parent = gameObject.transform.parent;		//ステートラベルとゲームオブジェクトの親を同じにする
		StateLabel.transform.localScale = new Vector3(1,1,1);			//ステートラベルのサイズ表記を調整する
		Destroy(StateLabel,1.5f);										//ステートラベルを削除する

		// langage 0 selects Japanese text, any other value English; icons, colors and sounds are
		// the same in both branches.
		if(GlobalParam.langage == 0){		//言語環境が日本語の場合
			switch(stateNum){										//ステート番号を判断する
			case 0:						//ステートが攻撃力上昇の場合
				stateObj[0].SetActive(true);		//オブジェクトを表示する
				// The icon shows the net direction: up minus down ≥ 0 shows the up icon. Example:
				// up 20 and down 10 show skill_0 even when a down state was just added.
				if(GlobalParam.upState[indexID,0] - GlobalParam.downState[indexID,0] >= 0){	//アップステートの攻撃力上昇 - ダウンステートの攻撃力上昇 >= 0の場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_0";				//攻撃力上昇アイコンにする
				}else{												//違う場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_1";		//攻撃力低下アイコンにする
				}
				StateLabel.GetComponent<UILabel>().text =  "攻撃力UP";					//オブジェクトのテキストを上記の値で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[0];			//色をカラーテキストの配列番号0
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[1];		//色をカラーテキストの配列番号1
				StateLabel.SendMessage("BuffInstanse");						//バフ表示のメソッドを実行する
				break;
			case 1:						//ステートが攻撃力低下の場合
				stateObj[0].SetActive(true);		//ステートオブジェクトを表示する
				if(GlobalParam.upState[indexID,0] - GlobalParam.downState[indexID,0] >= 0){	//アップステートの攻撃力上昇 - ダウンステートの攻撃力上昇 >= 0の場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_0";			//攻撃力上昇アイコンにする
				}else{																												//違う場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_1";		//攻撃力低下アイコンにする
				}
				StateLabel.GetComponent<UILabel>().text =  "攻撃力DOWN";		//オブジェクトのテキストを攻撃力低下で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[2];		//色をカラーテキストの配列番号2
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[3];		//色をカラーテキストの配列番号3
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				// Down states play sound 21 only when isBattlePlateRenderFlg is set.
				if(GlobalParam.isBattlePlateRenderFlg == true){									//バトルレンダーフラグがtrueの場合
					soundControoler.SoundPlay(21);														//デバフSEを再生する
				}
				break;
			case 2:						//ステートが防御力上昇の場合
				stateObj[1].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.defUpState[indexID,0] - GlobalParam.defDownState[indexID,0] >= 0){		//防御力上昇状態上昇 - 防御力下昇状態下降 >= 0の場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_2";				//オブジェクトのスプライト名を防御力上昇の値で代入する
				}else{																											//違う場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_3";		//オブジェクトのスプライト名を防御力下降の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "防御力UP";		//ステートラベルのテキストに防御上昇の値を代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[0];		//色をカラーテキストの配列番号0
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[1];	//色をカラーテキストの配列番号1
				StateLabel.SendMessage("BuffInstanse");						//バフ表示のメソッドを実行する
				break;
			case 3:						//ステートが防御力低下の場合
				stateObj[1].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.defUpState[indexID,0] - GlobalParam.defDownState[indexID,0] >= 0){		//防御力上昇状態上昇 - 防御力下昇状態下降 >= 0の場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_2";				//オブジェクトのスプライト名を防御力上昇の値で代入する
				}else{																											//違う場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_3";		//オブジェクトのスプライト名を防御力下降の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "防御力DOWN";		//ステートラベルのテキストに防御力低下の値を代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[2];	//色をカラーテキストの配列番号2
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[3];	//色をカラーテキストの配列番号3
				StateLabel.SendMessage("DeBuffInstanse");					//デバフ表示のメソッドを実行する
				if(GlobalParam.isBattlePlateRenderFlg == true){			//バトルレンダーフラグがtrueの場合
					soundControoler.SoundPlay(21);			//デバフSEをならす
				}
				break;
			case 4:						//ステートが攻撃速度上昇の場合
				stateObj[2].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.agiUpState[indexID,0] - GlobalParam.agiDownState[indexID,0] >= 0){	//攻速上昇 - 攻速下降 >= 0
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_4";			//オブジェクトのスプライト名を攻撃速度上昇状態の値で代入する
				}else{																													//違う場合
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_5";		//オブジェクトのスプライト名を攻撃速度下降状態の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "素早さUP";										//テキストラベルのテキストを攻撃速度上昇状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[0];			//色をカラーテキストの配列番号0
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[1];		//色をカラーテキストの配列番号1
				StateLabel.SendMessage("BuffInstanse");						//バフ表示のメソッドを実行する
				break;
			case 5:						//ステートが攻撃速度低下の場合
				stateObj[2].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.agiUpState[indexID,0] - GlobalParam.agiDownState[indexID,0] >= 0){	//攻速上昇 - 攻速下降 >= 0
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_4";			//オブジェクトのスプライト名を攻撃速度上昇状態の値で代入する
				}else{																													//違う場合
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_5";		//オブジェクトのスプライト名を攻撃速度下降状態の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "素早さDOWN";										//テキストラベルのテキストを攻撃速度低下状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[2];	//色をカラーテキストの配列番号2
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[3];	//色をカラーテキストの配列番号3
				if(GlobalParam.isBattlePlateRenderFlg == true){									//バトルレンダーキャンバスのフラグがtrueの場合
					soundControoler.SoundPlay(21);												//デバフ音を再生する
				}
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			// Cases 6 and 8 also block skills until the otherState row expires in StateCheck.
			case 6:					//ステートが麻痺の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_6";	//オブジェクトのスプライト名を麻痺状態の値で代入する
				StateLabel.GetComponent<UILabel>().text =  "麻痺";									//テキストラベルのテキストを麻痺状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[4];						//色をカラーテキストの配列番号4
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[5];					//色をカラーテキストの配列番号5
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				skillStopFlg = true;															//スキル使用不可フラグをオンにする
				break;
			case 7:					//ステートが混乱の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_7";	//オブジェクトのスプライト名を混乱状態の値で代入する
				StateLabel.GetComponent<UILabel>().text = "混乱";									//テキストラベルのテキストを混乱状態で代入する 
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[6];					//色をカラーテキストの配列番号6
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[7];				//色をカラーテキストの配列番号7
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			case 8:						//ステートが封印の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_8";		//オブジェクトのスプライト名を封印状態の値で代入する
				StateLabel.GetComponent<UILabel>().text =  "封印";										//テキストラベルのテキストを封印状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[8];							//色をカラーテキストの配列番号8
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[9];						//色をカラーテキストの配列番号9
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				skillStopFlg = true;															//スキル使用不可フラグをオンにする
				break;
			case 9:						//ステートが毒状態の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_9";		//オブジェクトのスプライト名を毒状態の値で代入する
				StateLabel.GetComponent<UILabel>().text =  "毒";										//テキストラベルのテキストを毒状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[10];							//色をカラーテキストの配列番号10
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[11];						//色をカラーテキストの配列番号11
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			// Case 10 shows text only, without an icon. Any stateNum not listed still creates and
			// destroys a label and raises margin.
			case 10:						//ステートがスタンの場合
				StateLabel.GetComponent<UILabel>().text =  "スタン";										//テキストラベルのテキストをスタン状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[12];						//色をカラーテキストの配列番号12
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[13];					//色をカラーテキストの配列番号13
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			}
		}else{														//違う場合
			switch(stateNum){										//ステートナンバーを判断する
			case 0:						//ステートが攻撃力上昇の場合
				stateObj[0].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.upState[indexID,0] - GlobalParam.downState[indexID,0] >= 0){	//アップステートの攻撃力上昇 - ダウンステートの攻撃力上昇 >= 0の場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_0";		//攻撃力上昇アイコンにする
				}else{												//違う場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_1";		//攻撃力低下アイコンにする
				}
				StateLabel.GetComponent<UILabel>().text =  " ATK UP";									//ステートラベルのテキストを攻撃力上昇状態の値で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[0];							//ステートラベルの上部をカラーテキストの代入番号0で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[1];						//ステートラベルの下部をカラーテキストの代入番号1で代入する
				StateLabel.SendMessage("BuffInstanse");							//バフ表示のメソッドを実行する
				break;
			case 1:					//ステートが攻撃力低下の場合
				stateObj[0].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.upState[indexID,0] - GlobalParam.downState[indexID,0] >= 0){	//アップステートの攻撃力上昇 - ダウンステートの攻撃力上昇 >= 0の場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_0";		//攻撃力上昇アイコンにする
				}else{																												//違う場合
					stateObj[0].GetComponent<UISprite>().spriteName = "skill_1";		//攻撃力低下アイコンにする
				}
				StateLabel.GetComponent<UILabel>().text =  "ATK DOWN";								//ステートラベルのテキストを攻撃力低下状態の値で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[2];	//ステートラベルの上部をカラーテキストの代入番号2で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[3];	//ステートラベルの下部をカラーテキストの代入番号3で代入する
				StateLabel.SendMessage("DeBuffInstanse");																		//デバフ表示のメソッドを実行する
				if(GlobalParam.isBattlePlateRenderFlg == true){																					//バトルプレイスキャンバスフラグがtrueの場合
					soundControoler.SoundPlay(21);																	//デバフSEをならす
				}
				break;
			case 2:						//ステートが防御力上昇の場合
				stateObj[1].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.defUpState[indexID,0] - GlobalParam.defDownState[indexID,0] >= 0){		//防御力上昇状態上昇 - 防御力下昇状態下降 >= 0の場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_2";				//オブジェクトのスプライト名を防御力上昇の値で代入する
				}else{																											//違う場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_3";		//オブジェクトのスプライト名を防御力下降の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "DEF UP";								//ステートラベルのテキストを防御力上昇状態のテキストで代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[0];							//ステートラベルの上部をカラーテキストの代入番号0で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[1];						//ステートラベルの下部方をカラーテキストの代入番号1で代入する
				StateLabel.SendMessage("BuffInstanse");						//バフ表示のメソッドを実行する
				break;
			case 3:						//ステートが防御力低下の場合
				stateObj[1].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.defUpState[indexID,0] - GlobalParam.defDownState[indexID,0] >= 0){		//防御力上昇状態上昇 - 防御力下昇状態下降 >= 0の場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_2";				//オブジェクトのスプライト名を防御力上昇の値で代入する
				}else{																											//違う場合
					stateObj[1].GetComponent<UISprite>().spriteName = "skill_3";		//オブジェクトのスプライト名を防御力下降の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "DEF DOWN";								//ステートラベルのテキストを防御力低下状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[2];	//ステートラベルの上部をカラーテキストの代入番号2で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[3];	//ステートラベルの下部をカラーテキストの代入番号3で代入する
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				if(GlobalParam.isBattlePlateRenderFlg == true){									//バトルプレイスキャンバスフラグがtrueの場合
					soundControoler.SoundPlay(21);				//デバフSEをならす
				}
				break;
			case 4:						//ステートが攻撃速度上昇の場合
				stateObj[2].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.agiUpState[indexID,0] - GlobalParam.agiDownState[indexID,0] >= 0){	//攻速上昇 - 攻速下降 >= 0
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_4";			//オブジェクトのスプライト名を攻撃速度上昇状態の値で代入する
				}else{																													//違う場合
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_5";		//オブジェクトのスプライト名を攻撃速度下降状態の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "SPEED UP";										//ステートラベルのテキストを攻撃速度上昇状態の値で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[0];			//ステートラベルの上部をカラーテキストの代入番号0で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[1];		//ステートラベルの下部をカラーテキストの代入番号1で代入する
				StateLabel.SendMessage("BuffInstanse");						//バフ表示のメソッドを実行する
				break;
			case 5:						//ステートが攻撃速度低下の場合
				stateObj[2].SetActive(true);					//ステートオブジェクトを有効にする
				if(GlobalParam.agiUpState[indexID,0] - GlobalParam.agiDownState[indexID,0] >= 0){	//攻速上昇 - 攻速下降 >= 0
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_4";			//オブジェクトのスプライト名を攻撃速度上昇状態の値で代入する
				}else{																													//違う場合
					stateObj[2].GetComponent<UISprite>().spriteName = "skill_5";		//オブジェクトのスプライト名を攻撃速度下降状態の値で代入する
				}
				StateLabel.GetComponent<UILabel>().text =  "SPEED DOWN";									//ステートラベルのテキストを攻撃速度低下状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[2];	//ステートラベルの上部をカラーテキストの代入番号2で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[3];	//ステートラベルの下部方をカラーテキストの代入番号3で代入する
				if(GlobalParam.isBattlePlateRenderFlg == true){									//バトルレンダーキャンバスのフラグがtrueの場合
					soundControoler.SoundPlay(21);												//デバフ音を再生する
				}
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			case 6:					//ステートが麻痺の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_6";	//オブジェクトのスプライト名を麻痺状態で代入する
				StateLabel.GetComponent<UILabel>().text =  "PARALYSIS";								//ステートラベルのテキストを麻痺状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[4];						//ステートラベルの上部をカラーテキストの代入番号4で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[5];					//ステートラベルの下部をカラーテキストの代入番号5で代入する
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				skillStopFlg = true;															//スキル停止フラグをオンにする
				break;
			case 7:					//ステートが混乱の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_7";	//オブジェクトのスプライト名を混乱状態で代入する
				StateLabel.GetComponent<UILabel>().text =  "CONFUSION";								//ステートラベルのテキストを混乱状態で代入す
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[6];					//ステートラベルの上部をカラーテキストの代入番号6で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[7];				//ステートラベルの下部をカラーテキストの代入番号7で代入する
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			case 8:						//ステートが封印の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_8";		//オブジェクトのスプライト名を封印状態で代入する
				StateLabel.GetComponent<UILabel>().text =  "SEALED";									//ステートラベルのテキストを封印状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[8];							//ステートラベルの上部をカラーテキストの代入番号8で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[9];						//ステートラベルの下部をカラーテキストの代入番号9で代入する
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				skillStopFlg = true;															//スキル停止フラグをオンにする
				break;
			case 9:						//ステートが毒状態の場合
				stateObj[3].SetActive(true);					//ステートオブジェクトを有効にする
				stateObj[3].GetComponent<UISprite>().spriteName = "skill_9";		//オブジェクトのスプライト名を毒状態で代入する
				StateLabel.GetComponent<UILabel>().text =  "POISON";									//ステートラベルのテキストを毒状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[10];							//ステートラベルの上部をカラーテキストの代入番号10で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[11];						//ステートラベルの下部をカラーテキストの代入番号11で代入する
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			case 10:						//ステートがスタンの場合
				StateLabel.GetComponent<UILabel>().text =  " STUN";									//ステートラベルのテキストをスタン状態で代入する
				StateLabel.GetComponent<UILabel>().gradientTop = textColor[12];						//ステートラベルの上部をカラーテキストの代入番号12で代入する
				StateLabel.GetComponent<UILabel>().gradientBottom = textColor[13];					//ステートラベルの下部をカラーテキストの代入番号13で代入する
				StateLabel.SendMessage("DeBuffInstanse");						//デバフ表示のメソッドを実行する
				break;
			}
		}
		// Raises margin for 0.75 s. Example: two calls within 0.75 s place the second label at
		// 0.05 + 0.04 = 0.09 above the sprite.
		margin+=stateTextMargin;					//マージンを加算する
		Invoke("ClearMargin",0.75f);    			//指定値を経過したらメソッドを実行する
	}
	
	//ClearMarginメソッド
	//説明	:SpriteControolorクラスでステートマージンを外すメソッド
	//引数	:なし
	//戻り値:なし
	private void ClearMargin(){
		// Undoes one raise from ShowStateIcon, so margin returns to 0.05 once all pending calls
		// have run.
		margin-=stateTextMargin;		//マージン減算
	}

	//SkillCollDownFlgメソッド
	//説明	:SpriteControolorクラスでスキル機能のフラグを制御する
	//引数	:int型 skillPos			スキルナンバー
	//戻り値:なし
	public void SkillCollDownFlg(int skillPos){
		// Cancels any pending timer for the slot and schedules the full column 2 cooldown, without
		// the coolDownTime cut. It does not clear the slot's ready flag itself.
		CancelInvoke("SkillCoolDonw"+skillPos);		//呼ばれていたメソッドを解除する
		Invoke("SkillCoolDonw"+skillPos,SkillData.SkillDatas[GlobalParam.BattleData[indexID,7+skillPos],2]);	//指定した時間経過後メソッドを実行する
	}

	//AttackMoveメソッド
	//説明	:SpriteControolorクラスでキャラクターを動かすメソッド
	//引数	:なし
	//戻り値:なし
	private void AttackMove(){
		if(AttackMove_is_active == true){		//攻撃移動フラグがtrueの場合
			upCount++;		//アップカウントを加算する
			
			if(EnemyFlg == true){		//敵フラグがtrueの場合
				// The x is set from the home position, not added to: 0.11 forward minus 0.02 per
				// tick. An enemy reaches home + 0.09, 0.07 and so on, passing home on tick 6.
				// Allies mirror this.
				hitBackDis = defoltPos.x + 0.11f - 0.02f*upCount;	//攻撃対象の位置を移動する
			}else{						//違う場合
				hitBackDis = defoltPos.x - 0.11f + 0.02f*upCount;	//攻撃対象の位置を移動する
			}
			charaSprite.transform.position = new Vector3(hitBackDis, 
			                                             charaSprite.transform.position.y, 
			                                             charaSprite.transform.position.z);		//スプライトの位置を座標で代入する
			
			// && binds tighter than ||, so each side's test pairs with its own direction.
			if(defoltPos.x >= charaSprite.transform.position.x && EnemyFlg == true || defoltPos.x <= charaSprite.transform.position.x && EnemyFlg == false){		//初期位置まで戻った場合
				AttackMove_is_active = false;											//攻撃移動のフラグを切る
				charaSprite.transform.position = new Vector3(defoltPos.x,charaSprite.transform.position.y,charaSprite.transform.position.z);		//スプライトの位置を座標で代入する
				upCount = 0;															//アップカウントを切る
				AttackStartFlg = false;													//攻撃開始フラグを切る
				// Ending the lunge also ends the attack and lifts the click block on skills.
				ckiclFlg = false;														//クリック管理フラグを切る
			}		
		}
	}

	//EnemyAddMoveメソッド
	//説明	:SpriteControolorクラスで敵を移動させる
	//引数	:なし
	//戻り値:なし
	private void EnemyAddMove(){
		upCount++;											//アップカウントを加算する
		// The step shrinks by 0.0012 per tick from about 0.05 and never goes below 0.007. From 0.5
		// left of home it passes home after about 12 ticks and snaps there on the next.
		float xpos = 0.05f - 0.06f*upCount*upDateTime;		//XPOSで移動する座標を代入する
		if(xpos < 0.007f){									//XPOSが0.007未満の場合
			xpos = 0.007f;									//XPOSを上記の値で代入する
		}
		if(defoltPos.x - gameObject.transform.position.x > 0){		//デフォルトポスのX座標 - 本体のポジションX 座標が0より大きい場合
			gameObject.transform.position = new Vector3(gameObject.transform.position.x + xpos, gameObject.transform.position.y, gameObject.transform.position.z);		//本体のポジションを指定の座標で代入する
		}else{													//違う場合
			// On arrival the bar returns if HP display is on, and deadFlg is cleared so StateCheck
			// resumes for the new enemy.
			if(GlobalParam.HPShowFlg == true){					//ライフ表記フラグがオンの場合
				HPBar.gameObject.SetActive(true);				//HPバーを表示する
			}
			EnemyAddMoveFlg = false;							//敵追加移動フラグを切る
			deadFlg = false;									//死亡フラグを切る
			gameObject.transform.position = new Vector3(defoltPos.x,gameObject.transform.position.y,gameObject.transform.position.z);								//本体のポジションの座標を指定の値で代入する
			upCount = 0;										//アップカウントを切る
		}
	}

	//EnemyEscapeMoveメソッド
	//説明	:SpriteControolorクラスでエネミー逃亡の移動を行う
	//引数	:なし
	//戻り値:なし
	IEnumerator EnemyEscapeMove(){
		while(true){			//繰り返し続ける
			upCount++;				//アップカウントを加算する
			// The step grows by 0.06 per tick, so the enemy speeds up leftward: 0.06, 0.12, 0.18
			// and so on.
			float xpos = -0.06f*upCount;		//座標を代入する
			// Compares against the absolute x of -0.5, not a position relative to home.
			if(gameObject.transform.position.x > -0.5f){		//ゲームオブジェクトの位置のX座標が-0.5より大きい場合
				gameObject.transform.position = new Vector3(gameObject.transform.position.x + xpos,gameObject.transform.position.y,gameObject.transform.position.z);
			}else{												//違う場合
				// After leaving the screen, the enemy is parked 0.5 left of home and
				// CallEnamyAddMoveFlg brings in a new one 0.15 s later.
				HPBar.gameObject.SetActive(false);				//HPバーを非表示にする
				SPEnemyLabel.gameObject.SetActive(false);		//SPラベルを非表示にする
				gameObject.transform.position = new Vector3(defoltPos.x-0.5f,gameObject.transform.position.y,gameObject.transform.position.z);	//指定した座標で本体のポジションを代入する
				Invoke("CallEnamyAddMoveFlg",0.15f);		//指定した時間でメソッドを起こす処理
				upCount = 0;								//アップカウントをリセットする
				StopCoroutine("EnemyEscapeMove");			//敵逃亡コルーチンを止める
			}
			yield return new WaitForSeconds (upDateTime);	//指定の時間待つ
		}
	}
	
	//Shakeメソッド
	//説明	:SpriteControolorクラスで敵を振動させる
	//引数	:なし
	//戻り値:なし
	private void Shake(){
		if(shake_is_active == true){		//振動モードがtrueの場合

			// Adds the frame's Time.deltaTime rather than the 0.02 s wait, so how many ticks a
			// shake lasts depends on the frame rate.
			shakeTime += Time.deltaTime;
			angel += 1;

			// Offsets add to the current x, so the sprite drifts by a sum of cosines; the
			// amplitude starts at 0.035 and shrinks by shakeTime/50.
			float moveX = Mathf.Cos(angel);									//振動の向き
			float shakeAmplitude = 0.035f - shakeTime/50;              		//振動の大きさ

			if(shakeAmplitude < 0){
				shakeAmplitude = 0.001f;
			}
			
			if(EnemyFlg == true){
				charaSprite.gameObject.transform.position = new Vector3(charaSprite.transform.position.x + moveX*shakeAmplitude*-1,
				                                                                       charaSprite.transform.position.y,charaSprite.transform.position.z);
			}else{
				charaSprite.gameObject.transform.position = new Vector3(charaSprite.transform.position.x + moveX*shakeAmplitude,
				                                                                       charaSprite.transform.position.y,charaSprite.transform.position.z);
			}
			// Past 0.1 s the shake stops, the x snaps home, and angel is set to -1 so the next
			// shake's first step uses cos(0) = 1.
			if(shakeTime > 0.1f){													//振動時間が0.1より大きい場合
				shake_is_active = false;											//振動処理のモードを切る
				angel = -1;															//角度を-1にする
				charaSprite.transform.position = new Vector3(defoltPos.x, gameObject.transform.position.y, gameObject.transform.position.z);		//スプライトを初期位置に戻す
				shakeTime = 0;														//振動時間をリセットする
			}
		}
	}
	
	//LifeBarMoveメソッド
	//説明	:SpriteControolorクラスでライフバーの調整を行う
	//引数	:なし
	//戻り値:なし
	private void LifeBarMove(){
		float tmpCount = 0;					//一時カウント
		float tmpVal =0;					//一時計算
		// The gap between the shown HP and the real HP picks the step: under 10 uses 1, under 100
		// uses 5, under 1000 uses 50, under 10000 uses 500, else 5000. Example: shown 300 and real
		// 50 step 300→250→200→150→100, then by 5 and 1.
		tmpCount = tmpHp - GlobalParam.BattleData[indexID,GlobalParam.HP];	//一時カウントに一時HPからバトルデータのHPを引いた値を代入する
		tmpVal = tmpHp;						//一時値に一時HPを代入する
		if(tmpCount > 0){					//一時カウントが0より大きい場合
			if(tmpCount < 10){				//一時カウントが10より小さい場合
				tmpVal -= 1;				//一時値を1引く
			}else if(tmpCount < 100){		//一時カウントが100より小さい場合
				tmpVal -= 5;				//一時値を5引く
			}else if(tmpCount < 1000){		//一時カウントが1000より小さい場合
				tmpVal -= 50;				//一時値を50引く
			}else if(tmpCount < 10000){		//一時カウントが10000より小さい場合
				tmpVal -= 500;				//一時値を500引く
			}else{							//それ以外	
				tmpVal -= 5000;				//一時値を5000引く
			}
		}else if(tmpCount < 0){				//一時カウントが0より小さい場合
			if(tmpCount > -10){				//一時カウントが-10より大きい場合
				tmpVal += 1;				//一時値に1足す
			}else if(tmpCount > -100){		//一時カウントが-100より大きい場合
				tmpVal += 5;				//一時値を5足す
			}else if(tmpCount > -1000){		//一時カウントが-1000より大きい場合
				tmpVal += 50;				//一時値を50足す
			}else if(tmpCount > -10000){	//一時カウントが-10000より大きい場合
				tmpVal += 500;				//一時値を500足す
			}else{							//それ以外
				tmpVal += 5000;				//一時値を5000足す
			}
		}
		
		// The bar and its red tint use the stepped value before the cap below is applied.
		HPBar.value = tmpVal/GlobalParam.BattleData[indexID,GlobalParam.hpMax];										//一時値をバトルデータのMAXHPで除算した値をHPバーに代入する。
		batSprite.color = new Color(1 - tmpVal/GlobalParam.BattleData[indexID,GlobalParam.hpMax],batSprite.color.g,batSprite.color.b);			//カラーを計算した値を代入する
		tmpHp = tmpVal;					//一時HPを一時値で代入する
		// Keeps the shown HP from going past max HP.
		if(tmpHp > GlobalParam.BattleData[indexID,GlobalParam.hpMax]){	//一時HPがバトルデータのMAXHPより大きい場合
			tmpHp = GlobalParam.BattleData[indexID,GlobalParam.hpMax];	//一時HPにバトルデータのMAXHPを代入する
		}
	}

	//SPEnemyEscapeBarメソッド
	//説明	:SpriteControolorクラスで敵が逃げて行くメソッド
	//引数	:なし
	//戻り値:なし
	IEnumerator SPEnemyEscapeBar(){
		// Counts real seconds from Time.time differences, so it is not tied to the wait length.
		float lastTime = Time.time;				//前回の時間を記録する
		while(true){			//繰り返し処理する
			SPEnemyTime += Time.time - lastTime;	//SPエネミーの時間を加算する
			lastTime = Time.time;					//前回の時間を更新する
			// After 3 s the enemy flees: the escape coroutine starts, this loop stops itself and
			// the unit id is set to 0. The loop body still runs once more into the else branch
			// before its final yield.
			if(SPEnemyTime > 3){					//SPエネミーの時間が3より大きい場合
				SPEnemyTime = 0;					//SPエネミーの時間を切る
				StartCoroutine("EnemyEscapeMove");	//敵逃亡コルーチンを建てる
				StopCoroutine("SPEnemyEscapeBar");	//指定したコルーチンを止める
				HPBar.gameObject.SetActive(false);	//HPバーを非表示にする
				GlobalParam.BattleData[indexID,0] = 0;	//バトルデータのIDを0にする
			}else{
				if(GlobalParam.langage == 0){					//言語設定が日本仕様の場合
					// The seconds left are cut to a whole number, so 2.5 s left shows 2.
					SPEnemyLabel.text = "逃亡まで\nアト" + (int)(3 - SPEnemyTime) + "秒";				//逃亡までのラベルを指定する
				}else{											//言語環境が英語仕様の場合
					SPEnemyLabel.text = (int)(3 - SPEnemyTime) + " sec.\nuntil it escapes.";			//逃亡までのラベルを指定する
				}
				yield return new WaitForSeconds (upDateTime);	//指定の時間だけ待つ
			}
		}
	}

	//HideFinishObjメソッド
	//説明	:SpriteControolorクラスで最終オブジェクトを非表示にする
	//引数	:なし
	//戻り値:なし
	private void HideFinishObj(){
		// Clears states and hides the bar; an enemy also deactivates its whole object, which stops
		// its coroutines.
		ResetCharaData();							//キャラクターデータをリセットする
		HPBar.gameObject.SetActive(false);			//HPバーを非表示にする
		if(EnemyFlg == true){						//敵フラグがtrueの場合
			gameObject.SetActive(false);			//本体を非表示にする
		}
	}

	//Restartメソッド
	//説明	:SpriteControolorクラスで再起動を行う
	//引数	:なし
	//戻り処:なし
	private void Restart(){
		// Only raises the flag; UpdateFanction does the refill while deadFlg is also set.
		restartFlg = true;		//再起動フラグを有効にする
	}

	//TimeHPRecoverメソッド
	//説明	:SpriteControolorクラスで自動回復を行うメソッド
	//引数	:なし
	//戻り値:なし
	private void TimeHPRecover(){
		// Heals only a living unit and caps HP at max. Example: 95 + 10 with max 100 gives 100.
		// Each heal is written to the log.
		if(GlobalParam.BattleData[indexID,GlobalParam.HP] > 0){		//バトルデータのHPが0より大きい場合
			GlobalParam.BattleData[indexID,GlobalParam.HP] += GlobalParam.healStatsu[indexID,1];					//バトルデータのHPに回復量を足す
			if(GlobalParam.BattleData[indexID,GlobalParam.HP] > GlobalParam.BattleData[indexID,GlobalParam.hpMax]){	//バトルデータのHPがMAXHPより大きい場合
				GlobalParam.BattleData[indexID,GlobalParam.HP] = GlobalParam.BattleData[indexID,GlobalParam.hpMax];			//バトルデータのHPにMAXHPを代入する	
			}
			Debug.Log(GlobalParam.healStatsu[indexID,1] + " ------------------ ");		//回復状態の回復量を出力する。
		}
	}
	/*クラスの終了*/
}
