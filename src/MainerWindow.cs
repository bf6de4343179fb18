/*
 * Renders and applies the miner upgrades and a timed treasure-chest spell in one shop panel.
 * InstancePlate reads each upgrade level from PlayerPrefs, looks up cost and value in UnitData
 * tables, and sets the text, cost and button state of five slots. Each public Up method opens the
 * shared yes/no window with its own type number and hides this panel, but only while no other
 * window is open. Each private Do method re-checks the diamond balance, pays, saves the new level,
 * plays a level-up tween and sound, then calls InstancePlate to redraw. The spell path runs
 * TorejyarAppearUpButton, then YesButton (which pays in gold), then EffectEnd 1.8 seconds later,
 * and effectFlg blocks both entry points until EffectEnd runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainerWindow : MonoBehaviour {
	/// <summary>
	/// The five slots of textLabel, needPointLabel, buttonLabel and button share one index: 0 gold
	/// per dig, 1 miner count, 2 vault size, 3 mining speed, 4 treasure spell.
	/// </summary>
	public UILabel[] textLabel;
	public UILabel[] needPointLabel;//消費ポイント
	public UILabel[] buttonLabel;
	
	public UIButton[] button;
	
	/// <summary>
	/// Level-up popups; the Do methods show indexes 0 to 3, and the HideLevelUPLavel method with
	/// the same index hides each one 0.65 seconds later.
	/// </summary>
	public GameObject[] levelUPLavel;
	/// <summary>
	/// Index 0 is the color of a buyable button, index 1 the color of a disabled or maxed one.
	/// </summary>
	public Color[] buttonColor;
	
	public GameControoler gameControoler;
	
	public GameObject yesNoWindow;

	/// <summary>
	/// Set when a spell is paid for and cleared by EffectEnd, so taps during the flash cannot open
	/// or pay for a second spell.
	/// </summary>
	private bool effectFlg = false;
	public GameObject flashEff;
	
	public GameObject arratWindow;
	
	public GameObject magicEffectObj;
	public UILabel effectTitle;
	public UILabel effectTime;
	
	public SoundController soundControoler;
	
	/// <summary>
	/// Redraws every slot from saved state, so it must run again after any change to levels,
	/// diamonds or gold for buttons and prices to stay current.
	/// </summary>
	public void InstancePlate(){
		// A table with N rows holds levels 0 to N-1, and the next row is read below, so an upgrade
		// is offered only while level < N-1; with 5 rows, levels 0 to 3 show a price and level 4
		// shows MAX.
		if(UnitData.MainerGetGold.GetLength(0) -1 > PlayerPrefs.GetInt("MainerGetGold")){
			int needCost = NeedMainerGetGoldUp();
			needPointLabel[0].text = "x" + needCost;
			// The button is enabled only when the stored diamonds cover the price; otherwise it is
			// greyed and its component disabled.
			if(needCost <= GlobalParam.haveDaiya){
				button[0].defaultColor = buttonColor[0];
				button[0].enabled = true;
			}else{
				button[0].defaultColor = buttonColor[1];
				button[0].enabled = false;
			}
			
			if(GlobalParam.langage == 0){
				// Column 1 of the current and the next row give the before and after amounts;
				// [ffcc00] starts a colored span that [-] ends.
				textLabel[0].text = "1回の採掘で獲得するゴールドを[ffcc00]"
											+ UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold"),1]
											+ "G[-]から[ffcc00]"
											+  UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold")+1,1]
											+ "G[-]に増やします";
			}else{
				textLabel[0].text = "The amount of gold mined one time will be increased from [ffcc00]"
											+ UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold"),1]
											+ " G[-] to [ffcc00]"
											+  UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold")+1,1]
											+ " G[-].";
			}
		}else{
			buttonLabel[0].text = "[ff4400]MAX[-]";
			button[0].defaultColor = buttonColor[1];
			button[0].enabled = false;
			needPointLabel[0].text = "-----";
			if(GlobalParam.langage == 0){
				textLabel[0].text = "1回の採掘で獲得できるゴールドは[ffcc00]"
											+ UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold"),1]
											+ "G[-]で最大です";
			}else{
				textLabel[0].text = "The maximum amount of gold that can be mined one time is [ffcc00]"
											+ UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold"),1]
											+ " G[-].";
			}
		}
		
		// The miner table is one-dimensional, so its length sets the cap and each entry is just
		// the price for that level.
		if(UnitData.MainerMAxNumData.GetLength(0) -1 > PlayerPrefs.GetInt("MaxMainer")){
			int needCost = NeedMainerNumUp();
			needPointLabel[1].text = "x" + needCost;
			if(needCost <= GlobalParam.haveDaiya){
				button[1].defaultColor = buttonColor[0];
				button[1].enabled = true;
			}else{
				button[1].defaultColor = buttonColor[1];
				button[1].enabled = false;
			}
			
			if(GlobalParam.langage == 0){
				// The miner count shown is the saved MaxMainer value itself, not a table lookup.
				textLabel[1].text = "採掘師を[ffcc00]"
											+ PlayerPrefs.GetInt("MaxMainer")
											+ "人[-]から[ffcc00]"
											+ (PlayerPrefs.GetInt("MaxMainer")+1)
											+ "人[-]に増やします";
			}else{
				textLabel[1].text = "The number of miners will be increased from [ffcc00]"
											+ PlayerPrefs.GetInt("MaxMainer")
											+ "[-] to [ffcc00]"
											+ (PlayerPrefs.GetInt("MaxMainer")+1)
											+ "[-].";
			}
		}else{
			buttonLabel[1].text = "[ff4400]MAX[-]";
			button[1].defaultColor = buttonColor[1];
			button[1].enabled = false;
			needPointLabel[1].text = "-----";
			if(GlobalParam.langage == 0){
				// At the cap, the count shown is the saved MaxMainer value, as below the cap.
				textLabel[1].text = "採掘師は[ffcc00]"
											+ PlayerPrefs.GetInt("MaxMainer")
											+ "人[-]で最大です";
			}else{
				textLabel[1].text = "The maximum number of miners is [ffcc00]"
											+ PlayerPrefs.GetInt("MaxMainer")
											+ "[-] .";
			}
		}
		
		if(UnitData.MainerStockData.GetLength(0) -1 > PlayerPrefs.GetInt("StockLevel")){
			int needCost = NeedMainerStockUp();
			needPointLabel[2].text = "x" + needCost;
			if(needCost <= GlobalParam.haveDaiya){
				button[2].defaultColor = buttonColor[0];
				button[2].enabled = true;
			}else{
				button[2].defaultColor = buttonColor[1];
				button[2].enabled = false;
			}
			
			if(GlobalParam.langage == 0){
				// N0 adds group separators, so 1500000 prints as 1,500,000 under an English
				// culture.
				textLabel[2].text = "貯蓄されるゴールドを[ffcc00]"
											+ UnitData.MainerStockData[PlayerPrefs.GetInt("StockLevel"),1].ToString("N0")
											+ "G[-]から[ffcc00]"
											+ UnitData.MainerStockData[PlayerPrefs.GetInt("StockLevel")+1,1].ToString("N0")
											+ "G[-]に増やします";
			}else{
				textLabel[2].text = "The vault's maximum capacity will be increased from [ffcc00]"
											+ UnitData.MainerStockData[PlayerPrefs.GetInt("StockLevel"),1].ToString("N0")
											+ " G[-] to [ffcc00]"
											+ UnitData.MainerStockData[PlayerPrefs.GetInt("StockLevel")+1,1].ToString("N0")
											+ " G[-].";
			}
		}else{
			buttonLabel[2].text = "[ff4400]MAX[-]";
			button[2].defaultColor = buttonColor[1];
			button[2].enabled = false;
			needPointLabel[2].text = "-----";
			
			if(GlobalParam.langage == 0){
				textLabel[2].text = "貯蓄庫の最大貯蓄量は[ffcc00]"
											+ UnitData.MainerStockData[PlayerPrefs.GetInt("StockLevel"),1].ToString("N0")
											+ "G[-]で最大です";
			}else{
				textLabel[2].text = "The vault's maximum capacity is [ffcc00]"
											+ UnitData.MainerStockData[PlayerPrefs.GetInt("StockLevel"),1].ToString("N0")
											+ " G[-].";
			}
		}
		
        if (UnitData.MainerSpeedData.GetLength(0) - 1 > PlayerPrefs.GetInt("MainerSpeed"))
        {
            int needCost = NeedSpeedUp();
            needPointLabel[3].text = "x" + needCost;
            if (needCost <= GlobalParam.haveDaiya)
			{
                button[3].defaultColor = buttonColor[0];
                button[3].enabled = true;
            }
			else
			{
                button[3].defaultColor = buttonColor[1];
                button[3].enabled = false;
            }
			
			if (GlobalParam.langage == 0)
            {
                // The time shown is 2 seconds less 0.1 per level: level 3 reads 1.7 sec to 1.6
                // sec; G7 keeps the float result to seven significant digits.
                textLabel[3].text = "採掘師の採掘速度を[ffcc00]" + (2 - PlayerPrefs.GetInt("MainerSpeed") * 0.1f).ToString("G7") + "秒[-]から[ffcc00]" + (2 - (PlayerPrefs.GetInt("MainerSpeed") + 1) * 0.1f).ToString("G7") + "秒[-]にします";
            }
			else
			{
                textLabel[3].text = "The miners' mining speed will be increased from [ffcc00]" + (2 - PlayerPrefs.GetInt("MainerSpeed") * 0.1f).ToString("G7") + " sec.[-] to [ffcc00]" + (2 - (PlayerPrefs.GetInt("MainerSpeed") + 1) * 0.1f).ToString("G7") + " sec.[-]";
            }
        }
		else
		{
          	buttonLabel[3].text = "[ff4400]MAX[-]";
            button[3].defaultColor = buttonColor[1];
            button[3].enabled = false;
            needPointLabel[3].text = "-----";

            if (GlobalParam.langage == 0)
            {
                textLabel[3].text = "採掘師の採掘速度は[ffcc00]" + (2 - PlayerPrefs.GetInt("MainerSpeed") * 0.1f).ToString("G7") + "秒[-]で最大です";
            }
            else
            {
                textLabel[3].text = "The miners' maximum mining speed is [ffcc00]" + (2 - PlayerPrefs.GetInt("MainerSpeed") * 0.1f).ToString("G7") + " sec.[-]";
            }
        }
		
		// Type 1 is the treasure-chest spell, and unlike the other slots its price is checked
		// against gold, not diamonds.
		int needCostTorejyar = NeedTorejyarUp(1);
		needPointLabel[4].text = "x" + needCostTorejyar;
		// A saved MagicEffect of -1 is the only state in which the spell can be bought; any other
		// value shows the in-use label and a disabled button.
		if(PlayerPrefs.GetInt("MagicEffect") == -1){
			buttonLabel[4].text = "UP";
			if(needCostTorejyar <= GlobalParam.haveGold){
				button[4].defaultColor = buttonColor[0];
				button[4].enabled = true;
			}else{
				button[4].defaultColor = buttonColor[1];
				button[4].enabled = false;
			}
		}else{
			if(GlobalParam.langage == 0){
				buttonLabel[4].text = "使用中";
			}else{
				buttonLabel[4].text = "In use";
			}
			button[4].defaultColor = buttonColor[1];
			button[4].enabled = false;
		}
		
		if(GlobalParam.langage == 0){
			textLabel[4].text = "60秒間、宝箱の出現率をUPします";
		}else{
			textLabel[4].text = "More treasure chests will appear for 60 sec.";
		}
	}
	
	
	/// <summary>
	/// Each price is read from the row of the current level, so it is the cost of moving to the
	/// next level.
	/// </summary>
	private int NeedMainerNumUp(){
		return UnitData.MainerMAxNumData[PlayerPrefs.GetInt("MaxMainer")];
	}
	
	private int NeedMainerGetGoldUp(){
		// Two-dimensional tables keep the price in column 0 and the value for that level in column
		// 1.
		return UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold"),0];
	}
	
	private int NeedMainerStockUp(){
		return UnitData.MainerStockData[PlayerPrefs.GetInt("StockLevel"),0];
	}
	
	/// <summary>
	/// The stamina price feeds DoUpStamina only; InstancePlate has no slot for it.
	/// </summary>
	private int NeedStaminaUp(){
		return UnitData.StaminaData[PlayerPrefs.GetInt("StaminaLevel"),0];
	}

    private int NeedSpeedUp()
    {
        return UnitData.MainerSpeedData[PlayerPrefs.GetInt("MainerSpeed")];
    }
	
	/// <summary>
	/// Types 0 and 2 cost 80 + 5 × ClearMissionID², e.g. 580 at ID 10; any other type returns 0.
	/// </summary>
	private int NeedTorejyarUp(int magicType){
		int needPoint = 0;
		switch(magicType){
			case 0:
				needPoint = 80 + PlayerPrefs.GetInt("ClearMissionID") * PlayerPrefs.GetInt("ClearMissionID") * 5;
				break;
			case 1:
				// Cleared missions and special dungeons are added and capped at 300, which holds
				// the squared term at 4,500,000 at most.
				int spCount = PlayerPrefs.GetInt("ClearMissionID") + PlayerPrefs.GetInt("ClearSPDungeonID");
				if(spCount > 300){
					spCount = 300;
				}
				// Example: 10 missions, 5 special dungeons and floorCount 20 give 100 × 20 + 15 ×
				// 15 × 50 = 13,250.
				needPoint = 100 * GlobalParam.floorCount + spCount * spCount * 50;
				break;
			case 2:
				needPoint = 80 + PlayerPrefs.GetInt("ClearMissionID") * PlayerPrefs.GetInt("ClearMissionID") * 5;
				break;
		}
		return needPoint;
	}
	
	/// <summary>
	/// Like UpMainerGetGold, UpSpeed, UpStamina and UpMainerStock, this opens the yes/no window
	/// with its own type number and does not spend anything itself.
	/// </summary>
	public void UpMainerNum(){
		if(GlobalParam.WindowOpenFlg == false){
			yesNoWindow.SetActive(true);
			yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(3,0);
			
			// The panel is hidden while the yes/no window is up.
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The spending steps here (re-check, pay, save, animate, redraw) are the same in every Do
	/// method.
	/// </summary>
	private void DoUpMainerNum(){
		int needCost = NeedMainerNumUp();
		// The balance is checked again because it can change between drawing the plate and
		// confirming.
		if(needCost <= GlobalParam.haveDaiya){
			GlobalParam.haveDaiya -= needCost;
			// The new balance is saved right away so PlayerPrefs and GlobalParam agree.
			PlayerPrefs.SetInt("HaveDaiya",GlobalParam.haveDaiya);
			
			PlayerPrefs.SetInt("MaxMainer",PlayerPrefs.GetInt("MaxMainer") + 1);
			GlobalParam.mainerNum ++;
			
			levelUPLavel[1].SetActive(true);
			levelUPLavel[1].GetComponent<TweenScale>().PlayForward();
			// Invoke finds the method by its string name, so renaming HideLevelUPLavel1 without
			// this string leaves the popup shown.
			Invoke("HideLevelUPLavel1",0.65f);
			// Runs after MaxMainer is raised because CheckAddMainer reads the new value.
			CheckAddMainer();
			
			gameControoler.soundControoler.SoundPlay(7);
		}
		// Redraws even when nothing was bought, so the buttons reflect the balance.
		InstancePlate();
	}
	
	public void UpMainerGetGold(){
		if(GlobalParam.WindowOpenFlg == false){
			yesNoWindow.SetActive(true);
			yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(2,0);
			
			gameObject.SetActive(false);
		}
	}
	
	private void DoUpMainerGetGold(){
		int needCost = NeedMainerGetGoldUp();
		if(needCost <= GlobalParam.haveDaiya){
			GlobalParam.haveDaiya -= needCost;
			PlayerPrefs.SetInt("HaveDaiya",GlobalParam.haveDaiya);
			
			PlayerPrefs.SetInt("MainerGetGold",PlayerPrefs.GetInt("MainerGetGold") + 1);
			// The gold per dig now comes from the new level's row, the same value the plate showed
			// as the after amount.
			GlobalParam.getMainerGold = UnitData.MainerGetGold[PlayerPrefs.GetInt("MainerGetGold"),1];
			
			levelUPLavel[0].SetActive(true);
			levelUPLavel[0].GetComponent<TweenScale>().PlayForward();
			Invoke("HideLevelUPLavel0",0.65f);
			
			gameControoler.soundControoler.SoundPlay(7);
		}
		InstancePlate();
	}

    public void UpSpeed()
    {
        if (GlobalParam.WindowOpenFlg == false)
        {
            yesNoWindow.SetActive(true);
            yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(8, 0);

            gameObject.SetActive(false);
        }
    }

    private void DoUpSpeed()
    {
        int needCost = NeedSpeedUp();
        if (needCost <= GlobalParam.haveDaiya)
        {
            GlobalParam.haveDaiya -= needCost;
            PlayerPrefs.SetInt("HaveDaiya", GlobalParam.haveDaiya);

            PlayerPrefs.SetInt("MainerSpeed", PlayerPrefs.GetInt("MainerSpeed") + 1);
            // The runtime speed value is the level times 0.2, e.g. 0.6 at level 3.
            GlobalParam.mainerSpeed = PlayerPrefs.GetInt("MainerSpeed") * 0.2f;

            levelUPLavel[3].SetActive(true);
            levelUPLavel[3].GetComponent<TweenScale>().PlayForward();
            Invoke("HideLevelUPLavel3", 0.65f);

            gameControoler.soundControoler.SoundPlay(7);
        }
        InstancePlate();
    }

    public void UpStamina()
	{
		if(GlobalParam.WindowOpenFlg == false)
		{
			yesNoWindow.SetActive(true);
			yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(7,0);
			
			gameObject.SetActive(false);
		}
	}
	
	private void DoUpStamina()
	{
		int needCost = NeedStaminaUp();
		if(needCost <= GlobalParam.haveDaiya)
		{
			GlobalParam.haveDaiya -= needCost;
			PlayerPrefs.SetInt("HaveDaiya",GlobalParam.haveDaiya);
			
			PlayerPrefs.SetInt("StaminaLevel",PlayerPrefs.GetInt("StaminaLevel") + 1);
			// The new stamina cap is column 1 of the new level's row.
			GlobalParam.maxStamina = UnitData.StaminaData[PlayerPrefs.GetInt("StaminaLevel"),1];
			
			levelUPLavel[3].SetActive(true);
			levelUPLavel[3].GetComponent<TweenScale>().PlayForward();
			Invoke("HideLevelUPLavel3",0.65f);
			
			gameControoler.soundControoler.SoundPlay(7);
		}

		InstancePlate();
	}
	
	private void HideLevelUPLavel0(){
		levelUPLavel[0].SetActive(false);
	}
	
	private void HideLevelUPLavel1(){
		levelUPLavel[1].SetActive(false);
	}
	
	private void HideLevelUPLavel2(){
		levelUPLavel[2].SetActive(false);
	}
	
	private void HideLevelUPLavel3(){
		levelUPLavel[3].SetActive(false);
	}
	
	private void HideLevelUPLavel4(){
		levelUPLavel[4].SetActive(false);
	}
	
	public void UpMainerStock(){
		if(GlobalParam.WindowOpenFlg == false){
			yesNoWindow.SetActive(true);
			yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(4,0);
			
			gameObject.SetActive(false);
		}
	}
	
	private void DoUpMainerStock(){
		int needCost = NeedMainerStockUp();
		if(needCost <= GlobalParam.haveDaiya){
			GlobalParam.haveDaiya -= needCost;
			PlayerPrefs.SetInt("HaveDaiya",GlobalParam.haveDaiya);
			
			// Only the level is saved here; InstancePlate reads the vault size from
			// MainerStockData by this level.
			PlayerPrefs.SetInt("StockLevel",PlayerPrefs.GetInt("StockLevel") + 1);
			
			levelUPLavel[2].SetActive(true);
			levelUPLavel[2].GetComponent<TweenScale>().PlayForward();
			Invoke("HideLevelUPLavel2",0.65f);
			
			gameControoler.soundControoler.SoundPlay(7);
		}
		
		InstancePlate();
	}
	
	/// <summary>
	/// Floors in the stack whose nowFloor equals floorCount minus the new MaxMainer are rebuilt;
	/// with floorCount 30 and 4 miners, floor 26 is rebuilt, and empty slots are skipped.
	/// </summary>
	private void CheckAddMainer(){
		//スタック内のオブジェクト再チェック
		for(int i=0;i<gameControoler.stackObj.Length;i++){
			if(gameControoler.stackObj[i] != null){
				if(gameControoler.stackObj[i].GetComponent<FloorControoler>().nowFloor == GlobalParam.floorCount - PlayerPrefs.GetInt("MaxMainer")){
					gameControoler.stackObj[i].GetComponent<FloorControoler>().InstanceFloor();
				}
			}
		}
	}
	
	//魔法
	public void TorejyarAppearUpButton(){
		if(!effectFlg){
			//開いた数カウント
			GlobalParam.WindowOpenCount++;
			
			// With no spell running, the yes/no window asks about type 6; with one running, the
			// alert window shows message 6 instead.
			if(PlayerPrefs.GetInt("MagicEffect") == -1){
				gameObject.SetActive(false);
				yesNoWindow.SetActive(true);
				yesNoWindow.GetComponent<YesNoWindowControoler>().ShowWindow(6,-1);
			}else{
				gameObject.SetActive(false);
				arratWindow.SetActive(true);
				arratWindow.SendMessage("ShowText",6);
			}
		}
	}
	
	/// <summary>
	/// Takes the spell type, charges its gold price, and fills in the effect banner before the
	/// flash.
	/// </summary>
	public void YesButton(int magicType){
		if(!effectFlg){
			int needCost = NeedTorejyarUp(magicType);
			// When gold is short, the alert window shows message 4 and effectFlg stays false.
			if(needCost <= GlobalParam.haveGold){//魔法をかける
				effectFlg = true;
				GlobalParam.haveGold -= needCost;
				
				// Only type 1 sets a title; the time label matches its 60-second length.
				switch(magicType){
					case 1:
						if(GlobalParam.langage == 0){
							effectTitle.text	= "宝箱出現率UP中";
						}else{
							effectTitle.text	= "Increasing frequency of treasure chests.";
						}
						effectTime.text 	= "01:00";
						break;
				}
				
				magicEffectObj.SetActive(true);
				ShowMagicEffect();
				// EffectEnd runs 1.8 seconds later and is the only place that clears effectFlg.
				Invoke("EffectEnd",1.8f);
			}else{
				arratWindow.SetActive(true);
				arratWindow.SendMessage("ShowText",4);
			}
		}
	}
	
	/// <summary>
	/// Starts the flash fade and plays sound 12 as the spell takes hold.
	/// </summary>
	private void ShowMagicEffect(){
		flashEff.gameObject.SetActive(true);
		flashEff.GetComponent<TweenAlpha>().PlayForward();
		soundControoler.SoundPlay(12);
	}
	
	/// <summary>
	/// Unlocks the spell buttons and shows alert message 7 once the flash is done.
	/// </summary>
	private void EffectEnd(){
		effectFlg = false;
		arratWindow.SetActive(true);
		arratWindow.SendMessage("ShowText",7);
	}
}
