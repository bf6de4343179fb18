/*
 * Plays one story event from the EventData tables: it picks the text rows, background, party
 * sprites and music for GlobalParam.storyMissonID, then steps through the text one row per click.
 * Start sets the first row, and after a one-second wait Update shows it. Each click queues NowNum
 * + 1, and Update then runs CheckEvent for that row's scripted actions (sprite moves, fades,
 * flashes, sounds, judge mode) before it shows the text. While effectFlg is true all input is
 * ignored, and the End* callbacks and WaitEnd clear it. Once the row passes the mission's last
 * row, or the skip button is used, EventEnd saves progress and fades out to the Main scene.
 */
using UnityEngine;

public class EventController : MonoBehaviour {

    //テキスト表示
    public UILabel text;
    //キャラ表示
    public UISprite[] chara;
    //ボタンのゲームオブジェクト
    public GameObject soundButton;
    //ポインター
    public GameObject pointer;
    //ボタンのゲームオブジェクト
    public GameObject skipButton;
    //キャラアトラス
    public UIAtlas charaAtlas;
    //AudioListenerのゲームオブジェクト
    private AudioListener lisner;
    //背景
    public UISprite backTexture;
    //音声管理
    public SoundController soundControoler;
    //ソーシャル
    public GameObject socialWindow;
    //背景色制御
    public Color[] bgColor;
    //神表示
    public UISprite godSprite;
    //クリック受付
    private bool clickFlg;
    //wait制御
    private bool waitFlg;
    //次のインスタンス
    private int nextNum;
    //今のインスタンス
    private int NowNum;
    /// <summary>
    /// Index of the first text row that lies past this event: the next mission's start row, or the
    /// text table length for the last mission.
    /// </summary>
    private int eventEndTextNum;
    //戦闘突入フラグ
    private bool goBattleFlg;
    //エンディングフラグ
    private bool endingFlg;
    //次のイベント参照
    private bool eventEndFlg;
    //最初のイベント待機
    private bool stanbyFlg = false;
    //最初のイベント待機
    private float stanbyAddTime = 0f;
    //最初のイベント待機時間
    private float stanbyTime = 1f;
    //次のイベント参照
    private int contenueCount;
    //ジャッジ
    private bool jugeFlg;
    //ジャッジ
    public GameObject jugeButton;
    //フラッシュエフェクト
    public GameObject flashEff;
    //フラッシュエフェクトスロー
    public GameObject flashSlowEff;
    //ブラックエフェクト
    public GameObject blackEff;
    //王のスプライト
    public GameObject kingSprite;
    //エフェクト中フラグ
    private bool effectFlg;
    //スプライト移動時フラグ
    private bool posMoveFlg;
    //BlackFade
    public GameObject blackFade;
    //操作ブロック
    public GameObject backOutSheet;
    //スキップボタンオブジェクト
    public GameObject SkipButtonObj;
    //最初のテキスト
    private bool farstTextFlg;
    //フラッシュ
    private bool flashEffReversFlg;
    //フラッシュスロー
    private bool flashSlowEffReversFlg;

    //開始時処理
    void Start()
    {
        // The fade overlay is always switched on, but only missions other than 0 and 15 play its
        // tween forward at start.
        blackFade.SetActive(true);
        if (GlobalParam.storyMissonID != 15 && GlobalParam.storyMissonID != 0)
        {
            blackFade.GetComponent<TweenAlpha>().PlayForward();
        }
        // Column 0 of the mission row is the index of its first text row, and NowNum starts equal
        // to it so the first click advances to the row after it.
        nextNum = EventData.eventCntorrolData[GlobalParam.storyMissonID, 0];
        NowNum = nextNum;
        // The last mission has no following row to take an end index from, so the end is the
        // length of the text table for the current language.
        if (GlobalParam.storyMissonID >= EventData.eventCntorrolData.GetLength(0) - 1)
        {
            if (GlobalParam.langage == 0)
            {
                eventEndTextNum = EventData.eventTextJp.GetLength(0);
            }
            else
            {
                eventEndTextNum = EventData.eventTextEn.GetLength(0);
            }
        }
        else
        {
            eventEndTextNum = EventData.eventCntorrolData[GlobalParam.storyMissonID + 1, 0];
        }
        backTexture.spriteName = "bg_" + EventData.eventCntorrolData[GlobalParam.storyMissonID, 3].ToString();

        // Column 5 picks a background tint: for example 75 is at most 100 and gives bgColor[1].
        // Values above 150 leave it at index 0.
        int colorNum = 0;
        if (EventData.eventCntorrolData[GlobalParam.storyMissonID, 5] <= 50)
        {
            colorNum = 0;
        }
        else if (EventData.eventCntorrolData[GlobalParam.storyMissonID, 5] <= 100)
        {
            colorNum = 1;
        }
        else if (EventData.eventCntorrolData[GlobalParam.storyMissonID, 5] <= 150)
        {
            colorNum = 2;
        }

        backTexture.color = bgColor[colorNum];

        // Column 2 is how many party sprites to show, and slots past it are hidden. Mission 0
        // draws graphic 5 in every shown slot, while other missions draw graphic i in slot i.
        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
		{
            if (i < EventData.eventCntorrolData[GlobalParam.storyMissonID, 2])
            {
                if (GlobalParam.storyMissonID == 0)
                {
                    ShowSprite(5, i);
                }
                else
                {
                    ShowSprite(i, i);
                }
            }
            else
            {
                chara[i].gameObject.SetActive(false);
            }
		}
        // chara needs at least playerPartyNum + 1 entries, because the slot just after the party
        // is hidden here.
        chara[GlobalParam.playerPartyNum].gameObject.SetActive(false);
        soundControoler.CallBGMChange(EventData.eventCntorrolData[GlobalParam.storyMissonID, 4]);
    }

    //更新処理
    void Update()
    {
        // While a scripted effect runs, clicks, text advance and the Android back key are all
        // ignored until a callback clears effectFlg.
        if (!effectFlg)
        {
            //クリックを待機
            if (Input.GetMouseButtonDown(0))
            {
                //進行するか、テキスト表示完了させるか判断をする
                if (clickFlg)
                {
                    //進行
                    Click();
                }
                else
                {
                    //テキスト表示完了させる
                    text.gameObject.GetComponent<TypewriterEffect>().Finish();
                }
            }

            // nextNum of 0 means nothing is queued; it is set by Click and cleared below once the
            // row has been handled.
            if(stanbyFlg == true)
            {
                //テキストの参照中でなり場合、処理を実行する
                if (nextNum != 0 && eventEndFlg == false && jugeFlg == false)
                {
                    //現在の参照番号が最終番号か判定
                    if (nextNum >= eventEndTextNum)
                    {
                        //最終イベントならソーシャル表示。最終イベント以外なら1秒後に終了処理を走らせる。
                        if (GlobalParam.storyMissonID == 14)
                        {
                            // Mission 14 ends on the social window with no automatic scene change.
                            // eventEndFlg stops this branch from running again on later frames.
                            socialWindow.SetActive(true);
                            eventEndFlg = true;
                        }
                        else
                        {
                            // eventEndFlg is set in the same frame so that later frames don't
                            // queue another EventEnd during the one-second delay.
                            Invoke("EventEnd", 1f);
                            eventEndFlg = true;
                        }

                    }
                    else
                    {
                        //イベントの有無を判定
                        bool textShowFlg = CheckEvent();
                        // When CheckEvent returns false the row shows no text, so clickFlg is set
                        // at once and the next click moves past it.
                        if (textShowFlg)
                        {
                            //イベントがあるなら、イベントに関してのテキスト再生
                            if (GlobalParam.langage == 0)
                            {
                                text.text = EventData.eventTextJp[nextNum, 0];
                            }
                            else
                            {
                                text.text = EventData.eventTextEn[nextNum, 0];
                            }
                            text.gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
                            if (GlobalParam.langage == 0)
                            {
                                // Column 1 of a text row is a chara index, or -1, that TalkEffect
                                // uses to animate the speaker and set the text pivot.
                                TalkEffect(int.Parse(EventData.eventTextJp[nextNum, 1]));
                            }
                            else
                            {
                                TalkEffect(int.Parse(EventData.eventTextEn[nextNum, 1]));
                            }
                        }
                        else
                        {
                            //フラグを立てて進行待機
                            clickFlg = true;
                        }
                        // nextNum is cleared so that this row is handled only once. NowNum keeps
                        // it so Click can compute the following row.
                        NowNum = nextNum;
                        nextNum = 0;
                    }
                }
            }
            else
            {
                //タイトルロゴ消失待ちタイマー
                stanbyAddTime += Time.deltaTime;
                // The first row is held back until stanbyTime (1 second) of frames has built up.
                if(stanbyAddTime > stanbyTime)
                {
                    stanbyFlg = true;
                    // This runs the actions for the starting row that Start set in nextNum. The
                    // typewriter is enabled only after that.
                    bool textShowFlg = CheckEvent();
                    text.gameObject.GetComponent<TypewriterEffect>().enabled = true;
                    if (textShowFlg)
                    {
                        //イベントがあるなら、イベントに関してのテキスト再生
                        if (GlobalParam.langage == 0)
                        {
                            text.text = EventData.eventTextJp[nextNum, 0];
                        }
                        else
                        {
                            text.text = EventData.eventTextEn[nextNum, 0];
                        }
                        text.gameObject.GetComponent<TypewriterEffect>().ResetToBeginning();
                        if (GlobalParam.langage == 0)
                        {
                            TalkEffect(int.Parse(EventData.eventTextJp[nextNum, 1]));
                        }
                        else
                        {
                            TalkEffect(int.Parse(EventData.eventTextEn[nextNum, 1]));
                        }
                    }
                    // Here NowNum keeps the value that Start gave it, so the first click moves on
                    // from the starting row.
                    nextNum = 0;
                }
            }
            //ジャッジボタン表示
            if (jugeFlg == true && text.gameObject.GetComponent<TypewriterEffect>().isActive != true && jugeButton.activeSelf == false)
            {
                // The judge button appears only after the text has finished typing, and only once,
                // because of the activeSelf check.
                jugeButton.SetActive(true);
            }
            //バックキーで終了
            if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
            {
                // On Android the back key quits the application outright, but only when no effect
                // is blocking input.
                Application.Quit();
            }
        }
    }

    //イベントチェック
    private bool CheckEvent()
    {
        // Text is shown by default. An action row with column 3 equal to 1 hides it, and that row
        // then waits for a click instead.
        bool textShowFlg = true;
        // The scan starts at contenueCount, so action rows before that point are never checked
        // again. Rows are only reached this way if exEventNum is sorted by column 0 (the text
        // row).
        for (int i = contenueCount; i < EventData.exEventNum.GetLength(0); i++)
        {
            if (EventData.exEventNum[i, 0] == nextNum)
            {
                if (EventData.exEventNum[i, 3] == 1)
                {
                    textShowFlg = false;
                }
                // Column 1 is the action type, column 2 its target chara index or number argument,
                // and column 4 the graphic ID for sprite actions.
                switch (EventData.exEventNum[i, 1])
                {
                    case 0:
                        ShowSprite(EventData.exEventNum[i, 4], EventData.exEventNum[i, 2]);
                        chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().PlayForward();
                        chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().enabled = true;
                        // This records that a slide-in tween has played, so that case 1 can undo
                        // it with PlayReverse.
                        posMoveFlg = true;
                        break;
                    case 1:
                        // If the sprite never slid in, its tween's from and to are swapped and
                        // played forward, so it moves from the 'to' position back to 'from'. The
                        // sprite is then hidden after 0.5 s.
                        if (posMoveFlg == false)
                        {
                            Vector3 frome = chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().from;
                            Vector3 to = chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().to;
                            chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().from = to;
                            chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().to = frome;
                            chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().PlayForward();
                        }
                        else
                        {
                            chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().PlayReverse();
                        }
                        chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenPosition>().enabled = true;
                        // The method name is built from the chara index, so only indexes 0 to 5
                        // match a HideSprite method.
                        Invoke("HideSprite" + EventData.exEventNum[i, 2], 0.5f);
                        break;
                    case 2:
                        blackFade.SetActive(true);
                        blackFade.GetComponent<TweenAlpha>().PlayReverse();
                        break;
                    case 3:
                        blackFade.GetComponent<TweenAlpha>().PlayForward();
                        break;
                    case 4:
                        pointer.SetActive(false);
                        effectFlg = true;
                        // Column 2 is the pause length in seconds. Input stays blocked until
                        // WaitEnd, which also advances the text.
                        Invoke("WaitEnd", EventData.exEventNum[i, 2]);
                        break;
                    case 5:
                        ShowSprite(EventData.exEventNum[i, 4], EventData.exEventNum[i, 2]);
                        break;
                    case 6:
                        chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<Animation>().Play();
                        break;
                    case 7:
                        jugeFlg = true;
                        break;
                    case 8:
                        soundControoler.SoundPlay(3);
                        break;
                    case 9:
                        flashEff.SetActive(true);
                        effectFlg = true;
                        // This flash blocks input, and EndFlashEffect must be called twice to
                        // clear it: once to play the fade back and once to unlock.
                        soundControoler.BGMController(false);
                        soundControoler.SoundPlay(37);
                        break;
                    case 10:
                        flashSlowEff.SetActive(true);
                        effectFlg = true;
                        soundControoler.SoundPlay(20);
                        soundControoler.CallBGMStop();
                        chara[EventData.exEventNum[i, 2]].gameObject.GetComponent<TweenAlpha>().PlayForward();
                        break;
                    case 11:
                        blackEff.SetActive(true);
                        effectFlg = true;
                        break;
                    case 12:
                        // This changes the scene to the king: the background and tint are reset,
                        // the king sprite is shown and every party slot is hidden.
                        backTexture.spriteName = "bg_0";
                        backTexture.color = bgColor[0];
                        kingSprite.SetActive(true);
                        for (int delSp = 0; delSp < GlobalParam.playerPartyNum; delSp++)
                        {
                            chara[delSp].gameObject.SetActive(false);
                        }
                        break;
                    case 13:
                        soundControoler.CallBGMChange(EventData.exEventNum[i, 2]);
                        break;
                    case 14:
                        soundControoler.CallBGMStop();
                        break;
                    case 15:
                        soundControoler.SoundPlay(EventData.exEventNum[i, 2]);
                        break;
                    case 16:
                        flashSlowEff.SetActive(true);
                        effectFlg = true;
                        soundControoler.SoundPlay(20);
                        soundControoler.CallBGMStop();
                        godSprite.gameObject.SetActive(true);
                        godSprite.gameObject.GetComponent<TweenAlpha>().PlayForward();
                        break;
                    case 17:
                        // This resets the reverse flag, so the slow flash plays forward and back
                        // again and EndFlashSlowEffect again needs two calls to release input.
                        flashSlowEffReversFlg = false;
                        flashSlowEff.GetComponent<TweenAlpha>().PlayForward();
                        flashSlowEff.GetComponent<TweenAlpha>().enabled = true;
                        godSprite.gameObject.GetComponent<TweenAlpha>().PlayReverse();
                        break;
                }
                // Once the next table row belongs to a different text row, the scan stops and
                // later scans resume from this row. If the last matching row is the final table
                // row, contenueCount is not updated.
                if (i + 1 < EventData.exEventNum.GetLength(0) && EventData.exEventNum[i + 1, 0] != nextNum)
                {
                    contenueCount = i;
                    break;
                }
            }
        }
        // Several action rows can share one text row. They all run in table order, and any one of
        // them can turn the text off.
        return textShowFlg;
    }

    //キャラスプライト非表示
    private void HideSprite0()
    {
        // Called by name through Invoke from case 1 of CheckEvent.
        chara[0].gameObject.SetActive(false);
    }
    //キャラスプライト非表示
    private void HideSprite1()
    {
        chara[1].gameObject.SetActive(false);
    }
    //キャラスプライト非表示
    private void HideSprite2()
    {
        chara[2].gameObject.SetActive(false);
    }
    //キャラスプライト非表示
    private void HideSprite3()
    {
        chara[3].gameObject.SetActive(false);
    }
    //キャラスプライト非表示
    private void HideSprite4()
    {
        chara[4].gameObject.SetActive(false);
    }
    //キャラスプライト非表示
    private void HideSprite5()
    {
        chara[5].gameObject.SetActive(false);
    }

    //イベント終了処理
    public void EventEnd()
    {
        // CheckUnitAdd reads storyMissonID, so it must run before storyMissonID is set to -1
        // below.
        CheckUnitAdd();
        PlayerPrefs.SetInt("NextEventID", 0);
        PlayerPrefs.SetInt("CurrentEvent", GlobalParam.storyMissonID);
        // This flag is written only once and is never overwritten by later events.
        if (!PlayerPrefs.HasKey("OpningEvenEndFlg")) {
            PlayerPrefs.SetInt("OpningEvenEndFlg", 1);
        }
        GlobalParam.storyMissonID = -1;
        PlayerPrefs.Save();
        // The tween is reset and forced to 0→1 so the screen fades to black, whatever direction
        // earlier fade actions left it in.
        blackFade.GetComponent<TweenAlpha>().ResetToBeginning();
        blackFade.GetComponent<TweenAlpha>().from = 0f;
        blackFade.GetComponent<TweenAlpha>().to = 1f;
        blackFade.GetComponent<TweenAlpha>().PlayForward();
        // The scene loads after 0.5 s, and backOutSheet blocks taps during the fade.
        Invoke("SeanChangeMain", 0.5f);
        backOutSheet.SetActive(true);
    }

    //シーン遷移
    private void SeanChangeMain()
    {
            Application.LoadLevel("Main");
    }

    //シーン遷移
    private void SeanChangeEnding()
    {
        // The next step is set to the title before the ending scene loads.
        GlobalParam.nextStep = GlobalParam.STEP.TITLE;
        Application.LoadLevel("EndingEvent");
    }

    //クリック時の進行と効果音再生
    private void Click()
    {
        // The typewriter is always completed, but the text advances only when clickFlg shows that
        // the current row is finished.
        text.gameObject.GetComponent<TypewriterEffect>().Finish();
        if (clickFlg)
        {
            // The row after NowNum is queued, and the next Update handles it.
            nextNum = NowNum + 1;
            clickFlg = false;
            soundControoler.SoundPlay(23);
            if (!jugeFlg)
            {
                // In judge mode the pointer stays visible.
                pointer.SetActive(false);
            }
        }
    }

    //ユニット追加
    private void CheckUnitAdd()
    {
        // Column 1 of the mission row is a unit ID to give the player, or -1 for none.
        if(EventData.eventCntorrolData[GlobalParam.storyMissonID, 1] != -1)
        {
            int[] sendMember = GetState.GetMissionMember();
            // The unit goes into the slot one past the current count. For example, with
            // BuyUnitCount 3 it is written to slot 4, the count becomes 4, and the keys below use
            // suffix 4, so slot and keys match.
            sendMember[PlayerPrefs.GetInt("BuyUnitCount") + 1] = EventData.eventCntorrolData[GlobalParam.storyMissonID, 1];
            GetState.SetAdventureMenber(sendMember);
            PlayerPrefs.SetInt("BuyUnitCount", PlayerPrefs.GetInt("BuyUnitCount") + 1);
            PlayerPrefs.SetInt("unitLevel" + EventData.eventCntorrolData[GlobalParam.storyMissonID, 1], 1);
            // The unit's first skill comes from column 19 of its UnitData row, and its second
            // skill slot is set to -1.
            PlayerPrefs.SetInt("skill" + PlayerPrefs.GetInt("BuyUnitCount") + "_0", UnitData.UnitDatas[EventData.eventCntorrolData[GlobalParam.storyMissonID, 1], 19]);
            PlayerPrefs.SetInt("skill" + PlayerPrefs.GetInt("BuyUnitCount") + "_1", -1);
            PlayerPrefs.SetInt("UnitItem" + PlayerPrefs.GetInt("BuyUnitCount") + "_0", 0);
            PlayerPrefs.SetInt("UnitItem" + PlayerPrefs.GetInt("BuyUnitCount") + "_1", 266);
            PlayerPrefs.SetInt("UnitItem" + PlayerPrefs.GetInt("BuyUnitCount") + "_2", -1);
            PlayerPrefs.SetInt("UnitItem" + PlayerPrefs.GetInt("BuyUnitCount") + "_3", -1);
            PlayerPrefs.SetInt("UnitItem" + PlayerPrefs.GetInt("BuyUnitCount") + "_4", -1);
        }
    }

    //イベントをスキップする
    public void SkipButton()
    {
        // eventEndFlg makes sure EventEnd runs at most once, whether it is called from here or
        // from the automatic end in Update.
        if (!eventEndFlg)
        {
            SkipButtonObj.GetComponent<Animation>().Play();
            EventEnd();
            eventEndFlg = true;
        }
    }

    //キャラ表示
    private void ShowSprite(int graficID, int index)
    {
        if (!chara[index].gameObject.activeSelf)
        {
            chara[index].gameObject.SetActive(true);
        }
        
        int yoko = 0;
        int tate = 0;

        // The scale is 1.1 plus column 0 of SpriteParam as a percentage. For example, 20 gives
        // 1.3, so a 400-pixel-high atlas sprite becomes 520.
        float expand = 1.1f + ((EventData.SpriteParam[graficID, 0]) / 100f);

        // Mission 0 enlarges sprites further: ×1.18 for graphic 0 and ×1.38 for all others.
        if(GlobalParam.storyMissonID == 0)
        {
            if (graficID == 0)
            {
                expand *= 1.18f;
            }
            else
            {
                expand *= 1.38f;
            }
        }

        string spriteName = string.Empty;
        spriteName = "player_" + graficID.ToString();

        // The scaled size is cut to an int before it is set on the widget.
        tate = (int)(charaAtlas.GetSprite(spriteName).height * expand);
        yoko = (int)(charaAtlas.GetSprite(spriteName).width * expand);

        chara[index].spriteName = spriteName;
        chara[index].height = tate;
        chara[index].width = yoko;
    }

    //テキスト処理が終わったかどうかのメソッド
    public void TextFinish()
    {
        // The first call only sets farstTextFlg. Each later call shows the pointer and allows the
        // click that advances the text.
        if(farstTextFlg)
        {
            pointer.SetActive(true);
            clickFlg = true;
        }
        farstTextFlg = true;
    }

    private void TalkEffect(int index)
    {
        // -1 means no character animates, and the text is centred. Any other value plays that
        // chara's animation and aligns the text top-left.
        if (index == -1)
        {
            text.pivot = UIWidget.Pivot.Center;
        }
        else
        {
            chara[index].GetComponent<Animation>().Play();
            text.pivot = UIWidget.Pivot.TopLeft;
        }
    }

    //エフェクト処理

    //フラッシュエフェクト
    public void EndFlashEffect()
    {
        // The first call plays the flash back out. The second call, made after that
        // flashEffReversFlg is set, releases input.
        if(flashEffReversFlg == true)
        {
            effectFlg = false;
        }
        else
        {
            flashEffReversFlg = true;
            flashEff.GetComponent<TweenAlpha>().PlayReverse();
        }
    }

    //フラッシュスロー
    public void EndFlashSlowEffect()
    {
        // This works in two phases like EndFlashEffect. Case 17 resets the flag so the cycle can
        // run again.
        if (flashSlowEffReversFlg == true)
        {
            effectFlg = false;
        }
        else
        {
            flashSlowEffReversFlg = true;
            flashSlowEff.GetComponent<TweenAlpha>().PlayReverse();
        }
    }

    //終了
    public void EndBlackFadeEffect()
    {
        // This releases the input lock set by the black effect in case 11.
        effectFlg = false;
    }

    //終了
    private void WaitEnd()
    {
        // Sets clickFlg first so that Click advances to the next row just as a click would.
        clickFlg = true;
        // effectFlg is cleared so that the next Update handles the row that Click queues.
        effectFlg = false;
        Click();
    }
}
