/*
 * Holds static battle rules for a Unity battle scene: damage, death handling with gold drops or
 * cost loss, critical and miss rolls, target choice, and treasure drop rolls. Every method reads
 * or writes shared GlobalParam arrays indexed by combatant slot, with player slots first (0 to
 * playerPartyNum-1) and enemy slots after them. Instance must run before DeadCheck plays its
 * sound. battleBiwe must be set before DeadCheck or the enemy-side branches of TargetChoice run,
 * since both dereference it.
 */
using UnityEngine;

public class BattleFanction : MonoBehaviour {
	public static BattleViwe    battleBiwe;
	public static GameControoler gameControoler;

	/// <summary>
	/// Finds the object tagged GameControoler and caches its component for later sound playback.
	/// </summary>
	public static void Instance(){
		gameControoler = GameObject.FindWithTag("GameControoler").GetComponent<GameControoler>();
	}



	/// <summary>
	/// Damage is ATK cubed over (ATK squared plus twice DEF squared); for example ATK 100 and DEF
	/// 50 give 1,000,000 / 15,000 = 66.
	/// </summary>
	public static int DamageSet(int attakerIndex,int targetIndex,bool skillFlg){
        long wkDamage = 0;
        int damage = 0;

        float attackerWkATK = GlobalParam.BattleData[attakerIndex,1];
		// Buffs and debuffs are percentage points of the base stat, truncated to int; base 100
		// with up 30 and down 10 becomes 120.
		attackerWkATK += (int)((GlobalParam.upState[attakerIndex, 0] - GlobalParam.downState[attakerIndex, 0]) * GlobalParam.BattleData[attakerIndex, 1] / 100.0f);

		float targetWkDEF = GlobalParam.BattleData[targetIndex, 2];
		targetWkDEF += (int)((GlobalParam.defUpState[targetIndex, 0] - GlobalParam.defDownState[targetIndex, 0]) * GlobalParam.BattleData[targetIndex, 2] / 100.0f);


        // Only negative stats are raised to 1; a stat of exactly zero passes through.
        if (attackerWkATK < 0)
        {
            attackerWkATK = 1;
        }

        if (targetWkDEF< 0)
        {
            targetWkDEF = 1;
        }

        // Computed in float, then clamped so the int cast cannot overflow.
        wkDamage = (long)(attackerWkATK * attackerWkATK * attackerWkATK / (attackerWkATK * attackerWkATK + targetWkDEF * targetWkDEF * 2));

        if (wkDamage > int.MaxValue)
        {
            wkDamage = int.MaxValue;
        }

        damage = (int)wkDamage;

        // A positive first entry turns on scaling by the second entry as a percent, so 66 at 150
        // becomes 99.
        if (GlobalParam.attackCount [attakerIndex, 0] > 0)
        {
			damage = (int)(damage * GlobalParam.attackCount [attakerIndex, 1] / 100.0f);
        }

        if (damage < 1)
        {
            damage = 1;
        }

        // A target with ID 0 on the enemy side always takes exactly 1 damage outside boss battles.
        if (GlobalParam.BattleData [targetIndex, 0] == 0)
        {
            if (targetIndex >= GlobalParam.playerPartyNum && GlobalParam.bossFlg == false)
            {
                damage = 1;
            }
        }

        return damage;

    }

    /// <summary>
    /// Returns true and clamps HP to 0 once HP is at or below zero, but only while the battle has
    /// not reached BATTLEEND.
    /// </summary>
    public static bool DeadCheck(int targetIndex, bool enemyFlg)
    {
        bool isDead = false;

        if (GlobalParam.nowStep != GlobalParam.STEP.BATTLEEND)
        {
            if (GlobalParam.BattleData[targetIndex, GlobalParam.HP] <= 0)
            {
                isDead = true;
                GlobalParam.BattleData[targetIndex, GlobalParam.HP] = 0;

				int enemyID = GlobalParam.BattleData[targetIndex,0];

                if (enemyFlg == true)
                {

                    float classRank = GlobalParam.BattleData[targetIndex,5];
           
					
					int wkFloor = GlobalParam.floorCount;
					if(GlobalParam.SPDansionFlg == true){
						wkFloor += 170;
					}


					float wkClass = 1.0f + classRank * 0.3f;


					// Gold grows with the cube of the floor; floor 10 at class rank 0 gives 5 + 10
					// + 1000/700 = 16. SP dungeons add 170 floors.
					int gameClearGold = (int)(5f + wkFloor + wkFloor*wkFloor*wkFloor / 700f * wkClass);
					gameClearGold += GlobalParam.goldPlus;

					gameClearGold += (int)(gameClearGold * GlobalParam.addGoldBunas / 100.0f);

					// The cap applies before the ID 0 multiplier below, so that multiplier can
					// exceed it.
					if (gameClearGold > GlobalParam.getMainerGold) {
						gameClearGold = GlobalParam.getMainerGold;
					}



					// Outside boss battles, ID 0 enemies drop 25 times the gold, spawned three
					// times in all with the spawn after this block.
					if (enemyID == 0 && GlobalParam.bossFlg == false) {
						gameClearGold *= 25;
						battleBiwe.InstantiateGold(gameClearGold,targetIndex);

						battleBiwe.InstantiateGold(gameClearGold,targetIndex);
					}

         

					battleBiwe.InstantiateGold(gameClearGold,targetIndex);

					if (GlobalParam.isBattlePlateRenderFlg == true)
					{
						gameControoler.soundControoler.SoundPlay(17);					
                    }
                }
                else
                {
                    // Integer division: with BuyUnitCount 4 the cost drops by 3500 / 5 = 700,
                    // floored at 0.
                    GlobalParam.cost -= 3500 / (PlayerPrefs.GetInt("BuyUnitCount") + 1);
                    if (GlobalParam.cost < 0)
                    {
                        GlobalParam.cost = 0;
                    }
                }
            }
        }

        return isDead;
    }

    /// <summary>
    /// Returns 0 for a normal hit, 1 for a critical, 2 for a miss; a miss overrides a critical.
    /// Rolls are out of 1000, so criticals are 5%.
    /// </summary>
    public static int CheckCriticalorMiss(int attakerIndex, int targetIndex)
    {
        int ret = 0;

        int criticalPar = 50;
        int missPar     = 50;

        // Each point of index 6 the target has over the attacker adds 0.2% miss chance; 60 against
        // 40 gives 90, or 9%, clamped between 0.5% and 25%.
        missPar += (GlobalParam.BattleData[targetIndex, 6] - GlobalParam.BattleData[attakerIndex, 6]) * 2;

        if (missPar < 5)
        {
            missPar = 5;
        }
        else if (missPar > 250)
        {
            missPar = 250;
        }

        int roulete = Random.Range(0, 1000);
        int rouleteMiss = Random.Range(0, 1000);

        if (roulete < criticalPar)
        {
            ret = 1;//クリティカル
        }

        // A target whose otherState is 1 or 3 is never missed.
        if (GlobalParam.otherState[targetIndex, 0]    != 1 &&
            GlobalParam.otherState[targetIndex, 0] != 3 &&
                rouleteMiss < missPar)
        {
            ret = 2;//ミス
        }

        return ret;

    }



    //ターゲットを選択
    public static int TargetChoice(bool EnemyFlg)
    {
        // Stays -1 when no living candidate is found.
        int targetIndex = -1;
        int lowHP;
        // A value of 0, one chance in three, selects a purely random target.
        int choiceProbability = Random.Range(0, 3);
        lowHP = 0;
        if (EnemyFlg == true)//敵側から見て味方を取る
        {

            //パーティー人数より小さい値で且つ、生きている味方を取得する
            int checkConunt = 0;
            int catchCount = 0;

			// Enemies target living players, preferring those whose index 4 is 0 two times in
			// three when any exist.
			int[] preferredTargets = new int[GlobalParam.playerPartyNum];
			int[] livingTargets = new int[GlobalParam.playerPartyNum];

			for (int cn = 0; cn < GlobalParam.playerPartyNum; cn++)
            {
                if (GlobalParam.BattleData[cn, GlobalParam.HP] > 0)
                {
					livingTargets [catchCount] = cn;
                    catchCount++;

					if(GlobalParam.BattleData[cn,4] == 0){
						preferredTargets [checkConunt] = cn;
						checkConunt++;
                    }
                }
            }

			if (choiceProbability == 0 || checkConunt == 0) {
				if (catchCount != 0) {
					int kouho = Random.Range (0, catchCount);
					targetIndex = livingTargets [kouho];
				}
			} else {
				int kouho = Random.Range (0, checkConunt);
				targetIndex = preferredTargets [kouho];
			}
        }
        else if (choiceProbability == 0)
        {
            // Player side, random pick among enemies whose sprite is not flagged dead.
            int catchCount = 0;
            int[] livingTargets = new int[GlobalParam.enemyPartyNum];
            for (int cn = 0; cn < GlobalParam.enemyPartyNum; cn++)
            {
				if (battleBiwe.charaSprite[cn + GlobalParam.playerPartyNum].deadFlg == false)
                {
                    livingTargets    [catchCount] = cn + GlobalParam.playerPartyNum;           
                    catchCount++;
                }
            }

            if (catchCount != 0)
            {
                int kouho = Random.Range(0, catchCount);
                targetIndex = livingTargets[kouho];
            }
        }
        else
        {
			
			// Otherwise the first enemy slot is taken when this is a boss battle and that slot is
			// alive, else the lowest-HP living enemy; lowHP 0 means no candidate yet, and ties
			// keep the earliest slot.
			if (GlobalParam.bossFlg == true && GlobalParam.BattleData [GlobalParam.playerPartyNum,GlobalParam.HP] > 0) {
				targetIndex = GlobalParam.playerPartyNum;
			} else {
				for (int cn = 0; cn < GlobalParam.enemyPartyNum; cn++) {
					if (battleBiwe.charaSprite [cn + GlobalParam.playerPartyNum].deadFlg == false) {
						if (lowHP > GlobalParam.BattleData [cn + GlobalParam.playerPartyNum, GlobalParam.HP] || lowHP == 0) {
							targetIndex = cn + GlobalParam.playerPartyNum;
							lowHP = GlobalParam.BattleData [cn + GlobalParam.playerPartyNum, GlobalParam.HP];
						}
					}
				}
			}
		
		}

        return targetIndex;
    }


	//トレジャー計算
	public static bool GetTorejarCheck(bool clickFlg,bool subMainerFlg){

		// Chance is out of 10000: 600 on click, otherwise the table entry for mainerNum, clamped
		// to the last entry.
		bool torejarGetWk = false;
        float magicEffectWk = 1.0f;
		int dropPar = 0;

		if (clickFlg == true) {
			dropPar = 600;
		} else {
			if (GlobalParam.mainerNum < UnitData.TorejarDropPar.GetLength (0)) {
				dropPar = UnitData.TorejarDropPar [GlobalParam.mainerNum];

			} else {
				dropPar = UnitData.TorejarDropPar [UnitData.TorejarDropPar.GetLength (0) - 1];
			}
		}

        if (GlobalParam.magicEffect == 1)
        {
            magicEffectWk = 5;
        }

		// Sub miners divide the chance by 2.5; 600 becomes 240, and with the magic effect times 5
		// it reaches 1200, or 12%.
		if (subMainerFlg == true) {
			dropPar = (int)(dropPar / 2.5f);
		}

		int rand = Random.Range(0,10000);
		if(rand < (int)(dropPar * magicEffectWk)){
			torejarGetWk = true;
		}


		return torejarGetWk;
		
	}
		

}
