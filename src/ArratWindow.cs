/*
 * Shows a message in a popup label, chosen by a numeric code and the language setting, and on
 * close runs the follow-up work tied to that same code. ShowText stores the code in type and
 * CloseWindow later switches on it, so ShowText must run first for the right branch to fire.
 * Closing always decrements GlobalParam.WindowOpenCount and hides the window.
 */
using UnityEngine;
using System;

public class ArratWindow : MonoBehaviour {

	public MainerWindow mainerWindow;
	public UIScrollView battleVeiwScrool;
	public GameObject specialWindow;
	public GameObject tyutorealWindow;
	public UILabel text;
	public GameControoler gameControoler;
	/// <summary>
	/// Message code set by ShowText; codes 0 to 7 have text, but CloseWindow only acts on 0, 3, 4,
	/// 6 and 7.
	/// </summary>
	private int type;
	public LeaderBoardController leaderBoradControoler;

	private void ShowText(int textType){
		type = textType;
		switch(textType){
		case 0:
			// A langage value of 0 selects the Japanese text; any other value selects English.
			if(GlobalParam.langage == 0){
				text.text = "新しいアイテムを\n見つけたので\nダイヤを[ffcc00]" + PlayerPrefs.GetInt("StanbyGetDaiyaPoint") + "個[-]獲得！";
			}else{
				text.text = "Since you found a new item, you get [ffcc00]" + PlayerPrefs.GetInt("StanbyGetDaiyaPoint") + "[-] diamond!";
			}
			break;
		case 1:
			if(GlobalParam.langage == 0){
				text.text = "同じ種類の防具を\n装備することはできません";
			}else{
				text.text = "Adding more than one of the same protective gear is not allowed.";
			}
			break;
		case 2:
			if(GlobalParam.langage == 0){
				text.text = "既に他のクエストを受諾しています";
			}else{
				text.text = "You have placed a Blood Portal at this location.";
			}
			break;
		case 3:
			if(GlobalParam.langage == 0){
				text.text = "そのフロアは\nまだ制圧してません";
			}else{
				text.text = "That floor has not been conquered yet.";
			}
			break;
		case 4:
			if(GlobalParam.langage == 0){
				text.text = "お金が足りません";
			}else{
				text.text = "You don't have enough the healing of blood.";
			}
			break;
		case 5:
			if(GlobalParam.langage == 0){
				text.text = "売却できるアイテムが\nありません";
			}else{
				text.text = "There are no sellable items.";
			}
			break;
		case 6:
			if(GlobalParam.langage == 0){
				text.text = "幸運は一つしか授けることはできません";
			}else{
				text.text = "Only one fortune can be granted at a time.";
			}
			break;
		case 7:
			if(GlobalParam.langage == 0){
				text.text = "今から60秒間\n宝箱の出現率が\nアップします！";
			}else{
				text.text = "More treasure chests will now appear for 60 sec.";
			}
			break;
		}
	}

	public void CloseWindow(){
		switch(type){
		case 0:
			int totalVirtualCurrency = PlayerPrefs.GetInt("TotalDaiya");
			// The total from "TotalDaiya" is posted only when the "Sinin" key exists in
			// PlayerPrefs.
			if(PlayerPrefs.HasKey("Sinin"))
			{
				leaderBoradControoler.ScorePost(totalVirtualCurrency);
			}
                       
			// GetInt returns 0 for a missing key, so tutorial step 7 also shows when the flag was
			// never set.
			if(PlayerPrefs.GetInt("TrainingTyutorealFlg5") == 0){
				tyutorealWindow.SetActive(true);
				tyutorealWindow.GetComponent<TyutorealWindow>().ShowTyutoreal(7);
			}
			mainerWindow.gameObject.SetActive(true);
			mainerWindow.InstancePlate();
			break;
		case 3:
			// Clears the flag and turns scrolling back on so the battle view responds again.
			GlobalParam.BattleViewNotActveFlg = false;
			battleVeiwScrool.enabled = true;
			break;
		case 4:
			specialWindow.SetActive (true);
			break;
		case 6:
			specialWindow.SetActive(true);
			break;
		case 7:
			GlobalParam.BattleViewNotActveFlg = false;
			battleVeiwScrool.enabled = true;
			// Records the start of the timed effect both in memory and as a tick string in
			// PlayerPrefs, then saves, so the effect state is stored before magicEffect is set to
			// 1.
			gameControoler.oldTime = DateTime.Now.Ticks;
			PlayerPrefs.SetString("MagicEffectTime",DateTime.Now.Ticks.ToString());
			PlayerPrefs.SetString("HaveGold",GlobalParam.haveGold.ToString());
			PlayerPrefs.SetInt("MagicEffect",1);
			PlayerPrefs.Save();
			GlobalParam.magicEffect = 1;
			break;
		}
		// Runs for every code, including those with no case above.
		GlobalParam.WindowOpenCount--;
		this.gameObject.SetActive(false);
	}
}
