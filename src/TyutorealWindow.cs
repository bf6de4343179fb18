/*
 * Runs a paged tutorial dialog. ShowTyutoreal picks a page set and title from type and
 * GlobalParam.langage, shows the first page and ignores taps for one second; each accepted
 * TyutorealButton tap moves one page on, and the tap after the last page calls EndTyutoreal.
 * EndTyutoreal hides the window and, depending on type, clears shared GlobalParam flags, asks for
 * the next game step or stores a PlayerPrefs flag. Some types change shared state when they open,
 * and EndTyutoreal is the only place in this class that undoes it.
 */
using UnityEngine;

public class TyutorealWindow : MonoBehaviour {
	/// <summary>
	/// Receives the current page string, once on open and again on each page turn.
	/// </summary>
	public  UILabel text;
	/// <summary>
	/// Set once per open from the title array of the chosen language.
	/// </summary>
	public  UILabel title;
	/// <summary>
	/// After GetTyutorealText this is the chosen page array itself, not a copy, so writing to its
	/// elements changes that page set.
	/// </summary>
	public  string[] tmpText;
	public  MainControoler mainControoler;
	public  bool helpFlg;
	public  HelpWindow            helpWindow;
	/// <summary>
	/// Index of the page on screen; ShowTyutoreal resets it to 0 and each accepted tap raises it by
	/// one.
	/// </summary>
	private int NowNum;
	/// <summary>
	/// Copied from tmpText.Length when the text is chosen, so it follows the language: type 2 has 4
	/// Japanese pages but 3 English ones.
	/// </summary>
	private int pageCount;
	/// <summary>
	/// Kept from ShowTyutoreal so that EndTyutoreal runs the matching closing steps.
	/// </summary>
	private int type;
	/// <summary>
	/// Elements 0 and 1 are shown when type 4 opens and hidden only when type 5 ends, so they stay
	/// visible across both tutorials; the array needs at least two elements.
	/// </summary>
	public  GameObject[] tyutorealHand;
	/// <summary>
	/// False for one second after each open, so taps in that time are ignored; later page turns are
	/// not locked again.
	/// </summary>
	private bool butoonEnableFlg;
	/// <summary>
	/// menuButtonLabel needs at least as many elements as menuButton, since one loop counter
	/// indexes both, and buttonColor needs elements 0 and 1.
	/// </summary>
	public   UIButton[] menuButton;
	public   UILabel[] menuButtonLabel;
	public   Color[] buttonColor; 

	/// <summary>
	/// Nine titles, index 0 to 8; types 0 to 5 use the title at their own index, while types 7, 8
	/// and 9 use 6, 7 and 8.
	/// </summary>
	private string[] TyutorealTitleTextJp =	new string[]{"ようこそ進撃の勇者へ！",
	                                                     "フロアを制圧してみよう",
	                                                     "採掘してみよう",
	                                                     "採掘してみよう2",
	                                                     "レベルアップしてみよう",
	                                                     "レベルアップしてみよう2",
	                                                     "採掘ギルドについて",
	                                                     "アイテム売却について",
	                                                     "貯蓄庫について"};



	/// <summary>
	/// Each element is one page: the + joins only build a single string, which the \n breaks split
	/// into lines on the label. The bracketed hex tag and [-] are NGUI color markup around the
	/// highlighted words.
	/// </summary>
	private string[] Tyutoreal0TextJP =	new string[]{"[ffcc00]「進撃の勇者」[-]は\n" +
	                                                    "戦闘やアイテム探索を自動で\n" +
	                                                    "やってくれるお手軽なRPGです",
	                                                     "各フロアに出現する\n" +
	                                                     "モンスターを倒しながら\n" +
	                                                     "地下深くへ進み、最下層で待つ\n" +
	                                                     "魔王を倒しましょう",
	                                                     "勇者たちは自動で\n" +
	                                                     "モンスターを攻撃をしますが\n" +
	                                                     "勇者だけは[ffcc00]タップすると\n" +
	                                                     "すぐに攻撃[-]をすることができます",
	                                                     "試しにタップ連打\n" +
	                                                     "してください"
	                                                     };

	/// <summary>
	/// Six pages, as many as the English set for type 1.
	/// </summary>
	private string[] Tyutoreal1TextJP =	new string[]{"すばらしい！\n" +
	                                                     "モンスターを蹴散らしました！",
	                                                     "今のようにモンスターを倒すと\n" +
	                                                     "[ffcc00]制圧ゲージが増加[-]します",
	                                                     "[ffcc00]制圧ゲージが100%[-]になると\n" +
	                                                     "そのフロアは[ffcc00]制圧完了[-]となり\n" +
	                                                     "さらに地下へ進むことができます",
	                                                     "タップで攻撃すると\n" +
	                                                     "勇者の[ffcc00]スタミナが減り[-]\n" +
	                                                     "スタミナがなくなると\n" +
	                                                     "[ffcc00]与えるダメージが\n" +
	                                                     "大幅に減ってしまうので[-]\n" +
	                                                     "注意しましょう",

	                                                     "スタミナは[ffcc00]時間がたつと回復[-]する\n" +
	                                                     "ので、スタミナがなくなったら\n" +
                                                         "少し待ってみましょう",
	                                                     "それではこのフロアを\n" +
	                                                     "制圧してみてください"
														}; 

	/// <summary>
	/// Four pages, while the English set for type 2 has three; pageCount adapts to whichever is
	/// chosen.
	/// </summary>
	private string[] Tyutoreal2TextJP =	new string[]{"フロアを制圧すると\n" +
	                                                     "そのフロアで[ffcc00]採掘が\n" +
	                                                     "できる[-]ようになります",
	                                                     "採掘するとゴールドや\n" +
	                                                     "アイテムが手に入ります",
	                                                     "採掘は[ffcc00]採掘師が自動で行います[-]が\n" +
	                                                     "タップすることで\n" +
	                                                     "[ffcc00]すぐに採掘する[-]ことができます",
	                                                     "試しにタップ連打\n" +
	                                                     "してみましょう"
	 };


	/// <summary>
	/// Three pages. The gold goal named here is text only; nothing in this class checks the
	/// player's gold.
	/// </summary>
	private string[] Tyutoreal3TextJP =	new string[]{"お見事！\n" +
	                                                     "大量に稼げましたね",
	                                                     "[ffcc00]採掘のタップは制限がない[-]ので\n" +
	                                                     "好きなだけ採掘することが\n" +
	                                                     "できます",
	                                                     "では、ゴールドが[ffcc00]340G[-]になる\n" +
	                                                     "まで採掘をしてみてください"
	                                                     };

	/// <summary>
	/// The trailing comma adds no element, so this set has two pages.
	/// </summary>
	private string[] Tyutoreal4TextJP =	new string[]{"勇者たちは[ffcc00]ゴールドを使って\n" +
	                                                     "レベルを上げる[-]ことができます",
	                                                     "編成画面を開いて勇者の\n" +
	                                                     "レベルを上げてみましょう",
	                                                     };

	/// <summary>
	/// Six pages; when the tap after the last one closes type 5, the menu buttons are turned back
	/// on.
	/// </summary>
	private string[] Tyutoreal5TextJP =	new string[]{"勇者のレベルが上がりました！",
	                                                     "このように戦闘や採掘で\n" +
	                                                     "[ffcc00]ゴールドを稼ぎ[-]、勇者たちの\n" +
	                                                     "レベルをどんどん上げましょう",
	                                                     "勇者たちはレベルアップのほかに\n" +
	                                                     "[ffcc00]アイテム装備[-]や[ffcc00]アビリティ習得[-]\n" +
	                                                     "でも強くなります",
	                                                     "また、スキルを装備すれば\n" +
	                                                     "[ffcc00]自動で使用してくれる[-]ので\n" +
	                                                     "新しいスキルを覚えたら\n" +
	                                                     "その[ffcc00]スキルを装備する[-]ことを\n" +
	                                                     "忘れないようにしましょう",
	                                                     "もっと詳しく知りたくなったら\n" +
	                                                     "ヘルプを見てみてください",
	                                                     "[ffcc00]それでは魔王討伐を目指して\n" +
	                                                     "頑張ってください！[-]"

	                                                     };

	/// <summary>
	/// Shown for type 7 under title index 6; no page set exists for type 6.
	/// </summary>
	private string[] Tyutoreal7TextJP =	new string[]{"採掘ギルドでは\n" +
	                                                  "[ffcc00]新しいアイテムを発見[-]するたびに\n" +
	                                                  "そのレアリティに応じた数の\n" +
	                                                  "[ffcc00]ダイヤをもらう[-]ことができます",
	                                                  "ダイヤは[ffcc00]採掘師を増やしたり\n" +
	                                                  "採掘できるゴールド量を増やす[-]\n" +
	                                                  "といった採掘作業の\n" +
	                                                  "効率UPに使用します",
	                                                  "新しいアイテムを発見したり\n" +
	                                                  "採掘作業の効率を上げたい場合は\n" +
	                                                  "ここを訪れましょう"
	                                                  };

	/// <summary>
	/// Page set for type 8, shown under title index 7.
	/// </summary>
	private string[] Tyutoreal8TextJP =	new string[]{"ここでは[ffcc00]不要なアイテムを売る[-]\n" +
	                                                  "ことができます",
	                                                  "アイテムは採掘で\n" +
	                                                  "どんどん手に入るので\n" +
	                                                  "不要になったアイテムは\n" +
	                                                  "[ffcc00]さっさと売ってしまいましょう[-]",
	                                                  "オプションで\n" +
	                                                  "自動売却設定をすれば\n" +
	                                                  "[ffcc00]自動でアイテムを売る[-]ことも\n" +
	                                                  "できます"
	                                                  };

	/// <summary>
	/// Page set for type 9, shown under title index 8.
	/// </summary>
	private string[] Tyutoreal9TextJP =	new string[]{"貯蓄庫には時間が経つごとに\n" +
	                                                   "[ffcc00]ゴールドと宝箱が蓄えられて[-]\n" +
	                                                   "いきます",
	                                                   "蓄えられたゴールド等は\n" +
	                                                   "いつでも回収することができます",
	                                                   "ゲームを遊んでいなくても\n" +
	                                                   "貯蓄庫にゴールドは溜まりますが\n" +
	                                                   "[ffcc00]３時間以上[-]貯めることは\n" +
	                                                   "できません",
	                                                   "ゴールドはこまめに回収すると\n" +
	                                                   "良いでしょう"
	                                                   };

	/// <summary>
	/// The trailing comma adds no element; this array also holds nine titles, in the same order as
	/// the Japanese ones.
	/// </summary>
	private string[] TyutorealTitleTextEn =	new string[]{"Welcome to Tap Dungeon RPG!",
		"Conquering a floor.",
		"Mining a floor.",
		"Mining a floor, Part 2.",
		"Advancing to a higher level.",
		"Advancing to a higher level\nPart 2.",
		"About the mining guild.",
		"Selling items.",
		"About the vault.",
		};
	/// <summary>
	/// Four pages, matching the Japanese set for type 0.
	/// </summary>
	private string[] Tyutoreal0TextEn =	new string[]{"Tap Dungeon RPG is a simple RPG featuring " +
		"automated fighting and a hunt for items.",
		"As you venture deeper underground, you destroy monsters on each floor.\n\n" +
		"On the deepest floor, you must destroy the Devil King that awaits.",
		"BraveHero and his cohorts attack the monsters automatically.\n\n" +
		"However, only BraveHero attacks immediately when you tap.",
		"Tap a few times and see what happens."
	};
	
	private string[] Tyutoreal1TextEn =	new string[]{"Terrific!\n\nYou kicked around a monster!",
		"When you destroy a monster like this, the conquest gauge increases.",
		"When the conquest gauge reaches 100%, it indicates that you have conquered the floor.\n\n" +
		"You can then go down to the next floor.",
		"When you tap to attack, the hero's stamina will drop, and as you lose stamina " +
		"the damage you can handle will drastically decrease, so watch out.",
		"BraveHero will recover his stamina with time.\n\n" +
		"So if his stamina has been depleted, wait a while.",
		"Now try and conquer this floor."
	}; 
	
	/// <summary>
	/// Three pages, one fewer than the Japanese set for type 2.
	/// </summary>
	private string[] Tyutoreal2TextEn =	new string[]{"When you conquer a floor,\n" +
		"you can mine for gold and items on that floor.",
		"The mining is done automatically by the miner(s).\n\nMining starts immediately when you tap.",
		"Tap a few times now and see what happens."
	};
	
	
	private string[] Tyutoreal3TextEn =	new string[]{"Good job!\n\nYou got a lot!",
		"For mining, you can tap all you want.\n\nThere is no tapping limit.",
		"Now try and mine for gold until you get [ffcc00]340 G[-]."
	};
	
	private string[] Tyutoreal4TextEn =	new string[]{"BraveHero and his cohorts can use the gold to advance to a higher level.",
		"Open the configuration screen and advance BraveHero to a higher level."
	};
	
	private string[] Tyutoreal5TextEn =	new string[]{"BraveHero has advanced to a higher level!",
		"By fighting and mining like this, gold can be earned and " +
		"BraveHero and his cohorts can keep advancing to a higher level.",
		
		"Besides advancing to a higher level, BraveHero and his cohorts " +
		"can become stronger by obtaining items and abilities.",
		
		"Also, when a skill is acquired, it is used automatically.\n\n" +
		"So when you master a new skill, don't forget to add it.",
		
		"For more details,\nsee the Help section.",
		
		"Now then, go ahead and subdue the Devil King.\n\nGood luck!"
	};
	
	private string[] Tyutoreal7TextEn =	new string[]{"Each time a new item is discovered, the mining guild gives a " +
		"number of diamonds based on the item's rarity. ",
		"The diamonds are used to increase the mining efficiency by increasing the number " +
		"of miners and increasing the amount of gold mined.",
		"Visit the mining guild when you discover a new item or when you want to " +
		"increase the mining efficiency."
	};
	
	private string[] Tyutoreal8TextEn =	new string[]{"This is where you can sell unnecessary items.",
		"While mining, you will obtain more and more items.\n\n" +
		"So you should promptly sell unnecessary items.",
		"If you set the option to sell items automatically,\n" +
		"the items can also be sold automatically."
	};
	
	private string[] Tyutoreal9TextEn =	new string[]{"With time, the vault will fill up with gold and treasure chests.",
		"You can retrieve the accumulated gold, etc., at anytime.",
		"The vault will keep filling up with gold even while you are not playing the game.\n\n" +
		"However, the gold cannot accumulate for longer than three hours.",
		"You should retrieve the gold every once in a while."
	};



	/// <summary>
	/// The order matters: GetTyutorealText must run first, since it sets the tmpText and pageCount
	/// read next. A type with no case, such as 6, assigns nothing in that switch, so whatever
	/// tmpText and title held before are shown.
	/// </summary>
	public void ShowTyutoreal(int _type){
		// Cleared on every open, so taps page through this tutorial unless other code sets helpFlg
		// again.
		helpFlg = false;
		type = _type;
		NowNum = 0;
		// Stays true until EndTyutoreal, where each case clears it.
		GlobalParam.tyutorealOpenFlg = true;
		GetTyutorealText();
		text.text = tmpText[NowNum];
		butoonEnableFlg = false;
		// Invoke finds the method by this name string, so renaming ButtonEnableFlgOn without
		// changing the string stops the unlock and leaves every tap ignored.
		Invoke("ButtonEnableFlgOn",1.0f);
	}
	
	/// <summary>
	/// Target of the Invoke in ShowTyutoreal; it lifts the one-second tap lock.
	/// </summary>
	public void ButtonEnableFlgOn(){
		butoonEnableFlg = true;
	}
	
	
	/// <summary>
	/// With pageCount 4, taps raise NowNum to 1, 2 and 3 and show those pages; the fourth tap makes
	/// NowNum 4, equal to pageCount, and closes the tutorial. Because the increment comes before
	/// the check, the last page stays up until one more tap.
	/// </summary>
	public void TyutorealButton(){
		if(butoonEnableFlg){
			// While helpFlg is set, taps go to the help window and NowNum does not move.
			if(helpFlg){
				helpWindow.HelpWindowButton();
			}else{
				NowNum ++;
				if(NowNum == pageCount){
					EndTyutoreal();
				}else{
					text.text = tmpText[NowNum];
				}
			}
		}
	}
	
	/// <summary>
	/// Besides choosing text and title, some cases change shared state that EndTyutoreal later
	/// reverts: type 4 shows both hand objects (hidden when type 5 ends), types 7 and 9 set
	/// WindowOpenFlg, and type 8 raises WindowOpenCount (reset to 0 when type 8 ends).
	/// </summary>
	public void GetTyutorealText(){
		switch(type){
		case 0 :
			// langage 0 selects Japanese and any other value selects English, here and in every
			// later case.
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal0TextJP.Length];
				tmpText = Tyutoreal0TextJP;
				title.text = TyutorealTitleTextJp[0];
			}else{
				tmpText = new string[Tyutoreal0TextEn.Length];
				tmpText = Tyutoreal0TextEn;
				title.text = TyutorealTitleTextEn[0];
			}
			break;
		case 1 : 
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal1TextJP.Length];
				tmpText = Tyutoreal1TextJP;
				title.text = TyutorealTitleTextJp[1];
			}else{
				tmpText = new string[Tyutoreal1TextEn.Length];
				tmpText = Tyutoreal1TextEn;
				title.text = TyutorealTitleTextEn[1];
			}
			break;
		case 2 : 
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal2TextJP.Length];
				tmpText = Tyutoreal2TextJP;
				title.text = TyutorealTitleTextJp[2];
			}else{
				tmpText = new string[Tyutoreal2TextEn.Length];
				tmpText = Tyutoreal2TextEn;
				title.text = TyutorealTitleTextEn[2];
			}
			break;
		case 3 : 
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal3TextJP.Length];
				tmpText = Tyutoreal3TextJP;
				title.text = TyutorealTitleTextJp[3];
			}else{
				tmpText = new string[Tyutoreal3TextEn.Length];
				tmpText = Tyutoreal3TextEn;
				title.text = TyutorealTitleTextEn[3];
			}
			break;
		case 4 :
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal4TextJP.Length];
				tmpText = Tyutoreal4TextJP;
				title.text = TyutorealTitleTextJp[4];
			}else{
				tmpText = new string[Tyutoreal4TextEn.Length];
				tmpText = Tyutoreal4TextEn;
				title.text = TyutorealTitleTextEn[4];
			}
			tyutorealHand[0].SetActive(true);
			tyutorealHand[1].SetActive(true);
			break;
		case 5 :
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal5TextJP.Length];
				tmpText = Tyutoreal5TextJP;
				title.text = TyutorealTitleTextJp[5];
			}else{
				tmpText = new string[Tyutoreal5TextEn.Length];
				tmpText = Tyutoreal5TextEn;
				title.text = TyutorealTitleTextEn[5];
			}
			break;


		case 7 : 
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal7TextJP.Length];
				tmpText = Tyutoreal7TextJP;
				// Type 7 takes title index 6, one below its type number; types 8 and 9 shift the
				// same way.
				title.text = TyutorealTitleTextJp[6];
			}else{
				tmpText = new string[Tyutoreal7TextEn.Length];
				tmpText = Tyutoreal7TextEn;
				title.text = TyutorealTitleTextEn[6];
			}
			GlobalParam.WindowOpenFlg = true;
			break;
		case 8 : 
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal8TextJP.Length];
				tmpText = Tyutoreal8TextJP;
				title.text = TyutorealTitleTextJp[7];
			}else{
				tmpText = new string[Tyutoreal8TextEn.Length];
				tmpText = Tyutoreal8TextEn;
				title.text = TyutorealTitleTextEn[7];
			}
			// Counted up rather than set, so it grows by one each time type 8 opens until that
			// tutorial's end resets it.
			GlobalParam.WindowOpenCount ++;
			break;
		case 9 : 
			if(GlobalParam.langage == 0){
				tmpText = new string[Tyutoreal9TextJP.Length];
				tmpText = Tyutoreal9TextJP;
				title.text = TyutorealTitleTextJp[8];
			}else{
				tmpText = new string[Tyutoreal9TextEn.Length];
				tmpText = Tyutoreal9TextEn;
				title.text = TyutorealTitleTextEn[8];
			}
			GlobalParam.WindowOpenFlg = true;
			break;
		}
		// Taken after the switch so it matches the array just chosen; TyutorealButton compares
		// NowNum against it.
		pageCount = tmpText.Length;
	}

	
	
	/// <summary>
	/// The window is hidden before the per-type steps. The saved keys do not follow the type
	/// number: type 3 writes TrainingTyutorealFlg2, 5 writes 4, 7 writes 5, 8 writes 6 and 9 writes
	/// 7, while types 2 and 4 save nothing. No PlayerPrefs.Save call follows, so these keys reach
	/// disk when Unity next saves preferences.
	/// </summary>
	private void EndTyutoreal(){
		gameObject.SetActive(false);
		switch(type){
		case 0 :
			GlobalParam.BattleViewNotActveFlg = false;
			// Only type 0 moves the game on, asking for the BATTLESTANDY step through nextStep.
			GlobalParam.nextStep = GlobalParam.STEP.BATTLESTANDY;
			PlayerPrefs.SetInt("TrainingTyutorealFlg0",1);
			GlobalParam.tyutorealOpenFlg = false;
			break;
		case 1 : 
			GlobalParam.BattleViewNotActveFlg = false;
			PlayerPrefs.SetInt("TrainingTyutorealFlg1",1);
			GlobalParam.tyutorealOpenFlg = false;
			break;
		case 2 : 
			GlobalParam.BattleViewNotActveFlg = false;
			GlobalParam.tyutorealOpenFlg = false;
			break;
		case 3 : 
			PlayerPrefs.SetInt("TrainingTyutorealFlg2",1);
			GlobalParam.BattleViewNotActveFlg = false;
			GlobalParam.tyutorealOpenFlg = false;
			break;
		case 4 :
			GlobalParam.BattleViewNotActveFlg = false;
			GlobalParam.tyutorealOpenFlg = false;
			break;
		// Unlike types 0 to 4, type 5 leaves BattleViewNotActveFlg untouched, and it is the only
		// case that turns the menu buttons back on.
		case 5 :
			tyutorealHand[0].SetActive(false);
			tyutorealHand[1].SetActive(false);
			PlayerPrefs.SetInt("TrainingTyutorealFlg4",1);
			GlobalParam.tyutorealOpenFlg = false;
			EnableMenuButton();
			break;



		case 7 : 
			PlayerPrefs.SetInt("TrainingTyutorealFlg5",1);
			GlobalParam.WindowOpenFlg = false;
			GlobalParam.tyutorealOpenFlg = false;
			break;
		case 8 : 
			PlayerPrefs.SetInt("TrainingTyutorealFlg6",1);
			// Reset to 0 rather than lowered by one, so any number of type 8 opens are undone at
			// once.
			GlobalParam.WindowOpenCount = 0;
			GlobalParam.tyutorealOpenFlg = false;
			break;
		case 9 : 
			PlayerPrefs.SetInt("TrainingTyutorealFlg7",1);
			GlobalParam.WindowOpenFlg = false;
			GlobalParam.tyutorealOpenFlg = false;
			break;
		}
		
	}

	/// <summary>
	/// Turns off every menu button and gives each button and label buttonColor[1]; within this
	/// class only EnableMenuButton, run when type 5 ends, reverses it.
	/// </summary>
	public void AnenableMenuButton(){
		for(int i=0 ; i<menuButton.Length ; i++){
			menuButton[i].enabled = false;
			menuButton[i].defaultColor = buttonColor[1];
			menuButtonLabel[i].color = buttonColor[1];
		}
	}
	
	/// <summary>
	/// Mirror of AnenableMenuButton that turns the buttons on and uses buttonColor[0].
	/// </summary>
	private void EnableMenuButton(){
		for(int i=0 ; i<menuButton.Length ; i++){
			menuButton[i].enabled = true;
			menuButton[i].defaultColor = buttonColor[0];
			menuButtonLabel[i].color = buttonColor[0];
		}
	}


}
