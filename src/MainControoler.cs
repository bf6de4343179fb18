/*
 * Opens and closes the main screen's slide-out menu and the windows reached from it, each called
 * from a UI button. GlobalParam.BattleViewNotActveFlg works as a shared lock. Most Open methods do
 * nothing while it is true and set it when they show their window. The matching Close methods
 * clear it and usually turn the battle view's scroll view back on. GlobalParam.WindowOpenCount and
 * GlobalParam.WindowOpenFlg hold dialogs stacked on top, and some Close methods refuse to close
 * while these say one is still up. Floor changes are checked against the cleared-floor values
 * saved in PlayerPrefs before a yes/no dialog confirms them.
 */
using UnityEngine;

public class MainControoler : MonoBehaviour
{
    [SerializeField]
    public GameObject socialWindow;
    [SerializeField]
    public UIScrollView battleVeiwScrool;
    [SerializeField]
    public GameObject unitDetealWindow;
    [SerializeField]
    public GameObject menuButton;
    [SerializeField]
    public GameObject SubMenuButtons;
    [SerializeField]
    public GameObject callMenuButton;
    [SerializeField]
    public UILabel advaiceLabel;
    [SerializeField]
    public ADController adControoler;
    [SerializeField]
    public GameObject dansionChangeButton;
    [SerializeField]
    public GameControoler gameControoler;
    [SerializeField]
    public TeamWindow teamWindow;
    [SerializeField]
    public GameObject tyutorealHand;

    [SerializeField]
    public MainerWindow mainerWindow;
    [SerializeField]
    public GameObject arrartWindow;
    [SerializeField]
    public GameObject[] tyutorealHand2;
    [SerializeField]
    public CassleControoler socialController;

    [SerializeField]
    public GameObject yesNoWindow;
    [SerializeField]
    public ItemColectionWindowControoler itemCollectionControoler;

    [SerializeField]
    public GameObject optionWindow;
    [SerializeField]
    public GameObject helpWindow;

    /// <summary>
    /// True while the item window was opened by OpenSellItemWindow; CloseItemWindow uses it to tell
    /// that case from the item window opened over the unit detail window, which closes under a
    /// different rule.
    /// </summary>
    private bool sellWindowFlg;
    [SerializeField]
    public GameObject itemWindow;
    [SerializeField]
    public GameObject tyutorealWindow;



    [SerializeField]
    public GameObject floorInputWindow;

    /// <summary>
    /// Runs only when no window holds the lock and TrainingTyutorealFlg3 is 1. It swaps the call
    /// button for the menu, plays both slide tweens forward, fills the advice label and may show
    /// the dungeon change button.
    /// </summary>
    public void OpenMenu(){

        if (GlobalParam.BattleViewNotActveFlg == false
            && PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 1) {

            callMenuButton.SetActive(false);

            menuButton.SetActive(true);
            SubMenuButtons.SetActive(true);

            SubMenuButtons.GetComponent<TweenPosition>().PlayForward();
            menuButton.GetComponent<TweenPosition>().PlayForward();


            // アドバイスを選定
            int adviceRoll = Random.Range(0, 2);

            // Random.Range with int arguments excludes the upper bound, so adviceRoll is 0 or 1.
            // Event advice is therefore tried about half the time.
            if (GlobalParam.langage == 0) {

                // Event advice is used only when CurrentEvent indexes a row of eventCntorrolData;
                // once CurrentEvent reaches the row count, a random hint is shown even when
                // adviceRoll is 0. The English branch below follows the same rule.
                if (adviceRoll == 0
                    && PlayerPrefs.GetInt("CurrentEvent") < EventData.eventCntorrolData.GetLength(0)) {

                    //  イベントの攻略法
                    advaiceLabel.text = EventData.advaiceTextJp[PlayerPrefs.GetInt("CurrentEvent")];

                } else {

                    // 豆知識
                    int roll = Random.Range(0, EventData.hintTextJp.Length);
                    // Random.Range(0, Length) gives an index from 0 to Length − 1, so every hint
                    // can be picked.
                    advaiceLabel.text = EventData.hintTextJp[roll];
                }

            } else {

                if (adviceRoll == 0
                    && PlayerPrefs.GetInt("CurrentEvent") < EventData.eventCntorrolData.GetLength(0)) {
                    advaiceLabel.text = EventData.advaiceTextEn[PlayerPrefs.GetInt("CurrentEvent")];

                } else {
                    int roll = Random.Range(0, EventData.hintTextEn.Length);
                    advaiceLabel.text = EventData.hintTextEn[roll];

                }
            }

            //ダンジョン切り替えボタン
            if (PlayerPrefs.GetInt("ClearMissionID") >= 150) {
                // Shown once ClearMissionID reaches 150, the same cap that ChangeFloor and
                // RetrunFloor put on normal floors; nothing in this class hides it again.
                dansionChangeButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Restores scrolling and plays both tweens in reverse. HideMenu is delayed 0.45 seconds so the
    /// slide-out animation can play before the objects are deactivated; hiding them at once would
    /// cut the animation off.
    /// </summary>
    public void CloseMenu() {

        if (GlobalParam.BattleViewNotActveFlg == false) {
            battleVeiwScrool.enabled = true;

            menuButton.GetComponent<TweenPosition>().PlayReverse();
            SubMenuButtons.GetComponent<TweenPosition>().PlayReverse();
            Invoke("HideMenu", 0.45f);

        }

    }

    /// <summary>
    /// Reached only through Invoke by its string name from CloseMenu, so renaming it breaks the
    /// delayed call without any compile error.
    /// </summary>
    void HideMenu() {
        callMenuButton.SetActive(true);
        SubMenuButtons.SetActive(false);
        menuButton.SetActive(false);
    }

    /// <summary>
    /// Takes the lock and turns off battle scrolling before showing the team window and building
    /// its member plates.
    /// </summary>
    public void OpenTeamWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false
            && PlayerPrefs.GetInt("TrainingTyutorealFlg3") == 1) {

            // 次回起動時、チュートリアルを出さない
            if (PlayerPrefs.GetInt("TrainingTyutorealFlg4") == 0) {

                tyutorealHand.SetActive(false);
                GlobalParam.tyutorealOpenFlg = false;
            }

            GlobalParam.BattleViewNotActveFlg = true;
            battleVeiwScrool.enabled = false;
            teamWindow.gameObject.SetActive(true);
            teamWindow.generateMissionMemberPlate();

        }
    }

    public void CloseTeamWindow() {

        // Closing is refused while GlobalParam.tyutorealOpenFlg is true. The lock flag is not
        // checked here, and the battle data is refreshed before the lock is released.
        if (GlobalParam.tyutorealOpenFlg == false) {
            
			// teamWindow上で変更されたパラメータを反映
			gameControoler.RefleshBattleData (false);

            GlobalParam.BattleViewNotActveFlg = false;
            battleVeiwScrool.enabled = true;
            teamWindow.gameObject.SetActive(false);

            // インターステーシャル広告
            adControoler.InterStatiol(1);
        }

    }

    /// <summary>
    /// If a reward is waiting under StanbyGetDaiyaPoint, it is paid and announced in the alert
    /// window in place of the miner window. In both cases the lock is then set and scrolling turned
    /// off.
    /// </summary>
    public void OpenMainerWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false) {

            // Both tutorial hands are hidden together, decided only by the first one's state, so
            // the array needs at least two entries.
            if (tyutorealHand2[0].activeSelf == true) {

                tyutorealHand2[0].SetActive(false);
                tyutorealHand2[1].SetActive(false);
            }


            // 追放報酬がスタンバイされていれば起動
            if ( PlayerPrefs.GetInt("StanbyGetDaiyaPoint") > 0 ) {

                arrartWindow.SetActive(true);

                // 追放報酬アナウンス欄
                arrartWindow.SendMessage("ShowText", 0);

                // Counts the alert as one more window stacked on top; CloseItemWindow compares
                // against this counter.
                GlobalParam.WindowOpenCount = GlobalParam.WindowOpenCount + 1;

                // 追放報酬
                int daiyaPoint = PlayerPrefs.GetInt("StanbyGetDaiyaPoint");
                // Example: TotalDaiya 100, GlobalParam.haveDaiya 40 and a waiting 30 give
                // TotalDaiya 130 and HaveDaiya 70. The waiting value is then set to 0 so the
                // reward is paid once, and Save writes it at once.
                PlayerPrefs.SetInt("TotalDaiya", PlayerPrefs.GetInt("TotalDaiya") + daiyaPoint);
                GlobalParam.haveDaiya = GlobalParam.haveDaiya + daiyaPoint;
                PlayerPrefs.SetInt("HaveDaiya", GlobalParam.haveDaiya);
                PlayerPrefs.SetInt("StanbyGetDaiyaPoint", 0);

				PlayerPrefs.Save ();

                // ギフトボタンを消す
                gameControoler.bageObj.SetActive(false);

                gameControoler.soundControoler.SoundPlay(1);

            } else {
                mainerWindow.gameObject.SetActive(true);
                mainerWindow.InstancePlate();
            }

            GlobalParam.BattleViewNotActveFlg = true;
            battleVeiwScrool.enabled = false;

        }
    }

    /// <summary>
    /// Checks no flag before clearing the lock, turning scrolling back on and hiding the window.
    /// </summary>
    public void CloseMainerWindow() {
        GlobalParam.BattleViewNotActveFlg = false;
        battleVeiwScrool.enabled = true;
        mainerWindow.gameObject.SetActive(false);

        // インターステーシャル広告
        adControoler.InterStatiol(1);

    }

    /// <summary>
    /// Sets only the lock; battle scrolling is left as it is, unlike the team and miner windows.
    /// </summary>
    public void OpenRankingWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false) {

            socialController.OpenRankingWindow();



            GlobalParam.BattleViewNotActveFlg = true;
        }
    }

    public void CloseRankingWindow() {

        // While GlobalParam.WindowOpenFlg is true the close request is ignored and the lock stays
        // set.
        if (GlobalParam.WindowOpenFlg == false) {
            socialController.CloseRankingWindow();

            GlobalParam.BattleViewNotActveFlg = false;

            // インターステーシャル広告
            adControoler.InterStatiol(1);
        }

    }

    public void OpenDansionChangeWindow() {
        if (GlobalParam.BattleViewNotActveFlg == false) {
            yesNoWindow.SetActive(true);

            // ShowWindow gets mode 9 and value 0 here; ChangeFloor and RetrunFloor use mode 0 with
            // a floor number.
            yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(9, 0);



            GlobalParam.BattleViewNotActveFlg = true;

        }
    }

    public void OpenColectionWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false) {

            itemCollectionControoler.gameObject.SetActive(true);
            itemCollectionControoler.CallShopItemWindow(0);

            GlobalParam.BattleViewNotActveFlg = true;

        }

    }

    public void CloseColectionWindow() {

        if (GlobalParam.WindowOpenFlg == false) {
            itemCollectionControoler.gameObject.SetActive( false );

            GlobalParam.BattleViewNotActveFlg = false;

            // インターステーシャル広告
            adControoler.InterStatiol(1);
        }

    }

    public void OpenOptionWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false) {

            optionWindow.SetActive(true);



            GlobalParam.BattleViewNotActveFlg = true;
        }
    }

    /// <summary>
    /// Has no guard, so it always hides the window and releases the lock.
    /// </summary>
    public void CloseOptionWindow() {

        optionWindow.SetActive(false);


        GlobalParam.BattleViewNotActveFlg = false;


    }

    public void OpenHelpWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false) {

            helpWindow.SetActive(true);


            GlobalParam.BattleViewNotActveFlg = true;
        }
    }

    /// <summary>
    /// While TrainingTyutorealFlg6 is 0 it shows tutorial step 8 first, then opens the item window
    /// in sell mode, with sellWindowFlg marking that mode.
    /// </summary>
    public void OpenSellItemWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false) {

            if (PlayerPrefs.GetInt("TrainingTyutorealFlg6") == 0) {
                tyutorealWindow.SetActive(true);
                // チュートリアル。アイテムを売却しよう
                tyutorealWindow.GetComponent<TyutorealWindow>().ShowTyutoreal(8);

            }

            sellWindowFlg = true;

            itemWindow.SetActive(true);
            itemWindow.GetComponent<ItemWindowControoler>().CallShopItemWindow(0, true, 2, false);
            GlobalParam.BattleViewNotActveFlg = true;
        }
    }

    /// <summary>
    /// In sell mode the window closes only when WindowOpenCount is 0, and it then releases the lock
    /// and requests an ad. Otherwise the item window sits over the unit detail window. It closes
    /// only when the count is exactly 1, lowers the count to 0 and turns that window's scroll view
    /// back on, and BattleViewNotActveFlg stays set.
    /// </summary>
    public void CloseItemWindow() {

        if (sellWindowFlg == true) {

            if (GlobalParam.WindowOpenCount == 0) {

                itemWindow.SendMessage("DellListPlate");

                GlobalParam.BattleViewNotActveFlg = false;
                itemWindow.SetActive(false);

                sellWindowFlg = false;

                // インターステーシャル広告
                adControoler.InterStatiol(1);
            }

        } else {

            if (GlobalParam.WindowOpenCount == 1) {

                itemWindow.SendMessage("DellListPlate");

                GlobalParam.WindowOpenCount--;
                itemWindow.SetActive(false);
                unitDetealWindow.GetComponentInChildren<UIScrollView>().enabled = true;
            }
        }


    }

    /// <summary>
    /// Also refused while a tutorial is open, so no floor change can start during one.
    /// </summary>
    public void OpenInputFloorWindow() {

        if (GlobalParam.BattleViewNotActveFlg == false
            && GlobalParam.tyutorealOpenFlg == false) {
            battleVeiwScrool.enabled = false;
            GlobalParam.BattleViewNotActveFlg = true;

            floorInputWindow.SetActive(true);
        }
    }

    public void ChangeFloor() {

        // An empty entry does nothing and leaves the input window open. Other text goes to
        // Convert.ToInt32, which throws FormatException for non-numeric text and OverflowException
        // for values beyond int range.
        if (floorInputWindow.GetComponentInChildren<UIInput>().value != string.Empty) {

            int floorNum = System.Convert.ToInt32(floorInputWindow.GetComponentInChildren<UIInput>().value);

            // Normal floors allow up to one past ClearMissionID and never past 150. Example:
            // ClearMissionID 10 accepts 11 but rejects 12 with alert text 3. Zero or negative
            // numbers also pass this check.
            if (GlobalParam.SPDansionFlg == false) {

                // 最大のクリア済みの次のフロアより上のフロアを押下した場合、アラートダイアログを出す
                if (floorNum <= (PlayerPrefs.GetInt("ClearMissionID") + 1)
                    && floorNum <= 150) {

                    //ダンジョン変更ダイアログを開く
                    gameControoler.yesNoWindow.SetActive(true);
                    gameControoler.yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(0, floorNum);

                } else {

                    arrartWindow.SetActive(true);
                    arrartWindow.SendMessage("ShowText", 3);
                    GlobalParam.WindowOpenCount = GlobalParam.WindowOpenCount + 1;
                }

            } else {

                // 最大のクリア済みの次のフロアより上のフロアを押下した場合、アラートダイアログを出す
                if (floorNum <= (PlayerPrefs.GetInt("ClearSPDungeonID") + 1)) {

                    //ダンジョン変更ダイアログを開く
                    gameControoler.yesNoWindow.SetActive(true);
                    // The SP dungeon limit is ClearSPDungeonID + 1, with no cap of 150.
                    gameControoler.yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(0, floorNum);

                } else {
                    arrartWindow.SetActive(true);
                    arrartWindow.SendMessage("ShowText", 3);
                    GlobalParam.WindowOpenCount = GlobalParam.WindowOpenCount + 1;
                }

            }

            // The input window closes whether the confirmation or the alert was shown, and the
            // lock stays set.
            floorInputWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Offers a return to the next uncleared floor through the same confirmation dialog as
    /// ChangeFloor. Example: ClearMissionID 40 gives 41, while 149 or more gives 150 because of the
    /// clamp. The SP dungeon gets ClearSPDungeonID + 1 with no clamp.
    /// </summary>
    public void RetrunFloor() {

        //ダンジョン変更ダイアログを開く
        gameControoler.yesNoWindow.SetActive(true);
        int floorNum = 0;

            if (GlobalParam.SPDansionFlg == false) {
                floorNum = PlayerPrefs.GetInt("ClearMissionID") + 1;
                if (floorNum >= 150) {
                    floorNum = 150;
                }

            } else {
                floorNum = PlayerPrefs.GetInt("ClearSPDungeonID") + 1;
            }

            gameControoler.yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(0, floorNum);

        floorInputWindow.SetActive(false);
    }

    /// <summary>
    /// Cancel path that releases the lock and the scrolling that OpenInputFloorWindow took.
    /// </summary>
    public void CloseInputFloorWindow() {
        GlobalParam.BattleViewNotActveFlg = false;
        battleVeiwScrool.enabled = true;
        floorInputWindow.SetActive(false);
    }
}
