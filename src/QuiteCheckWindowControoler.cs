/*
 * Confirmation dialog for equipping an item on a unit. WindowOpen fills the title and shows the
 * unit's stats with and without the item, and YesButton or NoButton then closes it. WindowOpen
 * must run first, since it stores the item, slot, unit and index that YesButton passes to the unit
 * detail window. Both buttons turn the unit detail window's scroll view back on and change
 * GlobalParam.WindowOpenCount.
 */
using UnityEngine;

public class QuiteCheckWindowControoler : MonoBehaviour {
    [SerializeField]
    public UILabel[] text;
    [SerializeField]
    public UnitDetealWindow unitDetealWindow;
    [SerializeField]
    public Color[] color;
    [SerializeField]
    public SoundController soundContorooler;
    [SerializeField]
    public UILabel titleText;

    private Color defaltColor;
    private int itemID;
    private int itemPos;
    private int changeUnitID;

    private int unitID;

    private int index;

    //============================================

    public void WindowOpen(int _unitID, int afterItemID, int _itemPos, int _index) {

        itemID = afterItemID;

        itemPos = _itemPos;

        unitID = _unitID;

        index = _index;


        if (GlobalParam.langage == 0) {

            titleText.text = ItemData.ItemNameJp[itemID] + "を装備しますか？";

        } else {

            titleText.text = "Add an " + ItemData.ItemNameEn[itemID] + " ?";
        }

        int unitLevel = PlayerPrefs.GetInt("unitLevel" + unitID);
        
        // -1番目のパラメータ＝非装備のアイテムは-1でOK
        int[] defaultParam = GetState.GetUnitParam(false, -1, -1, unitLevel, true, unitID, index);


        // Uses the same level, unit and index as defaultParam but places afterItemID in slot
        // itemPos, so each row's difference is what this item changes.
        int[] afterParam = GetState.GetUnitParam(true, itemPos, afterItemID, unitLevel, true, unitID, index);

        // Each row shows the old value, then the new value with a signed difference. color[0]
        // marks a gain, color[1] a loss and color[2] no change. Example: 120 before and 135 after
        // show 135(+15) in color[0].
        text[0].text = defaultParam[0].ToString();
        text[1].text = afterParam[0].ToString();

        if (defaultParam[0] < afterParam[0]) {

            text[1].color = color[0];
            text[1].text += "(+" + (afterParam[0] - defaultParam[0]) + ")";

        }

        if (defaultParam[0] > afterParam[0]) {

            text[1].color = color[1];
            text[1].text += "(-" + (defaultParam[0] - afterParam[0]) + ")";

        }

        if (defaultParam[0] == afterParam[0]) {

            text[1].color = color[2];

        }


        text[2].text = defaultParam[1].ToString();
        text[3].text = afterParam[1].ToString();

        if (defaultParam[1] < afterParam[1]) {

            text[3].color = color[0];
            text[3].text += "(+" + (afterParam[1] - defaultParam[1]) + ")";

        }

        if (defaultParam[1] > afterParam[1]) {

            text[3].color = color[1];
            text[3].text += "(-" + (defaultParam[1] - afterParam[1]) + ")";

        }

        if (defaultParam[1] == afterParam[1]) {

            text[3].color = color[2];

        }


        text[4].text = defaultParam[2].ToString();
        text[5].text = afterParam[2].ToString();

        if (defaultParam[2] < afterParam[2]) {

            text[5].color = color[0];
            text[5].text += "(+" + (afterParam[2] - defaultParam[2]) + ")";
        }

        if (defaultParam[2] > afterParam[2]) {

            text[5].color = color[1];
            text[5].text += "(-" + (defaultParam[2] - afterParam[2]) + ")";

        }

        if (defaultParam[2] == afterParam[2]) {

            text[5].color = color[2];

        }


        // ドロップ率補正
        text[8].text = (defaultParam[4] / 100.0f).ToString();
        // Drop rate values are held in hundredths, so 250 shows as 2.5, and a change from 250 to
        // 300 shows 3(+0.5). In this row a gain takes color[1] and a loss takes color[0].
        text[9].text = (afterParam[4] / 100.0f).ToString();
        if (defaultParam[4] < afterParam[4]) {

            text[9].color = color[1];
            text[9].text += "(+" + (afterParam[4] - defaultParam[4])/100.0f + ")";

        }

        if (defaultParam[4] > afterParam[4]) {

            text[9].color = color[0];
            text[9].text += "(-" + (defaultParam[4] - afterParam[4]) / 100.0f + ")";

        }

        if (defaultParam[4] == afterParam[4]) {

            text[9].color = color[2];

        }
        
    }

    //===================================================


    /// <summary>
    /// 決定ボタン
    /// </summary>
    public void YesButton() {

        // 該当のアイテムを一つ保有しているかつ空欄でなければ以下の処理
        if (PlayerPrefs.GetInt("HaveItem" + itemID) > 0) {



            // Runs only while at least one of the item is owned; with none, nothing happens and
            // the dialog stays open.
            unitDetealWindow.SetQuiteItem(itemID, itemPos, index);




            this.gameObject.SetActive(false);

            // WindowOpenCount is reset to 0 here, while NoButton only lowers it by one.
            GlobalParam.WindowOpenCount = 0;

            unitDetealWindow.GetComponentInChildren<UIScrollView>().enabled = true;



        }
    }

    //=============================================================

    /// <summary>
    /// ノーボタン
    /// </summary>
    public void NoButton() {
        // Closes without changes and lowers the stacked-window count by one.
        this.gameObject.SetActive(false);

        GlobalParam.WindowOpenCount--;
        unitDetealWindow.GetComponentInChildren<UIScrollView>().enabled = true;
    }
}
