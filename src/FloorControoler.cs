/*
 * Runs one floor plate of a scrolling mine. The plate moves itself to a new floor when the main
 * camera stops seeing it, and a coroutine loop animates a miner hitting a rock and pays out gold
 * or treasure on a timer. InstanceFloor rebuilds the plate for each floor: it restarts the payout
 * timer, resets the flags through FlgReset, tints the background, shows or removes the miner, and
 * starts UpdateFanction again. Each payout goes through MainGetItemCheck, which counts
 * intarBalCount gold hits down before a treasure is allowed. The animations snap the sprite and
 * rock back to the positions that SetDefaltPos records, so it needs to run before them.
 * ClistalBustFloor is shared by the payout multipliers and the rock tint, and Invoke clears it 20
 * seconds after it is set.
 */
using UnityEngine;
using System.Collections;

public class FloorControoler : MonoBehaviour {

	//updateの更新間隔
	float upDateTime = 0.02f;
	//階層ごとの高さの間隔
	float plateMargin = 0.49f;
	//マイナーが登場するときの開始位置のずれ
	float charaSpriteStartPos = 0.6f;
	//攻撃エフェクトの時間
	float effTime = 0.1f;


	//本体
	public GameControoler gameControoler;
	//1Fにあたる高さ
	public GameObject startPlate;
	//スキップ用 マウスホイールを回されたら連続でスキップする数
	private int skipCount;

	/// <summary>
	/// In this class, UpdateFanction changes it by skipCount only when the result stays within 0
	/// and floorCount-1.
	/// </summary>
	public int nowFloor;

	/// <summary>
	/// Slot index of the plate; UpdateFanction multiplies it by plateMargin to place the plate
	/// relative to startPlate, and it moves in step with nowFloor.
	/// </summary>
	public int nowPos;
	//フロアラベル
	public UILabel floorLabel;
	//キャラクターのスプライト
	public UISprite charaSprite;
	//マイナーアニメーションフラグ
	public bool StartMainFlg;

	/// <summary>
	/// If true when InstanceFloor runs on a floor without a miner, the miner slides out through
	/// RemoveMainer instead of vanishing; RemoveMainer clears it again.
	/// </summary>
	public bool RemoveFlg;

	//instantiate用
	public GameObject goldObj;

	public GameObject RockObj;


	/// <summary>
	/// Also serves as the height reference for TopObj on floor 0.
	/// </summary>
	public UILabel gameText;
	//一つの階層全体の遷移があるか
	public bool mainerActiveFlg;
	//updateの中で座標を変えるために必要な更新時間のカウント
	private int upCount;

	/// <summary>
	/// Resting x of the miner sprite: the slide-in stops here and each strike returns here.
	/// </summary>
	private float defaltPos;
	private float rockObjDefaltPos;
	//アニメーションされている途中かどうか
	private bool mainerInAnimationFlg;
	/// <summary>
	/// True while the slide-out runs; after 0.5 s of it the loop hides the sprite.
	/// </summary>
	private bool mainerFinishMove;
	/// <summary>
	/// True while a strike animation is under way; while it is set, the loop starts no new payout.
	/// </summary>
	private bool attakingFlg;
	/// <summary>
	/// Set when the payout timer fires; together with attakingFlg it selects the strike phase in
	/// the loop.
	/// </summary>
	private bool AttackStartFlg;
	//マウスホイールで遷移に入った階層を過ぎていかないためのフラグ
	bool _isRendered;

	//アニメーションを停止するためのフラグ
	private bool animationStopFlg;

	//マイナーのアニメーションを出現し終わるかどうか
	private bool showAnimationFlg;

	//マイナーのアニメーションがすべて終了するまでの時間
	private float finishMoveAddTime;
	public float AttackTime;
	public float AttackAddTime;
	/// <summary>
	/// Seconds spent in the current strike; the strike ends past effTime, and this value also
	/// shrinks the rock shake.
	/// </summary>
	private float effAddTime;

	//マイナーアタックの揺れを起用にするための角度のかわり
	private float angel;
	//岩の色変更用
	private Color rockDefaltColor;
	//チュートリアル用
	public GameObject tyutorealHand;
	//マイナーの攻撃を確認するための時間
	private double lastMainerTime;


	// 背景に使うテクスチャー
	public UITexture backSprite;
	//色
	public Color[] bgColor;
	// 背景にコライダーを設定し、クリックできるようにしている
	public UIButton backSpriteButton;
	/// <summary>
	/// Cached so the background texture is loaded from Resources only once per plate.
	/// </summary>
	private Texture tmpTextture;
	//クリックフラグ
	private bool clickFlg;
	//ツルハシをクリック打ったかを確認するフラグ
	private bool mainerAttackFlg;
	//クリスタル状態になる階層 デフォルトで-1（クリスタルにならない）
	private int ClistalBustFloor=-1;

	/// <summary>
	/// Gold payouts left before a treasure may be awarded; MainGetItemCheck decrements it before
	/// each check.
	/// </summary>
	private int intarBalCount =2;

	//チュートリアルのカウント
	private int tyutorealCount;


	/// <summary>
	/// Unity calls this for each camera about to render the object; the flag is set only for the
	/// main camera and cleared at the end of each loop pass, so it means "seen since the last
	/// pass".
	/// </summary>
	void OnWillRenderObject(){
		//Updateだと隠す動作をやってない時でも計算を行ってしまう
		//onbecameInvisibleだとカメラに映った瞬間を捉えることができない
        if(Camera.current.tag=="MainCamera"){
			_isRendered=true;
		}
	}

	/// <summary>
	/// Gives the stored values that strikes, slide-ins and crystal resets return to.
	/// </summary>
	public void SetDefaltPos(){
		//キャラクターのデフォルトポジション
		defaltPos=charaSprite.gameObject.transform.position.x;
		//マイナーが岩を削るときの装飾用のポジション
		rockObjDefaltPos=RockObj.transform.position.x;
		//岩の色
		rockDefaltColor=RockObj.GetComponent<UISprite>().color;
	}

	//階層を更新するたびに変更する処理はすべてここに入れていく
	public void InstanceFloor(){
		//マイナーが岩を削る動作を止めていたので
		//現在の時間に足し合わせて時差が起きないようにしてる
		lastMainerTime=Time.time;
		// Staggers the next payout by up to 1.25 s either way, because the loop compares Time.time
		// - lastMainerTime against mainCeckTime - mainerSpeed; skipCount then becomes the number
		// of stacked plates, which is how far a wrapping plate jumps.
		lastMainerTime +=Random.Range(-1.25f,1.25f);
		//割合の確認
		skipCount = gameControoler.stackObj.Length;
		//階層の確認
		floorLabel.text = nowFloor + "F";
		//ラベルの更新のために非アクティブにして再度アクティブに設定
		this.gameObject.SetActive(false);
		// Deactivating the object also stops its coroutines, which is why UpdateFanction is
		// started again below, leaving one loop even when this is called from inside that loop.
		this.gameObject.SetActive(true);
		//いろいろ初期化
		FlgReset();
		//背景の表示
		int nowBackColor = (nowFloor - 1) / 50;
		// Integer division picks the tint: floors 1 to 50 give 0, 51 to 100 give 1, 101 and above
		// are clamped to 2; floor 0 gives -1/50, which truncates to 0.
		if (nowBackColor > 2) {
			nowBackColor = 2;
		}
		//テクスチャーの着せ替え
		if (tmpTextture == null) {
			if (GlobalParam.SPDansionFlg) {
                tmpTextture = Resources.Load ("back1-mainer") as Texture ;
			} else {
                tmpTextture = Resources.Load ("back0-mainer") as Texture ;
			}
			//テクスチャーを設定する
			backSprite.mainTexture = tmpTextture;
		}
		//色の変更
		backSprite.color = bgColor [nowBackColor];
		//背景のコライダーにも色を設定する
		backSpriteButton.defaultColor = bgColor [nowBackColor];
		// All button states get the same tint, so pressing or hovering the background does not
		// change its colour.
		backSpriteButton.pressed = bgColor [nowBackColor];
		backSpriteButton.hover = bgColor [nowBackColor];

		// A floor gets a miner when floorCount - nowFloor is at most MaxMainer; with floorCount 30
		// and MaxMainer 5, that means floors 25 to 29.
		if(GlobalParam.floorCount-nowFloor<=PlayerPrefs.GetInt("MaxMainer")){
			// AddMainer slides in from the right with the start text; ShowMainer puts the sprite
			// straight at defaltPos, so its slide-in ends on the first pass.
			if(StartMainFlg){
				AddMainer();
			}else{
				//常に遷移してる山が更新されてしまうとそのフロアに到着したときマイナーが登場できないので
				ShowMainer();
			}
			mainerActiveFlg=true;
			gameControoler.SerchMainerActiveFlg();
		}else{
			// On a floor without a miner, the sprite either slides out or is hidden at once, and
			// child coins and boxes are destroyed both ways.
			if(RemoveFlg){
				RemoveMainer();
			}else{
				HideMainer();
			}
			// Only floors more than 10 away from floorCount lose mainerActiveFlg; closer floors
			// keep the previous value, so their payouts can go on with the sprite hidden.
			if(GlobalParam.floorCount-nowFloor>10){
				mainerActiveFlg=false;
			}
		}
		// Each floor entry rolls a new gold countdown.
		intarBalCount=IntarBalCount();

		// トップシーフロアの場合
		if(nowFloor==0){
			// Floor 0 shows TopObj one plateMargin above the text label.
			gameControoler.TopObj.SetActive(true);
			gameControoler.TopObj.transform.position=new Vector3(startPlate.transform.position.x,gameText.transform.position.y+plateMargin,startPlate.transform.position.z);
		}else if(nowFloor>=GlobalParam.floorCount-10){
			// The three extra panels are enabled only for the top ten floor numbers.
			gameControoler.obj.GetComponent<UIPanel>().enabled=true;
			gameControoler.anderObj[0].GetComponent<UIPanel>().enabled=true;
			gameControoler.anderObj[1].GetComponent<UIPanel>().enabled=true;
			if(GlobalParam.floorCount>10){
				gameControoler.TopObj.SetActive(false);
			}
		}else{
			gameControoler.obj.GetComponent<UIPanel>().enabled=false;
			gameControoler.anderObj[0].GetComponent<UIPanel>().enabled=false;
			gameControoler.anderObj[1].GetComponent<UIPanel>().enabled=false;
			gameControoler.TopObj.SetActive(false);
		}

		//update処理を再度スタートしたいので
		StartCoroutine("UpdateFanction");
		//チュートリアルの処理
		if(PlayerPrefs.GetInt("TrainingTyutorealFlg2")==0){
			// The tutorial prompt waits 1.8 s; CallTyutorealShow checks again before it shows
			// anything.
			Invoke("CallTyutorealShow",1.8f);
		}
	}

	/// <summary>
	/// Updates the fanction.
	/// 更新処理
	/// </summary>
	/// <returns>The fanction.</returns>
	IEnumerator UpdateFanction(){

		// Runs every upDateTime seconds until a deactivation stops it.
		while(true){
			//カメラに映っていなかったら
			if(!_isRendered){
				//マウスホイールを移動させたら遷移
				//下からスライドして現れるときの処理と上から下に遷移して現れる階層の処理を

				if(GlobalParam.SPDansionFlg){
					// In this mode plates stack upward (y = start + margin*nowPos), so a plate
					// that falls below -3 jumps skipCount floors forward and goes above the
					// others.
					if(this.gameObject.transform.position.y<-3){
						//nowで現在階層のレベルを測ってる
						if(nowFloor+skipCount<GlobalParam.floorCount){
							nowFloor+=skipCount;
							nowPos+=skipCount;
							this.gameObject.transform.position=new Vector3(startPlate.transform.position.x,startPlate.transform.position.y+(plateMargin)*nowPos,startPlate.transform.position.z);
							InstanceFloor();
							gameControoler.SerchMainerActiveFlg();
						}
					}else if(this.gameObject.transform.position.y>3){
						if(nowFloor-skipCount>=0){
							nowFloor-=skipCount;
							nowPos-=skipCount;

							this.gameObject.transform.position=new Vector3(startPlate.transform.position.x,startPlate.transform.position.y+(plateMargin)*nowPos,startPlate.transform.position.z);
							InstanceFloor();
							gameControoler.SerchMainerActiveFlg();
						}
					}
				}else{
					// Here plates stack downward (y = start - margin*nowPos), so the directions
					// are mirrored: leaving above 3 moves deeper.
					if(this.gameObject.transform.position.y>3){
						if(nowFloor+skipCount<GlobalParam.floorCount){
							nowFloor+=skipCount;
							nowPos+=skipCount;
							this.gameObject.transform.position=new Vector3(startPlate.transform.position.x,startPlate.transform.position.y-(plateMargin)*nowPos,startPlate.transform.position.z);
							InstanceFloor();
							gameControoler.SerchMainerActiveFlg();
						}
					}else if(this.gameObject.transform.position.y<-3){
						if(nowFloor-skipCount>=0){
							nowFloor-=skipCount;
							nowPos-=skipCount;
							this.gameObject.transform.position=new Vector3(startPlate.transform.position.x,startPlate.transform.position.y-(plateMargin)*nowPos,startPlate.transform.position.z);
							InstanceFloor();
							gameControoler.SerchMainerActiveFlg();
						}
					}
				}
			}
			//アニメーションがアクティブにされているとき
			if(!animationStopFlg){
				//マイナーがInで画面中央にスライドしていくアニメーションが終了するまで
				if(mainerInAnimationFlg){
					// upCount grows each pass, so every slide step is larger than the one before.
					upCount++;
					InAnimationMiner();
				}else if(mainerFinishMove){// MainerOutAnimation
					// The slide-out lasts just over 0.5 s in total, then the sprite is hidden and
					// animation stops.
					finishMoveAddTime+=Time.deltaTime;
					DellMove();
					upCount++;
					//岩の破壊が終了し、マイナーの動作もなくなったとき
					if(finishMoveAddTime>0.500f){
						mainerFinishMove=false;
						animationStopFlg=true;
						charaSprite.gameObject.SetActive(false);
						finishMoveAddTime=0;
						upCount=0;
					}
				}else{
					//マイナーの攻撃をだんだんにする処理・・・
					///「mainerActiveFlg」は階層行ける場所を広げるして非アクティブにした時に設定する。
					/// 「AttackStartFlg」は攻撃を何秒かに一回押すためにクリック判定を行ったら設定する
					/// 「attakingFlg」はスライドし終わった状態にする処理で使用

					/// マイナーが画面内に到着しているか
					/// 攻撃に何秒かクールダウンがあるか
					///「attakingFlg」はスライドし終わった状態にプレートが到着しているか
					if(mainerActiveFlg&&!attakingFlg&& GlobalParam.mainCeckTime-GlobalParam.mainerSpeed<Time.time-lastMainerTime){
						///  SerchMainerActiveFlgを使わないでこちらでやる理由は
						///  SerchMainerActiveFlgだとスライドしていないマイナーの動きも参照してしまい
						///  SerchMainerActiveFlgと
						///  この記述の
						///  両方を使うと時間判定の基準がぶれてしまうため
						AttackStartFlg=true;
						MainGetItemCheck();
						lastMainerTime=Time.time;
						// The pickaxe sound plays only when the plate was seen this pass and the
						// miner is shown.
						if(showAnimationFlg&& _isRendered){
							gameControoler.soundControoler.SoundPlay(19);
						}
					}


					// マイナーが画面中央まで来たときのための処理
					if (AttackStartFlg && !attakingFlg) {
						//ポジションを少し奥に下げる
						charaSprite.gameObject.transform.position = new Vector3 (defaltPos - 0.1f, charaSprite.gameObject.transform.position.y, charaSprite.gameObject.transform.position.z);

						//AttackStartFlg true 攻撃グフラグ　時間の確認が終わったよのフラグ
						// attakingFlg　アニメーションのスタートを知らせるフラグ
						attakingFlg=true;
					} else if (attakingFlg && AttackStartFlg) {
						//少しずつ前に進ませてマイナーを動かす
						effAddTime += Time.deltaTime;

						// Moves forward 0.03 per pass; at 0.02 s passes, an effTime of 0.1 s gives
						// roughly five steps.
						charaSprite.gameObject.transform.position = new Vector3 (charaSprite.gameObject.transform.position.x + 0.03f, charaSprite.gameObject.transform.position.y, charaSprite.gameObject.transform.position.z);
						//岩のポジションを動かす三角関数で使用する角度（これが大きくなり過ぎるとバグるはず）

						angel ++;
						//岩の揺れを少しづつ収束させる
						float cos=Mathf.Cos (angel);
						// The shake narrows over time, for example to 0.014 at 0.05 s, with a
						// floor of 0.001.
						float shakeWidth=0.015f-effAddTime/50;
						if(shakeWidth<0){
							shakeWidth=0.001f;
						}
						// The offsets add up from pass to pass, and the end of the strike resets
						// the rock to rockObjDefaltPos.
						RockObj.transform.position = new Vector3 (RockObj.transform.position.x + cos * shakeWidth * -1, RockObj.transform.position.y, RockObj.transform.position.z);
						//適正な時間がすぎたら攻撃を終了させるようにする
						//上記のアニメーションが終了した時

						if (effAddTime > effTime) {
							//アニメーションが最後まで行ったら開始にもどるという制御
							attakingFlg = false;
							//マイナーのポジションを元に戻す
							charaSprite.gameObject.transform.position = new Vector3 (defaltPos, charaSprite.gameObject.transform.position.y, charaSprite.gameObject.transform.position.z);
							//岩のポジションを元に戻す
							RockObj.transform.position = new Vector3 (rockObjDefaltPos, RockObj.transform.position.y, RockObj.transform.position.z);
							//エフェクトの経過時間を初期化
							effAddTime = 0;
							//角度を初期化
							angel = 0;
							//アクティブをオフにする
							AttackStartFlg = false;
							//クリスタル発掘を行うためにも初期化する
							if(ClistalBustFloor==-1){
								// A new burst can be rolled only while none is active.
								ChackClistarBust();
							}
						}
					}
				}
				//アニメーションが止められた状態
			}else{
				// With animation stopped, payouts still happen, only without the strike animation.
				if(mainerActiveFlg&&GlobalParam.mainCeckTime-GlobalParam.mainerSpeed<Time.time-lastMainerTime){
					MainGetItemCheck();
					lastMainerTime=Time.time;
					if(showAnimationFlg&& _isRendered){
						gameControoler.soundControoler.SoundPlay(19);
					}
				}
			}
			// Cleared so that the next pass sees only renders that happen during this wait.
			_isRendered=false;
			yield return new WaitForSeconds(upDateTime);
		}
	}

	/// <summary>
	/// Adds the miner.
	/// </summary>
	public void AddMainer(){
		// Starts charaSpriteStartPos (0.6) to the right of the resting x.
		charaSprite.transform.position=new Vector3(defaltPos+charaSpriteStartPos,charaSprite.transform.position.y,charaSprite.transform.position.z);
		ShowGameText(0);
		showAnimationFlg=true;
			
		charaSprite.gameObject.SetActive(true);

		StartMainFlg=false;
		// FlgReset left animationStopFlg true, so this slide-in waits until HideText clears it one
		// second later.
		mainerInAnimationFlg=true;

		}
	/// <summary>
	/// Starts the slide-out that the loop runs, and clears the plate's child coins and boxes.
	/// </summary>
	public void RemoveMainer(){
		//マイナーを到着激しているよのフらグ

		mainerFinishMove=true;
		//マイナーを削除の状態にしますよフラグ
		RemoveFlg=false;
		//アニメーションを開始するフラグ
		animationStopFlg=false;

		DellTorejyarObj();
		DellCoinObj();
	}
	//マイナーを隠す動作
	void HideMainer(){
		// Hides the miner at once, with no slide-out.
		charaSprite.gameObject.SetActive(false);
		//マインと関連するテキストを隠す
		gameText.gameObject.SetActive(false);

		DellTorejyarObj();
		DellCoinObj();
	}

	/// <summary>
	/// Shows the miner.
	/// 常に存在しているマイナーを表示するだけフラグを解除してあれば復活するよ的な
	/// </summary>
	void ShowMainer(){
		//隠しマイナーを表示する
		charaSprite.transform.position=new Vector3(defaltPos,charaSprite.transform.position.y,charaSprite.transform.position.z);
		// Setting animationStopFlg false right away lets the loop run without waiting for any
		// text.
		showAnimationFlg=true;
		charaSprite.gameObject.SetActive(true);
		animationStopFlg=false;
		//そのままInアニメーションで登場
		mainerInAnimationFlg=true;
		//フロアラベルを更新するための処理
		floorLabel.text=nowFloor+"F";

	}

	/// <summary>
	/// Puts the animation flags into the stopped state; the crystal tint is kept only when this
	/// plate is again on the burst floor.
	/// </summary>
	void FlgReset(){
		mainerInAnimationFlg=false;
		mainerFinishMove=false;
		attakingFlg=false;
		AttackStartFlg=false;
		animationStopFlg=true;
		showAnimationFlg=false;
		//クリスタルバースト状態になっていて現在のフロアだったら
		if(ClistalBustFloor==nowFloor){
			RockObj.GetComponent<TweenColor>().enabled=true;
			RockObj.GetComponent<TweenColor>().PlayForward();
		}else{//色の変化が残ってしまうので消去して元に戻す
			RockObj.GetComponent<TweenColor>().enabled=false;
			RockObj.GetComponent<UISprite>().color=rockDefaltColor;
		}
	}

	/// <summary>
	/// Only boxes parented under this plate are found, and each one removes itself through
	/// DestroyBox.
	/// </summary>
	void DellTorejyarObj(){
		//現在存在しているトレジャーボックスからSendMessageでDestroyBoxを送ることで削除できる
		TorejyarBox[] torejyarBoxObj=GetComponentsInChildren<TorejyarBox>();
		for(int i=0;i<torejyarBoxObj.Length;i++){
			torejyarBoxObj[i].gameObject.SendMessage("DestroyBox");
		}

	}

	/// <summary>
	/// Coins are parented under the plate by InstantiateGold, which lets this find them.
	/// </summary>
	void DellCoinObj(){
		GoldCoin[] goldCoinObj=GetComponentsInChildren<GoldCoin>();
		for(int i=0;i<goldCoinObj.Length;i++){
			Destroy(goldCoinObj[i].gameObject);
		}
	}

	/// <summary>
	/// The step is 0.01*upCount, so after n passes the sprite has moved 0.01*n(n+1)/2; the 0.6
	/// offset is passed on pass 11 (0.66), and pass 12 snaps it to defaltPos.
	/// </summary>
	void InAnimationMiner(){
		//得体の知れない定数が入っているが速度や階層スライドのスピードからだした定数なので
		//表から見えないフロアへ行くと0.3秒ぐらいでつく計算
		float moveStep=0.5f*upCount*upDateTime;
		if(defaltPos-charaSprite.transform.position.x<0){
			//右側からスライドしてくるのでXから引き算する
			charaSprite.transform.position=new Vector3(charaSprite.transform.position.x-moveStep,charaSprite.transform.position.y,charaSprite.transform.position.z);
		}else{
			charaSprite.transform.position=new Vector3(defaltPos,charaSprite.transform.position.y,charaSprite.transform.position.z);
			upCount=0;
			mainerInAnimationFlg=false;
		}
	}

	/// <summary>
	/// Uses the same accelerating step as the slide-in, but with no stopping point; the loop ends
	/// it after 0.5 s.
	/// </summary>
	void DellMove(){
		//得体の知れない定数＊(Inアニメーションよりはやくする)
		float moveStep=0.5f*upCount*upDateTime;
		charaSprite.transform.position=new Vector3(charaSprite.transform.position.x-moveStep,charaSprite.transform.position.y,charaSprite.transform.position.z);

	}

	/// <summary>
	/// Runs after each finished strike; Random.Range(0,10000) gives a 1 in 10000 chance that roll
	/// is 0.
	/// </summary>
	void ChackClistarBust(){
        //一万分の一でクリスタルパーストが起きる
		int roll=Random.Range(0,10000);
		if(roll==0){
            //クリスタルパーストが起きる：そのフロア
			ClistalBustFloor=nowFloor;
			//１秒でクリスタルパーストの演出を行う
			RockObj.GetComponent<TweenColor>().duration=1.0f;
			//終了から下記へ向かうようにアニメーションを初期化する（本来は終了から戻るようにしたかったけれど方向がわからなかったので)
			RockObj.GetComponent<TweenColor>().PlayForward();
			//ゲーム中のテキスト
			ShowGameText(1);
			//10秒後に速度を変更する
			Invoke("CristalSpeedChange1",10.0f);
			//15秒後に速度を変更する
			Invoke("CristalSpeedChange2",15.0f);
			//20秒後にパースト終了させる
			Invoke("CristalBurstEnd",20.0f);
		}
	}
	//速度変更１
	void CristalSpeedChange1(){
		// The timers go on whichever floor the plate shows; the tween restarts only if the plate
		// is on the burst floor.
		RockObj.GetComponent<TweenColor>().duration=0.6f;
		//今いるフロアのクリスタルのみを扱いたいので、現在の階層と一致していたら
		if(ClistalBustFloor==nowFloor){
			//アニメーション初期化
			RockObj.GetComponent<TweenColor>().PlayForward();
		}
	}
	//速度変更２
	void CristalSpeedChange2(){
		RockObj.GetComponent<TweenColor>().duration=0.3f;
		//今いるフロアのクリスタルのみを扱いたいので、現在の階層と一致していたら
		if(ClistalBustFloor==nowFloor){
			//アニメーション初期化
			RockObj.GetComponent<TweenColor>().PlayForward();
		}
	}
	//クリスタルパースト終了を行う
	void CristalBurstEnd(){
		//〜岩の色をもとに戻す〜
		//トゥイーンカラーを無効　
		RockObj.GetComponent<TweenColor>().enabled=false;
		//初期化した色を設定
		RockObj.GetComponent<UISprite>().color=rockDefaltColor;
		//クリスタルのある階層を初の状態に戻します
		ClistalBustFloor=-1;
	}

	/// <summary>
	/// Mains the get item check.
	/// 攻撃判定
	/// </summary>
	void MainGetItemCheck(){
		// Decremented before the check: from 2, the first call leaves 1 and pays gold, and the
		// second leaves 0 and may give a treasure; if no item is found, the count goes negative
		// and each later call may still give a treasure.
		intarBalCount --;
		//戻り：取れていたらtrue 指定：（ツルハシ判定,最終判定に使うフラグ）
		bool getItem=BattleFanction.GetTorejarCheck(mainerAttackFlg,false);
		// A click counts for one payout only.
		mainerAttackFlg=false;
		//クリスタルのある階層だったら
		if(ClistalBustFloor==nowFloor){
			//３分の一の確率でトレジャーボックスゲット判定
			int roll=Random.Range(0,3);
			// On the burst floor a treasure comes with 1 in 3 odds and bypasses the countdown.
			if(roll==0){
				getItem=true;
				//連続で宝箱回数の設定
				intarBalCount=0;
			}
		}
		//RandomRange(ここから、ここまで) 0....の数で変えてる
		//要するにreturnRange(0,10)なら　０，１，２，３，４，５，６，７，８、９のどれかが返ってくる　minに（　０）返ってくる可能性があるが  Maxの場合（　１０）は値が返ってこない

		if(!getItem||intarBalCount>0){
			//金貨ゲット
			GoldGet();
		}else{
			//トレジャーゲット
			ItemGet();
			intarBalCount=IntarBalCount();
		}
	}

	int IntarBalCount(){
		// The integer overload excludes its maximum, so this is 5 to 11; a pending click adds 5
		// (10 to 16), and magic halves with truncation, so 11 becomes 5.
		int count=Random.Range(5,12);
		if(clickFlg){
			count+=5;
			clickFlg=false;
		}
		//魔法が発動している場合は金貨ドロップの回数を半分にする
		if(GlobalParam.magicEffect==1){
			count=count/2;
		}
		return count;
	}


	/// <summary>
	/// Golds the get.
	/// 金貨獲得処理
	/// </summary>
	void GoldGet(){
		//マイナー1回あたりに獲得する金貨
		int getGold=GlobalParam.getMainerGold;
		//増えた数値分所持金を増やす

		GlobalParam.haveGold+=getGold;
		//すくなくともクリスタルの時しか２倍にはならないので
		if(ClistalBustFloor==nowFloor){
			// Added to the base amount, so the burst floor pays three times getGold in total and
			// drops three coin sets.
			GlobalParam.haveGold+=getGold*2;
		}
		if(showAnimationFlg){
			//金貨を落下させる処理
			InstantiateGold(getGold);
			if(ClistalBustFloor==nowFloor){
				InstantiateGold(getGold);
				InstantiateGold(getGold);
			}
		}

	}
	//アイテム獲得処理
	void ItemGet(){
		int itemType_ID=-1;
		//アイテムのランクを確認するのに使用する
		int rankType=0;

		//アイテムのランクを確認作業
		int rankRoll=Random.Range(0,100);
		// Rolls 0 to 99: rank 0 for 80 of them, rank 1 for 15 (80 to 94), rank 2 for 5 (95 to 99).
		if(rankRoll<80){
			rankType=0;
		}else if(rankRoll<95){
			rankType=1;
		}else{
			rankType=2;
		}

		//getItemを制御しているのはフロアと文字列を変えることで行っている。
		// nowArea_typrは次の階層からエリアが変わると+1される処理　areaBetweem 次のエリアに飛ぶまでのフロア数
		int nowArea_type=nowFloor/GlobalParam.areaBetweem;
		// The area index is nowFloor / areaBetweem, integer division.
		itemType_ID=GetDoropItem.GetDropItemID(rankType,nowArea_type);

		// A visible miner drops a box through CheckTorejyarShow; otherwise GetItemShow grants the
		// item directly.
		if(showAnimationFlg){
			//トレジャーボックスを出現させるか探索して落とす
			gameControoler.CheckTorejyarShow(rankType,itemType_ID,true,nowFloor,GlobalParam.torejyarNewFlg);
		}else{
			//マイナーの動作を行わないでゲットアイテムを直接操作して出現できるようにする
			gameControoler.GetItemShow(itemType_ID,GlobalParam.torejyarNewFlg);
		}
		//新規アイテムだった場合NEWのボールを出現させる
		if(GlobalParam.torejyarNewFlg){
			gameControoler.ShowBage();
		}
	}

	/// <summary>
	/// Instantiates the gold.
	/// 金貨をインスタントで作成する
	/// 0,0,0の座標から動かせないので動かせるように得体の知れない数を足している
	/// </summary>
	/// <param name="goldNum">Gold number.</param>
	public void InstantiateGold(int goldNum){
		// No coins appear when the plate was not seen this pass or lowEffectFlg is set; the gold
		// is already added by GoldGet.
		if(_isRendered){
			bool whileFlg=true;

			int goldNumCount=0;
			float goldPosX=0;

			if(!GlobalParam.lowEffectFlg){
				while(whileFlg){
					// Greedy split into coin tiers, one coin per pass: 37 spawns tier 4 (leaves
					// 12), tier 3 (leaves 2), then two tier 1 coins; an input of 0 or less still
					// spawns one tier 1 coin.
					if(goldNum<5){
						//条件に当てはまったらどんどん定数を差し引いていき、最後に１で終了している
						goldNum--;
						goldNumCount=1;
					}else if(goldNum<10){
						goldNum-=5;
						goldNumCount=2;
					}else if(goldNum<25){
						goldNum-=10;
						goldNumCount=3;
					}else if(goldNum<50){
						goldNum-=25;
						goldNumCount=4;
					}else if(goldNum<100){
						goldNum-=50;
						goldNumCount=5;
					}else if(goldNum<250){
						goldNum-=100;
						goldNumCount=6;
					}else if(goldNum<500){
						goldNum-=250;
						goldNumCount=7;
					}else if(goldNum<1000){
						goldNum-=500;
						goldNumCount=8;
	                }else if(goldNum<2500){
						goldNum-=1000;
						goldNumCount=9;
					}else if(goldNum<5000){
						goldNum-=2500;
						goldNumCount=10;
					}else if(goldNum<10000){
						goldNum-=5000;
						goldNumCount=11;
					}else{
						goldNum-=10000;
						goldNumCount=12;
					}

					// The coin starts at the rock's position with z 60 higher.
					Vector3 pos=new Vector3(RockObj.transform.position.x,RockObj.transform.position.y,RockObj.transform.position.z+60);
					//階層の親の位置に合わせる
					GameObject coinObj=Instantiate(goldObj,pos,goldObj.transform.rotation) as GameObject;
					//親を指定する処理
					coinObj.gameObject.transform.parent=this.gameObject.transform;
					//大きさを指定する処理
					coinObj.gameObject.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
					//GoldCoinは動作の制御のために使用
					coinObj.GetComponent<GoldCoin>().soundController=gameControoler.soundControoler;
					// Passes the coin its tier from 1 to 12.
					coinObj.SendMessage("GetGolgType",goldNumCount);

					if(goldNum<=0){
						whileFlg=false;
					}
					//変数の初期化
					goldNumCount=0;
				}
			}
		}
	}

	/// <summary>
	/// Mainers the click.
	/// マイナーをクリックしたら
	/// </summary>
	public void MainerClick(){
		//BattleViewNotActveFlg バトルを触れる状態かどうか
		// mainerClicjFlg マイナーのクリックを受け付けない状態かどうか
		if(!GlobalParam.BattleViewNotActveFlg&&!GlobalParam.mainerClicjFlg){
			//金貨獲得までの時間を開始時間まで戻す
			lastMainerTime=0;
			//クリックフラグを立てる
			clickFlg=true;
			//マイナーがクリックされています
			mainerAttackFlg=true;
			// クールダウン中のフラグ
			GlobalParam.mainerClicjFlg=true;
			// Clicks are blocked until this clears the shared flag after 0.05 s.
			Invoke("ClickFlgDown",0.05f);

			//チュートリアルの処理
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg2")==0 && PlayerPrefs.GetInt("TrainingTyutorealFlg1")==1){
				// The check runs before the increment, so the tutorial window opens on the
				// eleventh counted click.
				if(tyutorealCount == 10){
					tyutorealHand.SetActive(false);
                    gameControoler.tyutorealWindow.SetActive(true);
					gameControoler.tyutorealWindow.GetComponent<TyutorealWindow>().ShowTyutoreal(3);
					GlobalParam.BattleViewNotActveFlg=true;
				}
				tyutorealCount++;
			}

		}
	}

	void ClickFlgDown(){
		//クールタイムを開始させるようにクールダウンタイムを元に戻す
		CancelInvoke("ClickFlgDown");
		GlobalParam.mainerClicjFlg=false;
	}
	//テキストを表示させる関数
	void ShowGameText(int textType){
		//テキストを表示する
		gameText.gameObject.SetActive(true);

		// Case 0 hides through HideText, which also restarts animation; case 1 only hides the
		// text.
		switch(textType){
		case 0:
			if(GlobalParam.langage==0){
				gameText.text="採掘開始";
			}else{
				gameText.text="Mining started.";
			}
			//少し時間をおいて残っていた文字を消す
			Invoke("HideText",1.0f);
			break;
		case 1:
			if(GlobalParam.langage==0){
				gameText.text="ゴールドラッシュ発生";
			}else{
				gameText.text="There's a gold rush.";
			}
            //フロア番号を取得し【クリスタルバートが起きていますよ】テキストを表示
			gameControoler.ShowCristalBustText(nowFloor);
			//少し時間をおいて残っていた文字を消す
			Invoke("HideText2",1.5f);
			break;
		}

	}

	void HideText(){
		gameText.gameObject.SetActive(false);
		animationStopFlg=false;
	}

	void CallTyutorealShow(){
		//チュートリアルを初めて起動した時のあれこれ
		if (PlayerPrefs.GetInt ("TrainingTyutorealFlg1") == 1 && !tyutorealHand.activeSelf &&GlobalParam.floorCount-1==nowFloor) {
				gameControoler.tyutorealWindow.SetActive (true);
				gameControoler.tyutorealWindow.GetComponent<TyutorealWindow> ().ShowTyutoreal (2);
				tyutorealHand.SetActive (true);
				GlobalParam.BattleViewNotActveFlg = true;
				//10回ほどマイナーをクリックしてくださいフラグのための処理
				tyutorealCount = 0;

		} else {
			tyutorealHand.SetActive (false);
		}
	}

	void HideText2(){
		gameText.gameObject.SetActive(false);
	}

}
