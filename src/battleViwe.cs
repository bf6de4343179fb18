/*
 * Runs the battle screen's status display and short-lived visuals. Start reads shared GlobalParam
 * values to set the floor label, background, cost bar, subtitle and stamina bar, registers this
 * instance in BattleFanction.battleBiwe, and starts a loop that every 0.025 s regenerates stamina,
 * redraws the stamina bar and steps the shown cost toward GlobalParam.cost. Other battle code
 * calls the public Show and Instantiate methods to spawn numbers, hit effects, skill names, state
 * icons, coins, treasure boxes and banner text, parented under UIPanel.
 * GlobalParam.isBattlePlateRenderFlg is set when the main camera draws this object and cleared by
 * the loop on each tick, and most spawning checks it, so those visuals appear only while the plate
 * has been drawn recently.
 */
using UnityEngine;
using System.Collections;

public class BattleViwe : MonoBehaviour {

    /// <summary>
    /// Used to reach gameControoler.soundControoler for every sound played here, and to hand
    /// gameControoler to spawned coins and treasure boxes.
    /// </summary>
    public BattleControler battleControoler;

    /// <summary>
    /// Indexed by effectID in ShowEffect; the same ID selects a row of SkillData.EffectData and is
    /// passed to EffectSoundPlay.
    /// </summary>
    public GameObject[] HitEff;

    /// <summary>
    /// Indexed by the same target index as GlobalParam.objDefaltPos: spawned objects take their x
    /// and z from objDefaltPos and their y from the matching sprite here.
    /// </summary>
    public SpriteControolor[] charaSprite;

    /// <summary>
    /// Prefab for damage numbers; its rotation is also used for heal text and hit effects.
    /// </summary>
    public GameObject DamageText;
    /// <summary>
    /// Heal numbers are spawned from this prefab, and their label colour is then replaced with
    /// healTextColor.
    /// </summary>
    public GameObject HealText;
    public Color healTextColor;

    /// <summary>
    /// Tinted in Start with a bgColor entry picked from the floor number.
    /// </summary>
    public UITexture backSprite;

    /// <summary>
    /// Its default, pressed and hover colours are all set to the same tint as backSprite, so
    /// pressing or hovering leaves the background colour unchanged.
    /// </summary>
    public UIButton backSpriteButton;

    /// <summary>
    /// Shows whether the floor is conquered or in progress; its alpha tween runs only in the
    /// in-progress case.
    /// </summary>
    public UILabel SubText;

    /// <summary>
    /// Value is stamina divided by the effective maximum, which is maxStamina plus addStamina[0] to
    /// addStamina[4]; that sum is rebuilt wherever it is needed.
    /// </summary>
    public UIProgressBar staminaBar;
    public UILabel staminaLabel;

    private float maxDistance = 0f;
    private float tmpDistance = 0f;
    private int unitID;

    /// <summary>
    /// Cost value the bar currently shows. It trails GlobalParam.cost, and MoveCostBar moves it one
    /// step per tick. It stays 0 when retrunFlg is set.
    /// </summary>
    private int nowCost = 0;

    public UILabel floorText;

    /// <summary>
    /// Needs at least three entries, because Start caps its index at 2.
    /// </summary>
    public Color[] bgColor;

    public UILabel distanceLabel;

    /// <summary>
    /// Period of the UpdateFanction loop in seconds, also used to scale stamina regeneration per
    /// tick.
    /// </summary>
    private float upDateTime = 0.025f;


    /// <summary>
    /// Stamina bar colour saved in Start before any tween runs, so it can be restored once stamina
    /// is 1 or more again.
    /// </summary>
    private Color defaltBatColor;

    public GameObject textWindow;

    /// <summary>
    /// True while the low-stamina colour tween has already been started, so it is started only once
    /// per low spell.
    /// </summary>
    private bool colorTweenFlg;

    /// <summary>
    /// Cost bar value is the shown cost over maxCost, cut down to two decimals by ToRoundDown.
    /// </summary>
    public UIProgressBar costBar;
    public UISprite costBarSprite;
    public UILabel costParLabel;

    public GameObject messageWindow;
    /// <summary>
    /// Parent for every spawned effect, number, coin and box.
    /// </summary>
    public GameObject UIPanel;

    // バー等を表示するかどうか
    void OnWillRenderObject() {
        //アタッチしているカメラにしか描画しない
        if (Camera.current.tag == "MainCamera")
        {
            // Unity calls OnWillRenderObject once for each camera about to render this object, so
            // the tag check sets the flag only for the main camera's pass. UpdateFanction clears
            // it on every tick, so true means drawn since the last tick.
            GlobalParam.isBattlePlateRenderFlg = true;
        }
    }

    void Start () {

        // Read first, while the sprite still has its scene colour and before any TweenColor has
        // changed it.
        defaltBatColor = staminaBar.GetComponent<UISprite>().color;

        //スタミナゲージのクラスを初期化
        BattleFanction.battleBiwe = this;
        //現在の階を表示
        floorText.text = GlobalParam.floorCount + "F";

        //背景を表示
        int tmpBGNum = (GlobalParam.floorCount -1) / 50;
        // Picks a background tint by floor: floors 1–50 give 0, 51–100 give 1, and anything higher
        // is capped at 2. For example, floor 51 gives 50/50 = 1, and floor 180 gives 179/50 = 3,
        // capped to 2.
        if (tmpBGNum > 2)
        {
            tmpBGNum = 2;
        }

        // The texture is loaded from Resources by name. SPDansionFlg chooses between two textures,
        // and the tint is applied to both the same way.
        if (GlobalParam.SPDansionFlg)
        {
            backSprite.mainTexture = Resources.Load("back1-battle") as Texture;
        }
        else
        {
            backSprite.mainTexture = Resources.Load("back0-battle") as Texture;
        }
        
        backSprite.color = bgColor[tmpBGNum];
        backSpriteButton.defaultColor = bgColor[tmpBGNum];
        backSpriteButton.pressed = bgColor[tmpBGNum];
        backSpriteButton.hover = bgColor[tmpBGNum];

        //コストバー
        if (GlobalParam.retrunFlg)
        {
            // When retrunFlg is set, the bar is shown full and nowCost stays 0; UpdateFanction
            // skips MoveCostBar in this case, so the bar never moves.
            costParLabel.text = "100%";
            costBar.value = 1f;
        }
        else
        {
            nowCost = GlobalParam.cost;
            // The float casts avoid integer division. Example: cost 37 of 120 gives 0.30833…,
            // ToRoundDown gives 0.30, and the label reads "30%" because G15 formatting drops the
            // tiny error in 0.3 × 100.
            double tmpCostPer = ((float)nowCost / (float)GlobalParam.maxCost);
            tmpCostPer = BattleViwe.ToRoundDown(tmpCostPer, 2);
            costBar.value = (float)tmpCostPer;
            costParLabel.text = (tmpCostPer * 100).ToString("G15") + "%";
        }

        if (GlobalParam.retrunFlg)
        {
            // The fade tween is turned off for the conquered text and on for the in-progress text.
            SubText.GetComponent<TweenAlpha>().enabled = false;
            if (GlobalParam.langage == 0)
            {
                SubText.text = "制圧済み";
            }
            else
            {
                SubText.text = "Conquered.";
            }
        }
        else
        {
            SubText.GetComponent<TweenAlpha>().enabled = true;
            if (GlobalParam.langage == 0)
            {
                SubText.text = "制圧中";
            }
            else
            {
                SubText.text = "Now conquering.";
            }
        }
        

        //スタミナバー
        int tmpStamina = (int)GlobalParam.stamina;
        // Negative stamina is shown as 0 in the label only; the bar below divides the raw value.
        if (tmpStamina < 0)
        {
            tmpStamina = 0;
        }
        

        if (GlobalParam.langage == 0)
        {
            // Label reads like "Stamina  12/30", with the integer part of current stamina over the
            // effective maximum.
            staminaLabel.text = "スタミナ  " + tmpStamina + "/" +
                                (GlobalParam.maxStamina + (GlobalParam.addStamina[0] +
                                GlobalParam.addStamina[1] + GlobalParam.addStamina[2] +
                                GlobalParam.addStamina[3] + GlobalParam.addStamina[4]));
        }
        else
        {
            staminaLabel.text = "Stamina  " + tmpStamina + "/" +
                                (GlobalParam.maxStamina + (GlobalParam.addStamina[0] +
                                GlobalParam.addStamina[1] + GlobalParam.addStamina[2] +
                                GlobalParam.addStamina[3] + GlobalParam.addStamina[4]));
        }


        staminaBar.value = GlobalParam.stamina / (GlobalParam.maxStamina + (GlobalParam.addStamina[0] +
                                                                            GlobalParam.addStamina[1] + GlobalParam.addStamina[2] +
                                                                            GlobalParam.addStamina[3] + GlobalParam.addStamina[4]));

        // Started by name, so StopCoroutine("UpdateFanction") can stop it. Otherwise it runs until
        // this object is disabled or destroyed.
        StartCoroutine("UpdateFanction");

        
    }

    //スタミナゲージの更新
    private IEnumerator UpdateFanction()
    {
        // Endless loop with one pass per upDateTime wait.
        while (true)
        {
            //コストゲージが動いているなら
            if (!GlobalParam.retrunFlg)
            {
                // MoveCostBar is called only while the shown cost differs from the real one, and
                // each call moves it one step closer.
                if (nowCost != GlobalParam.cost)
                {
                    MoveCostBar();
                }
            }


            //スタミナが最大値でないなら
            if (GlobalParam.stamina < (GlobalParam.maxStamina + (GlobalParam.addStamina[0] +
                                                                 GlobalParam.addStamina[1] + GlobalParam.addStamina[2] +
                                                                 GlobalParam.addStamina[3] + GlobalParam.addStamina[4])))
            {
                //スタミナを回復
                GlobalParam.stamina += (upDateTime / 0.7f);

                //スタミナゲージを更新
                staminaBar.value = GlobalParam.stamina / (GlobalParam.maxStamina + (GlobalParam.addStamina[0] +
                                                                                    GlobalParam.addStamina[1] + GlobalParam.addStamina[2] +
                                                                                    GlobalParam.addStamina[3] + GlobalParam.addStamina[4]));

                // Regeneration adds upDateTime / 0.7 ≈ 0.0357 per tick. That is about 1.43 stamina
                // per second if ticks were exactly 0.025 s apart; WaitForSeconds resumes on a
                // frame, so the real rate follows frame timing. The last tick can pass the maximum
                // slightly (29.98 → about 30.016 with a maximum of 30), and after that the check
                // stops regeneration.
                int tmpStamina = (int)GlobalParam.stamina;
                if (tmpStamina < 0)
                {
                    tmpStamina = 0;
                }
                
                if (GlobalParam.langage == 0)
                {
                    staminaLabel.text = "スタミナ  " + tmpStamina + "/" +
                                        (GlobalParam.maxStamina + (GlobalParam.addStamina[0] +
                                        GlobalParam.addStamina[1] + GlobalParam.addStamina[2] +
                                        GlobalParam.addStamina[3] + GlobalParam.addStamina[4]));
                }
                else
                {
                    staminaLabel.text = "Stamina  " + tmpStamina + "/" +
                                        (GlobalParam.maxStamina + (GlobalParam.addStamina[0] +
                                        GlobalParam.addStamina[1] + GlobalParam.addStamina[2] +
                                        GlobalParam.addStamina[3] + GlobalParam.addStamina[4]));
                }


                //スタミナが1以下なら
                if(GlobalParam.stamina < 1)
                {
                    //呼ばれていない場合に呼ぶ
                    if (colorTweenFlg == false)
                    {
                        // The colour tween is started once when stamina drops below 1, and
                        // colorTweenFlg keeps later ticks from restarting it.
                        staminaBar.GetComponent<TweenColor>().PlayForward();
                        colorTweenFlg = true;
                    }
                }
                else
                {
                    //以上になったらtweenデフォルト色に戻す
                    staminaBar.GetComponent<TweenColor>().enabled = false;
                    // Disabling the tween leaves whatever colour it last set, so the saved default
                    // colour is written back directly.
                    staminaBar.GetComponent<UISprite>().color = defaltBatColor;
                    colorTweenFlg = false;
                }
                
            }

            //エフェクト表示判定
            GlobalParam.isBattlePlateRenderFlg = false;

            // The render flag was cleared just above. If the main camera draws this object before
            // the next tick, OnWillRenderObject sets it again; otherwise spawn methods that check
            // it will skip their visuals.
            yield return new WaitForSeconds(upDateTime);
        }
    }
    //コストバーを動かす
    private void MoveCostBar()
    {
        //中間コスト比
        int tmpBetweenCost = 0;
        //ゲージのみで操作する場合の値
        int nextCost = 0;

        // A positive gap means the shown cost is above the real cost, so it moves down; a negative
        // gap means it moves up.
        tmpBetweenCost = nowCost - GlobalParam.cost;

        //現在値を代入
        nextCost = nowCost;

        //+の場合
        if (tmpBetweenCost > 0)
        {
            // While the battle step is BATTLEEND, downward moves are skipped, so the bar holds its
            // value and this method keeps running each tick.
            if (GlobalParam.nowStep != GlobalParam.STEP.BATTLEEND)
            {
                // Step size grows with the gap: under 5 it is 1, under 25 it is 5, under 100 it is
                // 25, under 250 it is 50, under 500 it is 100, otherwise 250. Each step is no
                // larger than the gap, so the shown value reaches the target exactly. Example:
                // shown 130, real 100, gap 30 gives a step of 25 to 105; then a gap of 5 gives a
                // step of 5 to 100.
                if (tmpBetweenCost < 5)
                {
                    nextCost -= 1;
                }
                else if (tmpBetweenCost < 25)
                {
                    nextCost -= 5;
                }
                else if (tmpBetweenCost < 100)
                {
                    nextCost -= 25;
                }
                else if (tmpBetweenCost < 250)
                {
                    nextCost -= 50;
                }
                else if (tmpBetweenCost < 500)
                {
                    nextCost -= 100;
                }
                else
                {
                    nextCost -= 250;
                }
            }
            
        }
        else if (tmpBetweenCost < 0)
        {
            // Mirror of the downward steps for upward moves; these run whatever the battle step
            // is.
            if (tmpBetweenCost > -5)
            {
                nextCost += 1;
            }
            else if (tmpBetweenCost > -25)
            {
                nextCost += 5;
            }
            else if (tmpBetweenCost > -100)
            {
                nextCost += 25;
            }
            else if (tmpBetweenCost> -250)
            {
                nextCost += 50;
            }
            else if (tmpBetweenCost > -500)
            {
                nextCost += 100;
            }
            else
            {
                nextCost += 250;
            }
        }

        //コスト率を出力
        double tmpCostPer = ((float)nextCost / (float)GlobalParam.maxCost);
        //残りコスト割合算出
        tmpCostPer = BattleViwe.ToRoundDown(tmpCostPer, 2);

        //ゲージに反映
        costBar.value = (float)tmpCostPer;

        //現在値に代入
        nowCost = nextCost;

        //最大値以上なら最大値にして終了
        if (nowCost > GlobalParam.maxCost)
        {
            // The bar was already set from the unclamped value above; this clamp keeps nowCost in
            // 0..maxCost and forces the label to 100% or 0%.
            nowCost = GlobalParam.maxCost;
            tmpCostPer = 1;
        }
        else if (nowCost <= 0)
        {
            nowCost = 0;
            tmpCostPer = 0;
        }
        
        costParLabel.text = ((tmpCostPer * 100).ToString("G15") + "%");
    }
    //小数点以下切り下げ
    public static double ToRoundDown(double dValue, int iDigits)
    {
        // Cuts toward zero to iDigits decimals: Floor for positive values, Ceiling for zero or
        // negative ones. Example with 2 digits: 0.6789 × 100 = 67.89, Floor gives 67, so 0.67;
        // -0.6789 gives -0.67.
        double dCoef = System.Math.Pow(10, iDigits);

        return dValue > 0 ? System.Math.Floor(dValue * dCoef) / dCoef :
                            System.Math.Ceiling(dValue * dCoef) / dCoef;
    }

    //ヒットエフェクトの生成命令
    public void ShowEffect(int targetDataIndex, int effectID)
    {

        //エフェクトプレハブ生成
        if (!GlobalParam.lowEffectFlg && GlobalParam.isBattlePlateRenderFlg)
        {
            // The effect object is created only when low-effect mode is off and the plate was
            // drawn recently, but the sound at the end plays either way.
            GameObject hitEffObj = null;

            hitEffObj = Instantiate(this.HitEff[effectID], Vector3.zero, DamageText.transform.rotation) as GameObject;
            // EffectData columns control placement. Column 1 equal to 0 adds a random x offset of
            // up to ±0.07. Column 0 equal to 0 raises y by the sprite's middolPoint; otherwise the
            // sprite's own y is used. x and z come from objDefaltPos.
            float tmpRandomX = 0.0f;


            //0なら横方向の乱数
            if (SkillData.EffectData[effectID, 1] == 0)
            {
                tmpRandomX = Random.Range(-0.07f, 0.07f);
            }

            //0なら敵エフェクトと同じ位置
            if (SkillData.EffectData[effectID, 0] == 0)
            {
                //エフェクト座標
                hitEffObj.transform.position = new Vector3(GlobalParam.objDefaltPos[targetDataIndex].x + tmpRandomX,
                                                               charaSprite[targetDataIndex].transform.position.y + charaSprite[targetDataIndex].middolPoint,
                                                               GlobalParam.objDefaltPos[targetDataIndex].z);
            }
            else
            {
                //エフェクト座標
                hitEffObj.transform.position = new Vector3(GlobalParam.objDefaltPos[targetDataIndex].x + tmpRandomX,
                                                               charaSprite[targetDataIndex].transform.position.y,
                                                               GlobalParam.objDefaltPos[targetDataIndex].z);
            }

            //エフェクト親
            hitEffObj.transform.parent = UIPanel.gameObject.transform;

            //エフェクトの大きさ
            hitEffObj.transform.localScale = new Vector3(1, 1, 1);

            //エフェクトをしてフリップ以外なら反転
            //0なら味方対象
            if (SkillData.EffectData[effectID, 2] == 0 && targetDataIndex < GlobalParam.playerPartyNum)
            {
                // The sprite is flipped only when column 2 is 0 and the target index is below
                // playerPartyNum, meaning the target is in the player's party.
                hitEffObj.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
            }
            //消しちゃう
            Destroy(hitEffObj, 1);
        }
        // Plays the sound for effectID even when no effect object was created.
        battleControoler.gameControoler.soundControoler.EffectSoundPlay(effectID);
    }
    //戦闘系の文字だす
    public GameObject GameText;
    /// <summary>
    /// Needs at least two entries: [0] is the gradient top and [1] the gradient bottom for every
    /// banner.
    /// </summary>
    public Color[] textColor;
    /// <summary>
    /// Index [0] is the tween duration for case 0 and ShowGameStartText, [1] is the hide delay for
    /// case 0, and [2] is the tween duration for all other cases.
    /// </summary>
    public float[] gametextDurationTime;
    /// <summary>
    /// Shows a banner chosen by gameTextNum and schedules HideText by name. Cases 6–8 and unlisted
    /// values only reset the scale tween.
    /// </summary>
    public void GameTextShow(int gameTextNum)
    {
        // The scale tween is reset before every banner so it does not continue from where the
        // previous banner left it.
        GameText.GetComponent<TweenScale>().ResetToBeginning();
        switch (gameTextNum)
        {
            case 0:
                {
                    // The object is activated before the label lookups; GetComponentInChildren
                    // skips inactive objects by default and checks the object itself first.
                    GameText.SetActive(true);
                    GameText.GetComponent<TweenScale>().duration = gametextDurationTime[0];
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<UILabel>().gradientTop = textColor[0];
                    GameText.GetComponent<UILabel>().gradientBottom = textColor[1];

                    // On a floor already conquered, case 0 shows the search text; otherwise it
                    // shows the conquest text. Both are prefixed with the floor number.
                    if (GlobalParam.retrunFlg)
                    {
                        if (GlobalParam.langage == 0)
                        {
                            GameText.GetComponentInChildren<UILabel>().text = "" + GlobalParam.floorCount + "F\n探索開始";
                        }
                        else
                        {
                            GameText.GetComponentInChildren<UILabel>().text = "" + GlobalParam.floorCount + "F\nSearch started.";
                        }
                    }
                    else
                    {
                        if (GlobalParam.langage == 0)
                        {
                            GameText.GetComponentInChildren<UILabel>().text = "" + GlobalParam.floorCount + "F\n制圧開始";
                        }
                        else
                        {
                            GameText.GetComponentInChildren<UILabel>().text = "" + GlobalParam.floorCount + "F\nConquest started.";
                        }
                    }

                    // Case 0 alone uses a configurable hide delay; the other cases use fixed
                    // delays of 1.25 s or 2 s.
                    Invoke("HideText", gametextDurationTime[1]);
                    break;
                }
            case 1:
                {
                    GameText.SetActive(true);
                    GameText.GetComponent<TweenScale>().duration = gametextDurationTime[2];
                    GameText.GetComponent<TweenScale>().PlayForward();
                    // The tween is restarted right after PlayForward, so it always plays from its
                    // start even if it was mid-play.
                    GameText.GetComponent<TweenScale>().ResetToBeginning();
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<UILabel>().gradientTop = textColor[0];
                    GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
                    if (GlobalParam.langage == 0)
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "魔王決戦\n開始";
                    }
                    else
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "Boss battle\nstarted.";
                    }
                    
                    Invoke("HideText", 1.25f);
                    break;
                }
            case 2:
                {
                    GameText.SetActive(true);
                    GameText.GetComponent<TweenScale>().duration = gametextDurationTime[2];
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<TweenScale>().ResetToBeginning();
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<UILabel>().gradientTop = textColor[0];
                    GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
                    if (GlobalParam.langage == 0)
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "魔王撃破\n完了";
                    }
                    else
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "Devil King\ndefeated.";
                    }

                    // Only the defeat banners (cases 2 and 4) and the floor-conquered banner (case
                    // 5) play a sound.
                    battleControoler.gameControoler.soundControoler.SoundPlay(9);
                    Invoke("HideText", 1.25f);
                    break;
                }
            case 3:
                {
                    GameText.SetActive(true);
                    GameText.GetComponent<TweenScale>().duration = gametextDurationTime[2];
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<TweenScale>().ResetToBeginning();
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<UILabel>().gradientTop = textColor[0];
                    GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
                    if (GlobalParam.langage == 0)
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "BOSSバトル\n開始";
                    }
                    else
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "Boss battle\nstarted.";
                    }
                    Invoke("HideText", 1.25f);
                    break;
                }
            case 4:
                {
                    GameText.SetActive(true);
                    GameText.GetComponent<TweenScale>().duration = gametextDurationTime[2];
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<TweenScale>().ResetToBeginning();
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<UILabel>().gradientTop = textColor[0];
                    GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
                    if (GlobalParam.langage == 0)
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "BOSS撃破\n完了";
                    }
                    else
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "Boss\ndefeated.";
                    }
                    battleControoler.gameControoler.soundControoler.SoundPlay(9);
                    Invoke("HideText", 1.25f);
                    break;
                }
            case 5:
                {
                    GameText.SetActive(true);
                    GameText.GetComponent<TweenScale>().duration = gametextDurationTime[2];
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<TweenScale>().ResetToBeginning();
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<UILabel>().gradientTop = textColor[0];
                    GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
                    if (GlobalParam.langage == 0)
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "" + GlobalParam.floorCount + "F\n制圧完了";
                    }
                    else
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "" + GlobalParam.floorCount + "F\nConquered.";
                    }
                    battleControoler.gameControoler.soundControoler.SoundPlay(10);
                    
                    Invoke("HideText", 2f);
                    break;
                }
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                {
                    GameText.SetActive(true);
                    GameText.GetComponent<TweenScale>().duration = gametextDurationTime[2];
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<TweenScale>().ResetToBeginning();
                    GameText.GetComponent<TweenScale>().PlayForward();
                    GameText.GetComponent<UILabel>().gradientTop = textColor[0];
                    GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
                    if (GlobalParam.langage == 0)
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "ラッキーモンスター\n出現";
                    }
                    else
                    {
                        GameText.GetComponentInChildren<UILabel>().text = "Lucky monster\nhas appeared.";
                    }
                    Invoke("HideText", 1.25f);
                    break;
                }
        }
    }
    /// <summary>
    /// Called only through Invoke by name, so renaming it breaks those scheduled calls.
    /// </summary>
    void HideText()
    {
        GameText.SetActive(false);
    }
    /// <summary>
    /// Plays the scale tween in reverse with the Japanese start text, whatever the language
    /// setting, and hides it after gametextDurationTime[0].
    /// </summary>
    void ShowGameStartText()
    {
        GameText.GetComponent<TweenScale>().duration = gametextDurationTime[0];
        GameText.GetComponent<TweenScale>().PlayReverse();
        GameText.GetComponent<UILabel>().gradientTop = textColor[0];
        GameText.GetComponent<UILabel>().gradientBottom = textColor[1];
        GameText.GetComponent<UILabel>().text = "制圧開始";
        Invoke("HideText", gametextDurationTime[0]);
    }

    //ダメージを生成
    public void ShowDamageEffect(int targetDataIndex, int effectNum, int damage)
    {
        // A damage of -1 marks a miss: the number shows "MISS", HitDamage is skipped and sound 30
        // plays instead. An effectNum of -1 skips the hit effect. The number is spawned before the
        // effect.
        InstanceTextObj(targetDataIndex, damage, false);
        if (effectNum != -1)
        {
            ShowEffect(targetDataIndex, effectNum);
        }

        if(damage != -1)
        {
            charaSprite[targetDataIndex].HitDamage(damage);
        }
        else
        {
            battleControoler.gameControoler.soundControoler.EffectSoundPlay(30);
        }
        
    }

    //HP回復表示処理
    public void ShowHealEffect(int targetDataIndex, int effectNum, int healPoint)
    {
        // Unlike ShowDamageEffect, there is no -1 check here, so effectNum must be a valid effect
        // index.
        ShowEffect(targetDataIndex, effectNum);
        InstanceTextObj(targetDataIndex, healPoint, true);
    }

    //実際にテキストオブジェktを生成
    void InstanceTextObj(int targetNum, long damage, bool healFlg)
    {
        // A targetNum of -1 means there is no target, and nothing is spawned. The damage parameter
        // is long so callers can pass int values.
        if (GlobalParam.isBattlePlateRenderFlg && targetNum != -1)
        {
            GameObject DamageObj = null;
            if (healFlg)
            {
                DamageObj = Instantiate(HealText, Vector3.zero, DamageText.transform.rotation) as GameObject;
                DamageObj.GetComponent<UILabel>().color = healTextColor;
            }
            else
            {
                DamageObj = Instantiate(DamageText, Vector3.zero, DamageText.transform.rotation) as GameObject;
            }

            // A random x offset of up to ±0.07 keeps repeated numbers on the same target from
            // stacking exactly.
            float tmpRandomX = Random.Range(-0.07f, 0.07f);
            if (targetNum == 0 || targetNum == 2)
            {
                DamageObj.transform.position = new Vector3(GlobalParam.objDefaltPos[targetNum].x + tmpRandomX,
                                                    charaSprite[targetNum].transform.position.y + 0.05f,
                                                    GlobalParam.objDefaltPos[targetNum].z);
            }
            else
            {
                DamageObj.transform.position = new Vector3(GlobalParam.objDefaltPos[targetNum].x + tmpRandomX,
                                                    charaSprite[targetNum].transform.position.y + 0.05f,
                                                    GlobalParam.objDefaltPos[targetNum].z);
            }

            // Setting parent keeps the world position just assigned. localScale is then reset to 1
            // so the object takes the panel's scale instead of a compensating one.
            DamageObj.transform.parent = UIPanel.gameObject.transform;

            DamageObj.transform.localScale = new Vector3(1, 1, 1);

            // Destroy with a delay leaves the object usable for one second, so setting its text
            // afterwards still works.
            Destroy(DamageObj,1);

            if (damage != -1)
            {
                DamageObj.GetComponent<UILabel>().text = damage + "";
            }
            else
            {
                DamageObj.GetComponent<UILabel>().text = "MISS";
            }
        }
        
        
    }

    public GameObject skillText;
    /// <summary>
    /// Shows the skill's name above the target with no random offset, in Japanese or English by
    /// language setting, for 1.5 s. It is skipped when the plate was not drawn recently.
    /// </summary>
    public void ShowSkillText(int targetDataIndex, int skillID)
    {
        if (GlobalParam.isBattlePlateRenderFlg)
        {
            GameObject skillName = null;
            skillName = Instantiate(skillText, Vector3.zero, skillText.transform.rotation) as GameObject;

            skillName.transform.position = new Vector3(GlobalParam.objDefaltPos[targetDataIndex].x,
                                                charaSprite[targetDataIndex].transform.position.y + 0.05f,
                                                GlobalParam.objDefaltPos[targetDataIndex].z);

            skillName.transform.parent = UIPanel.gameObject.transform;

            skillName.transform.localScale = new Vector3(1, 1, 1);

            if (GlobalParam.langage == 0)
            {
                skillName.GetComponent<UILabel>().text = SkillData.SkillNameJp[skillID];
            }
            else
            {
                skillName.GetComponent<UILabel>().text = SkillData.SkillNameEn[skillID];
            }

            Destroy(skillName, 1.5f);
        }
    }


    //スキル系エフェクト表示
    public void ShowSkillEffect(int targetDataIndex, int effectNum, int skillType, int skillID)
    {
        // skillType selects which state icons appear on the target's sprite and whether the hit
        // effect is shown. Types not listed do nothing.
        int tmpTargetIndex = targetDataIndex;
        switch (skillType)
        {
            case 4:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    charaSprite[tmpTargetIndex].ShowStateIcon(0);
                    break;
                }
            case 5:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(1);
                    break;
                }
            case 6:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    charaSprite[tmpTargetIndex].ShowStateIcon(2);
                    break;
                }
            case 7:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(3);
                    break;
                }
            case 8:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(1);
                    charaSprite[tmpTargetIndex].ShowStateIcon(3);
                    break;
                }
            case 12:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(6);
                    break;
                }
            case 13:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(7);
                    break;
                }
            case 14:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(8);
                    break;
                }
            case 15:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(9);
                    break;
                }
            case 16:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    charaSprite[tmpTargetIndex].ShowStateIcon(2);
                    break;
                }
            case 17:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    break;
                }
            case 18:
                {
                    // Besides showing its icon, this type sets the sprite's lastAttackTime to one
                    // second from now.
                    charaSprite[targetDataIndex].lastAttackTime = Time.time + 1f;
                    charaSprite[tmpTargetIndex].ShowStateIcon(10);
                    break;
                }
            case 20:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    effectNum = 4;
                    break;
                }
            case 22:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    // This type turns on stateObj[8] directly instead of going through
                    // ShowStateIcon.
                    charaSprite[targetDataIndex].stateObj[8].SetActive(true);
                    break;
                }
            case 23:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    charaSprite[tmpTargetIndex].ShowStateIcon(4);
                    break;
                }
            case 24:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    charaSprite[tmpTargetIndex].ShowStateIcon(0);
                    charaSprite[tmpTargetIndex].ShowStateIcon(2);
                    break;
                }
            case 25:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(5);
                    break;
                }
            case 26:
                {
                    ShowEffect(targetDataIndex, effectNum);
                    charaSprite[tmpTargetIndex].ShowStateIcon(0);
                    charaSprite[tmpTargetIndex].ShowStateIcon(4);
                    break;
                }
            case 27:
                {
                    charaSprite[tmpTargetIndex].ShowStateIcon(1);
                    charaSprite[tmpTargetIndex].ShowStateIcon(5);
                    break;
                }
        }
    }

    //ゴールドエフェクトの生成
    public GameObject goldObj;

    /// <summary>
    /// The gold is added to GlobalParam.haveGold before any visual check, so the total grows even
    /// when no coins are drawn.
    /// </summary>
    public void InstantiateGold(int goldNum, int targetDataIndex)
    {
        int goldTypeNum = 0;
        GlobalParam.haveGold += goldNum;
        if (GlobalParam.isBattlePlateRenderFlg && !GlobalParam.lowEffectFlg)
        {
            // Splits the amount greedily into coin types 1–12, worth 1, 5, 10, 25, 50, 100, 250,
            // 500, 1000, 2500, 5000 and 10000, and spawns one coin per pass. Example: 137 gives
            // type 6 (100), type 4 (25), type 3 (10), then two type 1 coins, five coins in total.
            // An amount of 0 still spawns one type-1 coin before the check ends the loop.
            while (true)
            {
                if (goldNum < 5)
                {
                    goldNum -= 1;
                    goldTypeNum = 1;
                }
                else if (goldNum < 10)
                {
                    goldNum -= 5;
                    goldTypeNum = 2;
                }
                else if (goldNum < 25)
                {
                    goldNum -= 10;
                    goldTypeNum = 3;
                }
                else if (goldNum < 50)
                {
                    goldNum -= 25;
                    goldTypeNum = 4;
                }
                else if (goldNum < 100)
                {
                    goldNum -= 50;
                    goldTypeNum = 5;
                }
                else if (goldNum < 250)
                {
                    goldNum -= 100;
                    goldTypeNum = 6;
                }
                else if (goldNum < 500)
                {
                    goldNum -= 250;
                    goldTypeNum = 7;
                }
                else if (goldNum < 1000)
                {
                    goldNum -= 500;
                    goldTypeNum = 8;
                }
                else if (goldNum < 2500)
                {
                    goldNum -= 1000;
                    goldTypeNum = 9;
                }
                else if (goldNum < 5000)
                {
                    goldNum -= 2500;
                    goldTypeNum = 10;
                }
                else if (goldNum < 10000)
                {
                    goldNum -= 5000;
                    goldTypeNum = 11;
                }
                else
                {
                    goldNum -= 10000;
                    goldTypeNum = 12;
                }
                GameObject goldCoin = null;
                goldCoin = Instantiate(goldObj);

                // Coins start 0.15 above the target's sprite, higher than the 0.05 used for text.
                goldCoin.transform.position = new Vector3(GlobalParam.objDefaltPos[targetDataIndex].x,
                                        charaSprite[targetDataIndex].transform.position.y + 0.15f,
                                        GlobalParam.objDefaltPos[targetDataIndex].z);

                //トレジャーオブジェの親を設定
                goldCoin.transform.parent = UIPanel.gameObject.transform;

                //縮尺を設定
                goldCoin.transform.localScale = new Vector3(1, 1, 1);

                // The coin is given the sound controller before it receives its type.
                goldCoin.GetComponent<GoldCoin>().soundController = battleControoler.gameControoler.soundControoler;

                //データを投げ込む
                goldCoin.SendMessage("GetGolgType", goldTypeNum);

                if (goldNum <= 0)
                {
                    break;
                }

            }
        }
    }

    public GameObject torejarBox;

    //トレジャーボックス出す
    public void TorejyarBoxShow(int rearty, int itemID, bool dropFlg, int targetDataIndex, bool newFlg)
    {
        // Spawns a treasure box over the target, fills in its rarity and item ID, and then asks it
        // to display itself.
        GameObject torejyaBox = Instantiate(torejarBox);

        torejyaBox.transform.position = new Vector3(GlobalParam.objDefaltPos[targetDataIndex].x,
                                charaSprite[targetDataIndex].transform.position.y + 0.05f,
                                GlobalParam.objDefaltPos[targetDataIndex].z);

        //トレジャーオブジェの親を設定
        torejyaBox.transform.parent = UIPanel.gameObject.transform;

        //縮尺を設定
        torejyaBox.transform.localScale = new Vector3(1, 1, 1);

        //レアリティを設定
        torejyaBox.GetComponent<TorejyarBox>().dropRearity = rearty;
        // Rarity and item ID are set before the InstanceTrejyrBox call; gameControoler is assigned
        // only after that call returns.
        torejyaBox.GetComponent<TorejyarBox>().itemID = itemID;

        //表示させちゃう
        torejyaBox.GetComponent<TorejyarBox>().InstanceTrejyrBox(dropFlg, newFlg);

        torejyaBox.GetComponent<TorejyarBox>().gameControoler = battleControoler.gameControoler;

        battleControoler.gameControoler.soundControoler.SoundPlay(14);


    }

    //レベルアップ演出
    private int levelUpCount;
    /// <summary>
    /// Index 0 holds the level count of the latest call with pos 0, and index 1 the latest call
    /// with any other pos.
    /// </summary>
    private int[] levelTextShowPos = new int[2];


    /// <summary>
    /// Schedules count calls of LevelUpObjInstance0 (pos 0) or LevelUpObjInstance1 (other pos) by
    /// name, 0.1 s apart. Example: count 3 gives delays of 0.2, 0.1 and 0 s. A count of 0 or less
    /// schedules nothing but still stores it in levelUpCount.
    /// </summary>
    public void ShowLevelUp(int count, int pos)
    {
        levelUpCount = count;
        while (count > 0)
        {
            count--;
            //味方の場合
            if (pos == 0)
            {
                levelTextShowPos[0] = levelUpCount;
                Invoke("LevelUpObjInstance0", (count * 0.1f));
            }
            else//敵の場合
            {
                levelTextShowPos[1] = levelUpCount;
                Invoke("LevelUpObjInstance1", (count * 0.1f));
            }
        }
    }
}
