/*
 * Draws one unit's equipment screen from PlayerPrefs and opens the item list, skill list, skill
 * detail and equip check windows from it. unitID picks the job's name and level, while index (the
 * party slot) keys the saved equipment and skills. Each opener runs only when
 * GlobalParam.WindowOpenCount is 0 and WindowOpenFlg is false, so only one sub window can be open
 * at a time. SetQuiteItem and OutQuiteItem write the equipment changes and then redraw the screen.
 */
using UnityEngine;

/// <summary>
/// ユニットの装備画面。名前、レベル、ステータス、装備5枠、スキル2枠を表示する。
/// 装備枠からアイテムリスト（WindowOpenCount 1）、スキル枠からスキルリスト（WindowOpenFlg）を開く。
/// </summary>
public class UnitDetealWindow : MonoBehaviour {
	public int unitID;
	private int index;

	public UILabel nameLabel;
	public UILabel levelLabel;
	public UILabel[] paramLabel;		//0 攻撃 1 防御 2 HP 3 器用さ 4 攻撃間隔
	public UILabel[] itemLabel;			//装備5枠
	public UILabel[] skillLabel;		//スキル2枠

	public ItemWindowControoler itemWindow;
	public SkillListWindowControoler skillListWindow;
	public QuiteCheckWindowControoler quiteCheckWindow;
	public GameObject skillDetealWindow;
	public UILabel skillDetealText;
	public GameObject arratWindow;

	public void InstanceDetealPlate(int _unitID, int tabNum, int _index, bool flg){
		unitID = _unitID;
		index = _index;
		nameLabel.text = GlobalParam.langage == 0 ? UnitData.JobNameJp[unitID] : UnitData.JobNameEn[unitID];
		int level = PlayerPrefs.GetInt("unitLevel" + unitID);
		levelLabel.text = "Lv" + level;

		int[] param = GetState.GetUnitParam(false, -1, -1, level, true, unitID, index);
		for(int i = 0; i < 4; i++){
			paramLabel[i].text = param[i].ToString();
		}
		// The attack interval is stored in hundredths. For example, 150 is shown as "1.5".
		paramLabel[4].text = (param[4] / 100.0f).ToString();

		for(int pos = 0; pos < itemLabel.Length; pos++){
			int itemID = PlayerPrefs.GetInt("UnitItem" + index + "_" + pos);
			// A stored -1 means an empty slot, shown as "-".
			itemLabel[pos].text = itemID == -1 ? "-" : (GlobalParam.langage == 0 ? ItemData.ItemNameJp[itemID] : ItemData.ItemNameEn[itemID]);
		}
		for(int n = 0; n < skillLabel.Length; n++){
			int skillID = PlayerPrefs.GetInt("skill" + index + "_" + n);
			skillLabel[n].text = skillID == -1 ? "-" : (GlobalParam.langage == 0 ? SkillData.SkillNameJp[skillID] : SkillData.SkillNameEn[skillID]);
		}
	}

	//装備枠：その枠のアイテムリストを開く
	public void OpenItemWindow(int itemPos){
		if(GlobalParam.WindowOpenCount == 0 && !GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenCount = 1;
			// Stops the screen's own scroll view from moving while the list is open over it.
			GetComponentInChildren<UIScrollView>().enabled = false;
			itemWindow.itemPos = itemPos;
			itemWindow.unitIndex = index;
			itemWindow.gameObject.SetActive(true);
			itemWindow.CallShopItemWindow(0, false, 0, false);
		}
	}

	//スキル枠：スキルリストを開く
	public void OpenSkillListWindow(int skillPos){
		if(GlobalParam.WindowOpenCount == 0 && !GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			GetComponentInChildren<UIScrollView>().enabled = false;
			skillListWindow.gameObject.SetActive(true);
			skillListWindow.CallSkillListWindow(0, skillPos, unitID, index);
		}
	}

	//スキルの説明を開く
	public void OpenSkillDetealWindow(int skillPos){
		int skillID = PlayerPrefs.GetInt("skill" + index + "_" + skillPos);
		// An empty skill slot (-1) opens nothing.
		if(skillID != -1 && GlobalParam.WindowOpenCount == 0 && !GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			skillDetealWindow.SetActive(true);
			skillDetealText.text = GlobalParam.langage == 0 ? SkillDetealWindow.SkillTextShowJP(skillID, index) : SkillDetealWindow.SkillTextShowEn(skillID, index);
		}
	}

	public void CloseDetealWindow(){
		if(GlobalParam.WindowOpenCount == 0 && !GlobalParam.WindowOpenFlg){
			gameObject.SetActive(false);
		}
	}

	//装備確認ダイアログを開く（同じ種類の防具が他の枠にあればアラート）
	public void OpenChangeItemWindow(int itemID, int itemPos){
		for(int pos = 0; pos < itemLabel.Length; pos++){
			int otherID = PlayerPrefs.GetInt("UnitItem" + index + "_" + pos);
			// Equipment is compared by column 6 of ItemDatas. The first other slot with the same
			// value shows alert 1 and stops, so the check window never opens in that case.
			if(pos != itemPos && otherID != -1 && ItemData.ItemDatas[otherID, 6] == ItemData.ItemDatas[itemID, 6]){
				arratWindow.SetActive(true);
				arratWindow.SendMessage("ShowText", 1);
				return;
			}
		}
		quiteCheckWindow.gameObject.SetActive(true);
		quiteCheckWindow.WindowOpen(unitID, itemID, itemPos, index);
	}

	//装備する：外したアイテムは所持数に戻す
	public void SetQuiteItem(int itemID, int itemPos, int _index){
		// The old item goes back to stock and the new one is taken from it. For example, HaveItem5
		// at 2 becomes 1 when item 5 is equipped.
		int beforeID = PlayerPrefs.GetInt("UnitItem" + _index + "_" + itemPos);
		if(beforeID != -1){
			PlayerPrefs.SetInt("HaveItem" + beforeID, PlayerPrefs.GetInt("HaveItem" + beforeID) + 1);
		}
		PlayerPrefs.SetInt("HaveItem" + itemID, PlayerPrefs.GetInt("HaveItem" + itemID) - 1);
		PlayerPrefs.SetInt("UnitItem" + _index + "_" + itemPos, itemID);
		CloseItemWindow();
		InstanceDetealPlate(unitID, 0, index, false);
	}

	//外す
	public void OutQuiteItem(int itemPos, int unitIndex){
		int beforeID = PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos);
		PlayerPrefs.SetInt("HaveItem" + beforeID, PlayerPrefs.GetInt("HaveItem" + beforeID) + 1);
		PlayerPrefs.SetInt("UnitItem" + unitIndex + "_" + itemPos, -1);
		CloseItemWindow();
		// This brings the count back down from the 1 set in OpenItemWindow, which lets the open
		// guards pass again.
		GlobalParam.WindowOpenCount--;
		InstanceDetealPlate(unitID, 0, index, false);
	}

	private void CloseItemWindow(){
		// The list's plates are cleared by SendMessage before the list is hidden.
		itemWindow.SendMessage("DellListPlate");
		itemWindow.gameObject.SetActive(false);
	}
}
