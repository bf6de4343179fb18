/*
 * Pages through short two-language help texts in a detail window. A topic button calls ShowHelp
 * with a topic index from 0 to 8, GetHelpText picks the title and page array for that topic and
 * the current language, and each press of the window's button moves on one page until a press past
 * the last page closes it. Language 0 selects the Japanese arrays and any other value the English
 * ones. The showHelpFlg field is shared state that stops a second topic from opening, and stops
 * the whole help window from closing, while a topic is on screen.
 */
using UnityEngine;

public class HelpWindow : MonoBehaviour
{
	
		public UILabel text;
		public UILabel title;

		/// <summary>
		/// Titles indexed by topic number; GetHelpText uses the same index to pick the matching
		/// page array, so titles and page arrays must stay in the same order.
		/// </summary>
		private string[] HelpTitleJP = {
				"フロアの制圧について",
				"戦闘について",
				"スキルについて",
				"アビリティについて",
				"採掘について",
				"ダイヤ獲得について",
				"得意武器について",
				"アップグレードについて",
				"タップ攻撃について"
		};	
		
		//---------------------日本語---------------------//
		
		private string[] Help0TextJP = {
				"各フロアを制圧するには\n制圧ゲージを100%にする\n必要があります",
				"制圧ゲージは\nモンスターを倒すと増加します",
				"逆に味方が倒されたり\n時間が経過すると\n制圧ゲージは減少します",
		};

		/// <summary>
		/// Each element is one page shown on its own; line breaks within a page are embedded as \n
		/// in the string.
		/// </summary>
		private string[] Help1TextJP = {
				"このゲームの戦闘は\n基本的に自動で行われます",
				"戦闘では敵に近いほど\n攻撃される確率が高くなります",
				
		};
		
		private string[] Help2TextJP = {
				"スキルを装備しているキャラは\n戦闘中に自動で\nスキルを使用します",
				"スキルを使用するとそのスキルは\n一定時間使用できなくなります",
				"スキルが再度使用できる\nまでの時間(チャージタイム)は\nスキル詳細で確認できます",
				"新しいスキルは\n各キャラのレベルを\n上げていくと習得できます",
		}; 
		private string[] Help3TextJP = {
				"各キャラのレベルを上げていくと\nアビリティが解放される\nことがあります",		
				"アビリティの効果や\n解放されるレベルは\n各キャラの装備変更画面で\n確認することができます",
				
		};
		
		private string[] Help4TextJP = {
				"一度制圧したフロアでは\n採掘が行えます",		
				"採掘は採掘師が自動で行いますが\nそのフロアをタップすることで\n素早く採掘が行えます",		
				"採掘師がいないフロアでは\n採掘を行うことはできません",		
		};		
	
		private string[] Help5TextJP = {
				"新しくアイテムを発見してから\n採掘ギルドへ行くと\nダイヤを獲得できます",
				"獲得できるダイヤの数は\n発見したアイテムの\nレアリティに応じて\n変わります",
				"未発見のアイテムが\nどのフロアで発見できるかは\n図鑑画面でアイテム詳細を見れば\n分かります",
		};		

		
		private string[] Help6TextJP = {
				"キャラクターにはそれぞれ得意な武器があります ",
				"得意な武器を装備している場合、その武器の効果が通常よりも多く発揮されます",
		};		


		
		private string[] Help7TextJP = {
				"キャラのレベルを上限まで上げると、そのキャラをアップグレードすることができます ",
				"アップグレードするとそのキャラのレベルは1に戻りますが、初期能力値や成長率が大きく上昇します",
				"さらに新しいアビリティやスキルを覚えることができるようになります",
		};		

		
		private string[] Help8TextJP = {
				"制圧中のフロアをタップすると\n勇者がすぐに攻撃します",
				"タップ攻撃を行うと\nスタミナが減り\nスタミナがなくなると\n与えるダメージが\n大幅に減ってしまいます",
				"ただし制圧済みの\nフロアであれば\nタップ攻撃をしても\nスタミナは減りません",
				"スタミナは時間とともに\n回復します",
				"タップ攻撃は強敵が出たときや\n攻撃力アップ中\n敵の防御力ダウン中\nなどの状況で使うと\nより効果的です",
		};		
		
		//---------------------English---------------------//
		
		
		
		private string[] HelpTitleEn = {
			"Conquering a floor.",
			"About fighting.",
			"About skills.",
			"About abilities.",//3
			"About mining.",
			"About obtaining diamonds.",
			"About specialty Weapons",//6
			"About upgrades",//7
			"About tap attacks"//8				
		};
	
		/// <summary>
		/// The English page arrays follow the Japanese ones topic for topic with the same page
		/// counts, though pageCount is read from whichever array is chosen, so the counts need not
		/// match.
		/// </summary>
		private string[] Help0TextEn = {
			"To conquer a floor, the conquest gauge must reach 100%.",
			"The conquest gauge increases each time a monster is destroyed.",
			"On the other hand, the conquest gauge decreases with time and when an ally is destroyed.",
		};
			
		private string[] Help1TextEn = {
			"Fighting in this game is basically automated.",
			"The closer the enemy, the higher the chance of being attacked.",
				
		};
	
		private string[] Help2TextEn = {
			"Characters having any skills will use them automatically during fighting.",
			"After a skill is used, it is disabled for a set period.",
			"The skill's details indicate how long (charge time) it will take for the skill to become usable again.",
			"The characters can acquire new skills by advancing to a higher level.",
		}; 

		private string[] Help3TextEn = {
			"When a character advances to a higher level, an ability may be unlocked.",		
			"On the character's equipment changing screen, you can check what the ability is and the required level for unlocking it.",
				
		};
			
		private string[] Help4TextEn = {
			"A conquered floor can be mined.",		
			"The mining is done automatically by miners. However, by tapping the floor, the mining will be done quickly.",		
			"A floor without miners cannot be mined.",			
		};		
			
		private string[] Help5TextEn = {
			"When a newly discovered item is taken to the mining guild, diamond(s) can be received.",
			"The number of diamonds received varies depending on the rarity of the discovered item.",
			"On the catalog screen, check the item details to find out which floor the yet undiscovered items can be found.",
		};		
	
		private string[] Help6TextEn = {
			"There are various specialty weapons for each character.",
			"If a specialty weapon is equipped, that weapon's effects will manifest much more than normal.",
		};		
	
	
		private string[] Help7TextEn = {
			"If you max out a character's level, you can then upgrade them.",
			"The character's level will return to 1 if you upgrade them, but their initial attributes and growth rates will increase dramatically.",
			"Additionally, they will be able to remember new abilities and skills.",
		};		
	
	
		private string[] Help8TextEn = {
			"If you tap the floor of an area being brought under control, the hero will immediately attack.",
			"When you tap to attack, the hero's stamina will drop, and as you lose stamina the damage you can handle will drastically decrease.",
			"However, tap attacks on the floor of areas already under your control do not consume stamina.",
			"Stamina slowly recovers over time.",
			"Tap attacks are more effective in situations such as when facing a strong enemy, under attack boosts, or when the enemy has decreased defense.",
		};		
		
		/// <summary>
		/// After GetHelpText runs, tmpText refers to one of the page arrays above rather than
		/// holding its own copy of the strings.
		/// </summary>
		public string[] tmpText;
		public GameObject helpDetealWindow;
		
		/// <summary>
		/// NowNum is the index of the page on screen, pageCount is the length of tmpText, and type
		/// is the topic index last passed to ShowHelp.
		/// </summary>
		private int NowNum = 0;
		private int pageCount = 0;
		private int type = 0;
		/// <summary>
		/// True from ShowHelp until EndHelp; the topic buttons and CloseHelpWindow do nothing while
		/// it is set.
		/// </summary>
		private bool showHelpFlg;
	
	
		
		
	/// <summary>
	/// The order matters: GetHelpText must run before tmpText is indexed, because it fills tmpText
	/// and pageCount for the new topic, and NowNum is reset to 0 first so every topic starts at its
	/// first page.
	/// </summary>
	public void ShowHelp (int _type)
	{
			helpDetealWindow.SetActive (true);
			helpDetealWindow.GetComponent<TyutorealWindow> ().helpFlg = true;
			helpDetealWindow.GetComponent<TyutorealWindow> ().ButtonEnableFlgOn ();
			
			type = _type;
			NowNum = 0;
			GetHelpText ();
			text.text = tmpText [NowNum];
			showHelpFlg = true;
	}
	
	/// <summary>
	/// Each press moves forward one page, and a press on the last page ends the topic instead. For
	/// topic 1, which has two pages: page 0 shows first, one press shows page 1, and the next press
	/// makes NowNum 2, which equals pageCount, so the detail window closes.
	/// </summary>
	public void HelpWindowButton ()
	{
			NowNum++;
			if (NowNum == pageCount) {
				EndHelp ();
			} else {
				text.text = tmpText [NowNum];
			}
	}
	
	public void GetHelpText ()
	{

		// Each case pairs a title index with its page array, choosing Japanese when langage is 0.
		// A type outside 0 to 8 matches no case and leaves tmpText and the title as they were.
		switch (type) {
			
		case 0:
			if (GlobalParam.langage == 0) {
						
				tmpText = new string[Help0TextJP.Length];
				tmpText = Help0TextJP;
				title.text = HelpTitleJP[0];
								
					} else {
						tmpText = new string[Help0TextEn.Length];
						tmpText = Help0TextEn;
				title.text = HelpTitleEn[0];
							
						}
						break;

		case 1:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help1TextJP.Length];
				tmpText = Help1TextJP;
				title.text = HelpTitleJP[1];
				
			} else {
				tmpText = new string[Help1TextEn.Length];
				tmpText = Help1TextEn;
				title.text = HelpTitleEn[1];
				
			}
			break;

		case 2:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help2TextJP.Length];
				tmpText = Help2TextJP;
				title.text = HelpTitleJP[2];
				
			} else {
				tmpText = new string[Help2TextEn.Length];
				tmpText = Help2TextEn;
				title.text = HelpTitleEn[2];
				
			}
			break;


		case 3:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help3TextJP.Length];
				tmpText = Help3TextJP;
				title.text = HelpTitleJP[3];
				
			} else {
				tmpText = new string[Help3TextEn.Length];
				tmpText = Help3TextEn;
				title.text = HelpTitleEn[3];
				
			}
			break;

		case 4:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help4TextJP.Length];
				tmpText = Help4TextJP;
				title.text = HelpTitleJP[4];
				
			} else {
				tmpText = new string[Help4TextEn.Length];
				tmpText = Help4TextEn;
				title.text = HelpTitleEn[4];
				
			}
			break;

		case 5:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help5TextJP.Length];
				tmpText = Help5TextJP;
				title.text = HelpTitleJP[5];
				
			} else {
				tmpText = new string[Help5TextEn.Length];
				tmpText = Help5TextEn;
				title.text = HelpTitleEn[5];
				
			}
			break;

		case 6:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help6TextJP.Length];
				tmpText = Help6TextJP;
				title.text = HelpTitleJP[6];
				
			} else {
				tmpText = new string[Help6TextEn.Length];
				tmpText = Help6TextEn;
				title.text = HelpTitleEn[6];
				
			}
			break;

		case 7:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help7TextJP.Length];
				tmpText = Help7TextJP;
				title.text = HelpTitleJP[7];
				
			} else {
				tmpText = new string[Help7TextEn.Length];
				tmpText = Help7TextEn;
				title.text = HelpTitleEn[7];
				
			}
			break;

		case 8:
			if (GlobalParam.langage == 0) {
				
				tmpText = new string[Help8TextJP.Length];
				tmpText = Help8TextJP;
				title.text = HelpTitleJP[8];
				
			} else {
				tmpText = new string[Help8TextEn.Length];
				tmpText = Help8TextEn;
				title.text = HelpTitleEn[8];
				
			}
			break;	
		}		
		
		
		// This is set after the switch so that it always matches whatever array tmpText now refers
		// to.
		pageCount = tmpText.Length;



	}
	
	/// <summary>
	/// Hides only the detail window and clears the flag; the help window itself stays open until
	/// CloseHelpWindow.
	/// </summary>
	void EndHelp ()
	{
			helpDetealWindow.SetActive (false);
		showHelpFlg = false;
	}
	
	//-----------------------------------//
	//
	// winodw button action
	//
	//-----------------------------------//
	
	public void Help0Button(){
		
			// The button is ignored while a topic is showing, so a second press cannot replace the
			// open topic partway through; the other topic buttons guard the same way.
			if (!showHelpFlg) {			
				ShowHelp (0);
			}
	}
	
	public void Help1Button(){
		
			if (!showHelpFlg) {			
				ShowHelp (1);
			}
	}
	public void Help2Button(){
		
			if (!showHelpFlg) {			
				ShowHelp (2);
			}
	}
	public void Help3Button(){
		
			if(!showHelpFlg){			
				ShowHelp(3);
			}
	}
	public void Help4Button(){
		
			if(!showHelpFlg){			
				ShowHelp(4);
			}
	}
	public void Help5Button(){
		
			if(!showHelpFlg){			
				ShowHelp(5);
			}
	}
	public void Help6Button(){
		
			if(!showHelpFlg){			
				ShowHelp(6);
			}
	}
	public void Help7Button(){
		
			if(!showHelpFlg){			
				ShowHelp(7);
			}
	}
	public void Help8Button(){
		
			if(!showHelpFlg){			
				ShowHelp(8);
			}
	}
	
	
	/// <summary>
	/// Closes the whole help window and clears GlobalParam.BattleViewNotActveFlg, but only when no
	/// topic is open.
	/// </summary>
	public void CloseHelpWindow(){
			if (!showHelpFlg) {
				this.gameObject.SetActive (false);
				GlobalParam.BattleViewNotActveFlg = false;
			}
	}
	

}
