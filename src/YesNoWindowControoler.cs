/*
 * Shows a yes/no question chosen by an id and acts on the answer. ShowWindow stores the id and
 * value, which YesButton and NoButton read later, so it must run first. A yes on 0 or 9 saves the
 * held gold and reloads the Main scene. A yes on 6 goes to mainerWindow.YesButton(1), and any
 * other id reopens mainerWindow and sends it the method named at that index of doUpName. A no on 0
 * or 9 gives the battle view back, and on any other id it reopens mainerWindow.
 */
using UnityEngine;

/// <summary>
/// 確認ダイアログ。ShowWindow(id, value) の id で質問を選び、Yes で確定処理、No で開いた側が変えた状態を戻す。
/// 0 フロア移動、2 3 4 7 8 採掘ギルドの強化、6 宝箱出現率UP、9 ダンジョン切り替え。
/// </summary>
public class YesNoWindowControoler : MonoBehaviour {
	public UILabel text;
	public MainerWindow mainerWindow;
	public UIScrollView battleVeiwScrool;

	private int id;
	private int value;

	// id 2 3 4 7 8 で呼ぶ MainerWindow の確定メソッド（private なので SendMessage で呼ぶ）
	private string[] doUpName = {"", "", "DoUpMainerGetGold", "DoUpMainerNum", "DoUpMainerStock", "", "", "DoUpStamina", "DoUpSpeed"};

	public void ShowWindow(int _id, int _value){
		id = _id;
		value = _value;
		// An id with no case here, such as 1 or 5, leaves the label showing its previous text.
		// English is used whenever langage is not 0.
		switch(id){
		case 0:
			text.text = GlobalParam.langage == 0 ? value + "Fへ移動しますか？" : "Go to floor " + value + "?";
			break;
		case 2:
			text.text = GlobalParam.langage == 0 ? "1回の採掘で獲得する\nゴールドを増やしますか？" : "Increase the gold mined one time?";
			break;
		case 3:
			text.text = GlobalParam.langage == 0 ? "採掘師を増やしますか？" : "Add a miner?";
			break;
		case 4:
			text.text = GlobalParam.langage == 0 ? "貯蓄庫を拡張しますか？" : "Enlarge the vault?";
			break;
		case 6:
			text.text = GlobalParam.langage == 0 ? "60秒間、宝箱の出現率を\nUPしますか？" : "Make more treasure chests appear for 60 sec.?";
			break;
		case 7:
			text.text = GlobalParam.langage == 0 ? "スタミナを増やしますか？" : "Increase the stamina?";
			break;
		case 8:
			text.text = GlobalParam.langage == 0 ? "採掘速度を上げますか？" : "Speed up the miners?";
			break;
		case 9:
			if(GlobalParam.SPDansionFlg){
				text.text = GlobalParam.langage == 0 ? "通常のダンジョンに\n戻りますか？" : "Return to the normal dungeon?";
			}else{
				text.text = GlobalParam.langage == 0 ? "神の塔へ\n移動しますか？" : "Go to the god's tower?";
			}
			break;
		}
	}

	public void YesButton(){
		gameObject.SetActive(false);
		switch(id){
		case 0:
			// 選んだフロアでMainシーンを作り直す（ゴールドはセーブから読み直されるので先に保存）
			GlobalParam.floorCount = value;
			PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
			Application.LoadLevel("Main");
			break;
		case 6:
			mainerWindow.YesButton(1);
			break;
		case 9:
			// フロアは切り替え先のダンジョンの続きから（floorCount 0 でセーブから決まる）
			GlobalParam.SPDansionFlg = !GlobalParam.SPDansionFlg;
			PlayerPrefs.SetInt("PraimalyDungeon", GlobalParam.SPDansionFlg ? 1 : 0);
			PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());
			GlobalParam.floorCount = 0;
			Application.LoadLevel("Main");
			break;
		default:
			mainerWindow.gameObject.SetActive(true);
			mainerWindow.SendMessage(doUpName[id]);
			break;
		}
	}

	public void NoButton(){
		gameObject.SetActive(false);
		// Floor and dungeon questions come over the battle view, so a no clears its inactive flag
		// and lets its scroll view scroll again.
		if(id == 0 || id == 9){
			GlobalParam.BattleViewNotActveFlg = false;
			battleVeiwScrool.enabled = true;
		}else{
			if(id == 6){
				// Only the chest offer gives one back to WindowOpenCount here.
				GlobalParam.WindowOpenCount--;
			}
			mainerWindow.gameObject.SetActive(true);
		}
	}
}
