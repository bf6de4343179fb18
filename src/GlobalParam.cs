/*
 * Holds game-wide state as static fields that other scripts read and write without an instance:
 * the current and next game step, party and cost limits, currency, stamina and option flags,
 * per-slot status-effect tables, and named indexes into those tables and BattleData. The
 * MonoBehaviour base adds no behaviour, since every member is static. Most arrays get fixed sizes
 * when the class is first used, while objDefaltPos and BattleData stay null until some code
 * assigns them.
 */
using UnityEngine;

public class GlobalParam : MonoBehaviour {
	/// <summary>
	/// NONE is -1 and TITLE is 0, with each later member one higher, so NUM is 25, the count of
	/// steps from TITLE to ENDING.
	/// </summary>
	public enum STEP{
		NONE = -1,
		TITLE = 0,
		GAMESTANDBY,
		GAME,
		GAMEOVER,
		GAMECLEAR,
		GAMESTART,
		MOVE,
		BATTLE,
		BATTLESTANDY,
		BATTLEEND,
		STOP,				//ストップ状態
		ATTACKSTOP,			//攻撃ストップ状態
		QUESTEVENT,
		QUESTCLEAR,
		JUGEWAIT,			//ひとマス進むたびにイベント発生条件チェック
		SKILLGET,			//スキル習得イベント
		DEADPOINT,			//即死ポイント
		GETMONSTER,
		GAMEEND,
		FLOORADD,
		TURTREAL,
		GAMERESTART,  //ゲーム開始イベントの時 
		EVENT,
		CLEARMOVE,
		ENDING,
		NUM
	}
	/// <summary>
	/// Unassigned static enums start at 0, so all four begin as TITLE rather than NONE.
	/// </summary>
	public static STEP nowStep,nextStep,nowMasterStep,nextMasterStep;

	public static bool DansionFlg;//ダンジョンモードフラグ
	public static int 	 cost;//パーティ合計コスト
	public static int 	 playerPartyNum = 5;
	public static int    enemyPartyNum = 5;
	public static int	 maxCost = 10000;

	public static int	 mainCeckTime = 2;//マインチェックタイム

	public static int    areaBetweem = 5;
	public static Vector3[] objDefaltPos;
	public static int floorCount;
	public static int floorPosID;
	public static bool BattleViewNotActveFlg;
	public static int haveDaiya;
	public static int getMainerGold;
	public static bool  retrunFlg;
	public static bool HPShowFlg;
	public static bool tyutorealOpenFlg;
	public static int  magicEffect;
	public static bool lowEffectFlg;
	public static float stamina;
	public static int maxStamina;
	public static int addGoldBunas;
	public static int[] coolDownTime = new int[11];
	public static int[] addRecoverBunas = new int[11];
	public static int[] addWeaponBunas = new int[5];
	public static int[] addStamina = new int[5];

	public static int[] skillPowerBunas = new int[11];

	public static double[] upATKStateTime = new double[11];
	public static double[] downATKStateTime = new double[11];
	public static double[] upDEFStateTime = new double[11];
	public static double[] downDEFStateTime = new double[11];
	public static double[] upSPDStateTime = new double[11];
	public static double[] downSPDStateTime = new double[11];
	public static double[] otherStateTime = new double[11];

	/// <summary>
	/// Two slots per row, as many as healData has members.
	/// </summary>
	public static int[,] healStatsu = new int[5,2];

	/// <summary>
	/// The last dimension has three slots, the same count as the stateData members and the
	/// valuePar, times and turnPar ints.
	/// </summary>
	public static float[,] upState 		= new float[11,3];
	public static float[,] downState 	= new float[11,3];
	public static float[,] defUpState 	= new float[11,3];
	public static float[,] defDownState = new float[11,3];
	public static float[,] agiUpState 	= new float[11,3];
	public static float[,] agiDownState = new float[11,3];
	public static float[,] otherState 	= new float[11,3];

	/// <summary>
	/// Three slots in the last dimension, as many as counterData has members.
	/// </summary>
	public static int[,]   shealdFlg    = new int[11,3];
	public static int[,]   attackCount  = new int[11,3];
	public static int mainerNum;
	public static float mainerSpeed;
	public static bool mainerClicjFlg;
	public static bool isBattlePlateRenderFlg;
	/// <summary>
	/// Starts at -1 rather than the default 0.
	/// </summary>
	public static int eventID = -1;
	public static bool overItemFlg;
	public static int activeTopFloor;
	public static int battleFloor;
	public static int langage;
	public static bool audioFlg;
	public static bool WindowOpenFlg;
	public static int  getItemCount;
	public static int[,] BattleData;
	public static bool bossFlg;
	public static bool torejyarNewFlg;
	public static bool SPDansionFlg;
	public static int WindowOpenCount;
	public static long haveGold;
	public static bool singInFlg;
	public static int storyMissonID;
	public static int allSellGold;
	public static bool restartFlg;
	public static bool clickFlg;
	public static bool autoFlg;
	public static bool skipFlg;
	public static int goldPlus;

	/// <summary>
	/// BattleData columns and state values that the battle scripts read by name. HP and hpMax are the
	/// current and max HP columns (3 and 12), buttlePower the normal-hit effect column (11).
	/// darkness to shealdOff are the ailment kinds kept in otherState: 1 paralysis, 2 confusion,
	/// 3 seal, 4 poison.
	/// </summary>
	public static int HP = 3;
	public static int hpMax = 12;
	public static int buttlePower = 11;
	/// <summary>
	/// These three carry the same values as the stateData members of those names, but as plain ints
	/// that index arrays without a cast.
	/// </summary>
	public static int valuePar = 0;//状態テーブルの値
	public static int times = 1;
	public static int turnPar = 2;//効果時間
	public static int darkness = 1;
	public static int gasmOff = 2;
	public static int nightOff = 3;
	public static int shealdOff = 4;
	public enum stateData { valuePar = 0, times = 1, turnPar = 2 }
	/// <summary>
	/// Here buttlePower is 1, while the static int buttlePower above is 11, so the two cannot stand
	/// in for each other.
	/// </summary>
	public enum counterData { count = 0, buttlePower = 1, appearNum = 2 }
	public enum healData { healValue = 0, targetNum = 1 }

}
