/*
 * Shows and changes player options kept in PlayerPrefs: low effect, HP display, sound on new items
 * only, notifications and the auto-sell level. Start copies each saved value into its button
 * label, and for the effect and HP options also into GlobalParam. Each button handler flips or
 * advances the saved value, updates that label and any GlobalParam copy, and calls
 * PlayerPrefs.Save so the change is written at once. Keys never saved read as 0 through GetInt.
 * That means OFF for most options but ON for notifications, whose stored values run the other way.
 */
using UnityEngine;

public class OptionControoler : MonoBehaviour {

    [SerializeField]
    public UILabel lightEffButton;
    [SerializeField]
    public UILabel HPshowButton;
    [SerializeField]
    public UILabel newItemOnlyButton;
    [SerializeField]
    public UILabel autoItemSellButton;
    [SerializeField]
    public UILabel NotificationButtonLabel;



    [SerializeField]
    public Color[] buttonColor;
    [SerializeField]
    public Color[] buttonTextColor;

    void Start() {
        // ライトエフェクト
        if (PlayerPrefs.GetInt("lowEffectFlg") == 1) {

            lightEffButton.text = "ON";

            GlobalParam.lowEffectFlg = true;

        } else {
            lightEffButton.text = "OFF";
            GlobalParam.lowEffectFlg = false;
        }

        // HP表示
        if (PlayerPrefs.GetInt("HPShowFlg") == 1) {

            HPshowButton.text = "ON";

            GlobalParam.HPShowFlg = true;

        } else {

            HPshowButton.text = "OFF";

            GlobalParam.HPShowFlg = false;
        }

        // SE
        // レアドロップアイテムの時のみ、効果音を鳴らす
        if (PlayerPrefs.GetInt("NewItemOnlyFlg") == 1) {

            newItemOnlyButton.text = "ON";


        } else {
            newItemOnlyButton.text = "OFF";

        }

        // Notification
        if (PlayerPrefs.GetInt("NotificationFlg") == 0) {

            NotificationButtonLabel.text = "ON";

        } else {

            NotificationButtonLabel.text = "OFF";
        }


        // 自動売却
        int itemsellNum = PlayerPrefs.GetInt("AutoSellFlg");

        if (GlobalParam.langage == 0) {

            switch (itemsellNum) {
                case 0:
                    autoItemSellButton.text = "自動売却しない";
                    break;

                case 1:
                    autoItemSellButton.text = "COMMONのみ";
                    break;

                case 2:
                    autoItemSellButton.text = "UNCOMMONまで";
                    break;

                case 3:
                    autoItemSellButton.text = "RAREまで";
                    break;

                case 4:
                    autoItemSellButton.text = "S.RAREまで";
                    break;
            }

        } else {

            switch (itemsellNum) {
                case 0:
                    autoItemSellButton.text = "No automatic selling.";
                    break;

                case 1:
                    autoItemSellButton.text = "To COMMON";
                    break;

                case 2:
                    autoItemSellButton.text = "To UNCOMMON";
                    break;

                case 3:
                    autoItemSellButton.text = "To RARE";
                    break;

                case 4:
                    autoItemSellButton.text = "To S.RARE";
                    break;
            }
        }
    }

    //========================================================

    /// <summary>
    /// ライトエフェクト
    /// </summary>
    public void LightEffButton() {

        // lowEffectFlg 1 means the low-effect mode is on; the saved value, label and GlobalParam
        // copy are flipped together so they stay in step.
        if (PlayerPrefs.GetInt("lowEffectFlg") == 1) {

            PlayerPrefs.SetInt("lowEffectFlg", 0);

            lightEffButton.text = "OFF";

            GlobalParam.lowEffectFlg = false;

        } else {

            PlayerPrefs.SetInt("lowEffectFlg", 1);

            lightEffButton.text = "ON";

            GlobalParam.lowEffectFlg = true;
        }

        PlayerPrefs.Save();


    }

    //========================================================

    /// <summary>
    /// HPタイトルの切り替え
    /// </summary>
    public void AutoFloorButton() {

        // Flips HPShowFlg, which sets whether HP is shown, along with its label and GlobalParam
        // copy.
        if (PlayerPrefs.GetInt("HPShowFlg") == 1) {

            PlayerPrefs.SetInt("HPShowFlg", 0);

            HPshowButton.text = "OFF";

            GlobalParam.HPShowFlg = false;
        } else {

            PlayerPrefs.SetInt("HPShowFlg", 1);
            HPshowButton.text = "ON";

            GlobalParam.HPShowFlg = true;
        }

        PlayerPrefs.Save();

    }

    //========================================================

    /// <summary>
    /// エフェクトサウンドの切り替え
    /// </summary>
    public void NewItemOnlyButton() {

        // Only the saved value and the label change; no GlobalParam copy is kept for this option.
        if (PlayerPrefs.GetInt("NewItemOnlyFlg") == 1) {

            PlayerPrefs.SetInt("NewItemOnlyFlg", 0);

            newItemOnlyButton.text = "OFF";
        } else {

            PlayerPrefs.SetInt("NewItemOnlyFlg", 1);
            newItemOnlyButton.text = "ON";

        }

        PlayerPrefs.Save();

    }

    //========================================================

    /// <summary>
    /// notificationの切り替え
    /// </summary>
    public void NotificationButton() {

        // Turning off stores 1 and cancels the local notification whose ID is saved under
        // NotificationId, through the notification manager singleton. Turning on only stores 0 and
        // schedules nothing here.
        if (PlayerPrefs.GetInt("NotificationFlg") == 0) {

            PlayerPrefs.SetInt("NotificationFlg", 1);

            NotificationButtonLabel.text = "OFF";

            // すでに登録されているローカル通知を削除
            SA_Singleton<AndroidNotificationManager>.instance.CancelLocalNotification(PlayerPrefs.GetInt("NotificationId"), true);

        } else {

            PlayerPrefs.SetInt("NotificationFlg", 0);

            NotificationButtonLabel.text = "ON";
        }

        PlayerPrefs.Save();

    }

    //========================================================

    /// <summary>
    /// 自動売却の切り替え
    /// </summary>
    public void AutoSellButton() {
        // Advances the level by one and wraps from 4 back to 0; for example 2 becomes 3 and 4
        // becomes 0. The label switches below repeat Start's, so both must change together if a
        // level is added.
        int itemsellNum = PlayerPrefs.GetInt("AutoSellFlg");


        if (itemsellNum == 4) {
            itemsellNum = 0;

            PlayerPrefs.SetInt("AutoSellFlg", itemsellNum);

        } else {

            itemsellNum = itemsellNum + 1;

            PlayerPrefs.SetInt("AutoSellFlg", itemsellNum);

        }

        if (GlobalParam.langage == 0) {

            switch (itemsellNum) {
                case 0:
                    autoItemSellButton.text = "自動売却しない";
                    break;

                case 1:
                    autoItemSellButton.text = "COMMONのみ";
                    break;

                case 2:
                    autoItemSellButton.text = "UNCOMMONまで";
                    break;

                case 3:
                    autoItemSellButton.text = "RAREまで";
                    break;

                case 4:
                    autoItemSellButton.text = "S.RAREまで";
                    break;
            }

        } else {

            switch (itemsellNum) {
                case 0:
                    autoItemSellButton.text = "No automatic selling.";
                    break;

                case 1:
                    autoItemSellButton.text = "To COMMON";
                    break;

                case 2:
                    autoItemSellButton.text = "To UNCOMMON";
                    break;

                case 3:
                    autoItemSellButton.text = "To RARE";
                    break;

                case 4:
                    autoItemSellButton.text = "To S.RARE";
                    break;
            }
        }

        PlayerPrefs.Save();
    }



}
