/*
 * Fills enemy battle slots in GlobalParam.BattleData from the current floor. InstanceEnemyData
 * rebuilds a shared weighted encounter table. BuildEnemyData then fills one slot with a boss, the
 * rare enemy 0, or a weighted pick from that table via EnemyChoice. BuildEnemyParam scales HP, MP
 * and attack from floor and rank. All state is static, so the table persists between calls, and
 * InstanceEnemyData must run before any regular BuildEnemyData.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyDataBuilder : MonoBehaviour {

	/// <summary>
	/// Sum of every weight in enemyDataList. EnemyChoice rolls below it, so it has to be rebuilt
	/// together with the list.
	/// </summary>
	private static int maxEncountPar;

	/// <summary>
	/// Carries the chosen ID from BuildEnemyData to BuildEnemyParam, which indexes the monster
	/// tables with it.
	/// </summary>
	private static int enemyID;


	private static SpriteControolor spriteControoler;
	
	/// <summary>
	/// Must be assigned before BuildEnemyData, because the rare-enemy branch calls GameTextShow on
	/// it.
	/// </summary>
	public static BattleViwe battleView;

	private static bool questAreaFlg;

	private static int questID;

	//敵データリストビルダー

	public static List<EnemyDataList> enemyDataList = new List<EnemyDataList>();
	
	public static  void InstanceEnemyData() {

		int encountNum = 5;

		int floor = GlobalParam.floorCount;

		if(GlobalParam.SPDansionFlg) {
			floor += 160;
		}

		// Zeroing the sum together with clearing the list keeps the two matched.
		maxEncountPar = 0;
		
		enemyDataList.Clear ();
		
		int count = 0;

		// Floor 10 gives 6, which is at least 5, so the entries use IDs 6 down to 2. Floor 3 gives
		// 2, which is raised to 3, giving IDs 3, 2 and 1.
		int floorEncountNum = (int)(floor/2f) + 1;

		if(floorEncountNum < encountNum) {

			// Below 5 the count is raised one step (1→2, 2→3, 3→4) and 4 stays 4, so at least two
			// entries always exist.
			if(floorEncountNum < 2) {
				floorEncountNum = 2;
			}else if (floorEncountNum < 3) {
				floorEncountNum = 3;
			}else if (floorEncountNum < 4) {
				floorEncountNum = 4;
			}

			encountNum = floorEncountNum;
		}

		for (int n = floorEncountNum; n>0; n--) {
		
			// IDs wrap modulo the monster table length, so high floors cycle through the table.
			int id = n % MonsterData.MonstarDBData.GetLength(0);

			// Later entries, which have lower IDs, get larger weights: 100, 200, 300 and so on.
			// Table column 6 value 1 halves the weight; value 2 fixes it at 100.
			int par = (count + 1) * 100;

			if(MonsterData.MonstarDBData[id,6] == 1) {
				par = (int)(par/2f);
			}else if(MonsterData.MonstarDBData[id,6] == 2) {
				par = 100;
			}

			// ID 0 is replaced by 1 only after its weight was taken from row 0.
			if(id == 0) {
				id = 1;
			}
		
			// Rank counts down from encountNum: the first, highest-ID entry gets the top rank and
			// the last gets 1.
			enemyDataList.Add(new EnemyDataList(id,par,encountNum - count));

			maxEncountPar += par;
		
			count++;
			if(count >= encountNum) {
				break;
			}
		}
	}

	public static void BuildEnemyData(int indexID) {
		int rank = 0;

		int floor = GlobalParam.floorCount;

		if (GlobalParam.SPDansionFlg) {
			floor += 160;
		}
		
		// On a boss floor, only the slot at index playerPartyNum becomes the boss.
		if (GlobalParam.bossFlg && indexID == GlobalParam.playerPartyNum) {
			// The boss ID is the area number, wrapped by the boss table length. For example, floor
			// 25 with an areaBetweem of 10 gives boss 2.
			enemyID = floor/GlobalParam.areaBetweem;

			enemyID %= MonsterData.BossMonstarDBData.GetLength(0);
			
			// Boss rank is 5 plus the saved DefeatBossCount and doubles past floor 35. For
			// example, 3 defeats on floor 40 gives 16.
			rank = 5 + PlayerPrefs.GetInt("DefeatBossCount");
			
			if(floor > 35) {
				rank *= 2;
			}
			GlobalParam.BattleData[indexID,5] = 6;
			
			BuildEnemyParam(indexID,rank,true);
		} else {
			int rareRoll = Random.Range(0,100);
			// A 1-in-100 roll for enemy 0, only in non-boss battles past floor 5 with cost not 0.
			// This path leaves rank at 0 and does not write column 5.
			if(rareRoll == 0 && !GlobalParam.bossFlg && GlobalParam.cost != 0 && floor > 5) {
				enemyID = 0;
				battleView.GameTextShow(9);
			}else {
			// With an empty list EnemyChoice returns ID -1.
			int [] encountArry = EnemyChoice();
			enemyID = encountArry[0];

			// Rank gains base × DefeatBossCount / areaBetweem, truncated. For example, base 3, 20
			// defeats and areaBetweem 10 give 3 + 6 = 9.
			rank = encountArry[1] + (int)((float)encountArry[1] * PlayerPrefs.GetInt("DefeatBossCount")/GlobalParam.areaBetweem);

			GlobalParam.BattleData[indexID,5] = encountArry[1];
			}
			BuildEnemyParam(indexID,rank,false);
		}

	}

	private static void BuildEnemyParam(int indexID,int rank,bool BossFlg) {

		//最低HP
		int minHPBonas = 20;

		int minMPBonas = 20;
		
		int minATKBonas = 250;
		
		int floor = GlobalParam.floorCount;
		
		// Per-level growth rises with floor: floor 20 gives 5.4 + 1.02 = 6.42 HP per level.
		float oneHPBonas = 5.4f + floor * 0.051f;
		
		float oneMPBonas = 5f + floor * 0.049f;

		if (GlobalParam.SPDansionFlg) {
			// The special dungeon shifts the floor by 170, or 190 past floor 100, and uses steeper
			// slopes. The enemy-choice methods add 160 instead.
			floor += 170;
			if(GlobalParam.floorCount > 100) {
				floor += 20;
				oneHPBonas = 5.4f + floor * 0.059f;
				oneMPBonas = 5f + floor * 0.0485f;
			}else {
				oneHPBonas = 5.4f + floor * 0.0565f;
				oneMPBonas = 5f + floor * 0.048f;
			}
		} 

		if(GlobalParam.bossFlg && indexID == GlobalParam.playerPartyNum) {
			// floor / areaBetweem is integer division, so bosses gain 0.1 per full area passed.
			oneHPBonas += floor / GlobalParam.areaBetweem * 0.1f;
			oneMPBonas += floor / GlobalParam.areaBetweem * 0.1f;
		}

		// Level is floor + rank + 1% of floor squared, truncated. Floor 20 with rank 3 gives 20 +
		// 3 + 4 = 27, so the HP base is 20 + 6.42 × 27 ≈ 193.
		int totalFloor = 0;
		//レベルアップ関数
		
		totalFloor = floor + rank + (int)(floor * floor * 0.01f);
		
		//HP
		float enemyHP =minHPBonas + oneHPBonas * totalFloor;
		
		//メンタルHP
		float enemyMP = minMPBonas + oneMPBonas * totalFloor;
		
		//攻撃力
		float enemyATK = minATKBonas;
		
		if(BossFlg) {
			GlobalParam.BattleData[indexID,0] = enemyID;
			// The typeBairitu row is chosen by the table's column 2. Its columns 0, 1, 2 and 4
			// scale the HP slot, slot 1, slot 2 and attack.
			GlobalParam.BattleData[indexID,1]	= (int)(enemyMP * MonsterData.typeBairitu[MonsterData.BossMonstarDBData[enemyID,2],1]);

			GlobalParam.BattleData[indexID,2]	= (int)(enemyHP * MonsterData.typeBairitu[MonsterData.BossMonstarDBData[enemyID,2],2]);

			// Bosses get 2.5× the HP base versus 1.5× for regular enemies, and hpMax copies the
			// result.
			GlobalParam.BattleData[indexID,GlobalParam.HP]	= (int)(enemyHP * 2.5f * MonsterData.typeBairitu[MonsterData.BossMonstarDBData[enemyID,2],0]);

			GlobalParam.BattleData[indexID,6]	= (int)(enemyATK * MonsterData.typeBairitu[MonsterData.BossMonstarDBData[enemyID,2],4]);
			GlobalParam.BattleData[indexID,7]	= MonsterData.BossMonstarDBData[enemyID,4];
			GlobalParam.BattleData[indexID,8]	= MonsterData.BossMonstarDBData[enemyID,5];
			GlobalParam.BattleData[indexID,9]	= -1;
			GlobalParam.BattleData[indexID,10]	= -1;
			GlobalParam.BattleData[indexID,11]	= MonsterData.BossMonstarDBData[enemyID,1];
			GlobalParam.BattleData[indexID,GlobalParam.hpMax] = GlobalParam.BattleData[indexID,GlobalParam.HP];
		}else {
			GlobalParam.BattleData[indexID,0] = enemyID;
			GlobalParam.BattleData[indexID,1]	= (int)(enemyMP * MonsterData.typeBairitu[MonsterData.MonstarDBData[enemyID,2],1]);

			GlobalParam.BattleData[indexID,2]	= (int)(enemyHP * MonsterData.typeBairitu[MonsterData.MonstarDBData[enemyID,2],2]);

			GlobalParam.BattleData[indexID,GlobalParam.HP]	= (int)(enemyHP * 1.5f * MonsterData.typeBairitu[MonsterData.MonstarDBData[enemyID,2],0]);

			GlobalParam.BattleData[indexID,6]	= (int)(enemyATK * MonsterData.typeBairitu[MonsterData.MonstarDBData[enemyID,2],4]);
			GlobalParam.BattleData[indexID,7]	= MonsterData.MonstarDBData[enemyID,4];
			GlobalParam.BattleData[indexID,8]	= MonsterData.MonstarDBData[enemyID,5];
			GlobalParam.BattleData[indexID,9]	= -1;
			GlobalParam.BattleData[indexID,10]	= -1;
			GlobalParam.BattleData[indexID,11]	= MonsterData.MonstarDBData[enemyID,1];
			GlobalParam.BattleData[indexID,GlobalParam.hpMax] = GlobalParam.BattleData[indexID,GlobalParam.HP];
			// Enemy 0 skips the formula and always has 4 HP.
			if(enemyID == 0) {
				GlobalParam.BattleData[indexID,GlobalParam.HP] = 4;
				GlobalParam.BattleData[indexID,GlobalParam.hpMax] = 4;
			}

		}
	}

	private static int[] EnemyChoice() {
		//敵出現
		int[] encountData = new int[2];
		// ID stays -1 when no entry is picked, as with an empty list.
		encountData[0] = -1;

		int parSum = 0;
		// Integer Random.Range excludes the max, so the roll lies between 0 and maxEncountPar − 1.
		// With weights 100, 200, 300, a roll of 250 picks the second entry, since 300 > 250.
		int randBer = Random.Range (0, maxEncountPar);
		for (int i = 0; i < enemyDataList.Count; i++){
			parSum += enemyDataList[i].par;
			if(parSum > randBer){
				//IDを返す
				encountData[0] = enemyDataList[i].ID;
				encountData[1] = enemyDataList[i].rank;
				break;
			}
		}
	
		return encountData;

	}
}
