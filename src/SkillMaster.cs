/*
 * Resolves one use of a battle skill. CheckSkills reads the skill's row in SkillData.SkillDatas,
 * branches on its type column, and writes results into shared GlobalParam tables: HP in
 * BattleData, the buff and debuff tables with their start-time arrays, and attackCount. Every
 * visual goes to the static battleVewer. All characters share one row index, players first and
 * enemies after them, so the attacker's row decides which side is friend and which is foe.
 * InstanceData clears the state tables at battle start, before any CheckSkills call, and
 * ChaeckDamage, CheckHealTarget and OtherStateAttack serve CheckSkills for extra damage, heal
 * targeting and status skills.
 */
using UnityEngine;

public class SkillMaster : MonoBehaviour
{
    static int healTarget;


    static int shealdPar;
    static int skiilTarget;

    /// <summary>
    /// Receives every visual request made in this class: effects, damage and heal numbers, miss
    /// text and skill text. Its charaSprite list is indexed by the same row numbers as BattleData.
    /// The field is static and is never assigned in this class, so it must be set before
    /// CheckSkills or any helper runs, or the first display call throws a NullReferenceException.
    /// </summary>
    public static BattleViwe battleVewer;

    /// <summary>
    /// バトル開始に合わせてステータス変化情報をリセット
    /// </summary>
    public static void InstanceData()
    {
        // Rows come from BattleData's first dimension, so every state table and start-time array
        // must have at least that many rows. Each table is zeroed in the value, times and turn
        // columns, which are the columns the skill cases and OtherStateAttack later write.
        for (int i = 0; i < GlobalParam.BattleData.GetLength(0); i++)
        {
            // Zeroing the value and turn entries means no character starts a battle with a buff,
            // debuff or status left over from an earlier fight.
            GlobalParam.upState[i, GlobalParam.valuePar] = 0;
            GlobalParam.upState[i, GlobalParam.times] = 0;
            GlobalParam.upState[i, GlobalParam.turnPar] = 0;
            GlobalParam.downState[i, GlobalParam.valuePar] = 0;
            GlobalParam.downState[i, GlobalParam.times] = 0;
            GlobalParam.downState[i, GlobalParam.turnPar] = 0;
            GlobalParam.defUpState[i, GlobalParam.valuePar] = 0;
            GlobalParam.defUpState[i, GlobalParam.times] = 0;
            GlobalParam.defUpState[i, GlobalParam.turnPar] = 0;
            GlobalParam.defDownState[i, GlobalParam.valuePar] = 0;
            GlobalParam.defDownState[i, GlobalParam.times] = 0;
            GlobalParam.defDownState[i, GlobalParam.turnPar] = 0;
            GlobalParam.agiUpState[i, GlobalParam.valuePar] = 0;
            GlobalParam.agiUpState[i, GlobalParam.times] = 0;
            GlobalParam.agiUpState[i, GlobalParam.turnPar] = 0;
            GlobalParam.agiDownState[i, GlobalParam.valuePar] = 0;
            GlobalParam.agiDownState[i, GlobalParam.times] = 0;
            GlobalParam.agiDownState[i, GlobalParam.turnPar] = 0;
            GlobalParam.otherState[i, GlobalParam.valuePar] = 0;
            GlobalParam.otherState[i, GlobalParam.times] = 0;
            GlobalParam.otherState[i, GlobalParam.turnPar] = 0;
            // The start-time arrays receive Time.time when a state is applied. Resetting them to 0
            // here matches the value that type 20 writes when it clears a character's debuffs.
            GlobalParam.upATKStateTime[i] = 0;
            GlobalParam.downATKStateTime[i] = 0;
            GlobalParam.upDEFStateTime[i] = 0;
            GlobalParam.downDEFStateTime[i] = 0;
            GlobalParam.upSPDStateTime[i] = 0;
            GlobalParam.downSPDStateTime[i] = 0;
            GlobalParam.otherStateTime[i] = 0;
        }
    }

    /// <summary>
    /// 戦闘技能の判定
    /// </summary>
    /// <param name="attakerSkillID">攻撃スキルID</param>
    /// <param name="attakerIndex">攻撃キャラクターのインデックス</param>
    public static bool CheckSkills(int attakerSkillID, int attakerIndex)
    {
        // act stays true for every skill type except the heals, types 2 and 20. Those set it false
        // and set it back to true only after healing someone. It decides both whether the skill
        // text is shown and what the method returns.
        bool act = true;
        int damage = 0;
        // -1 means no target has been picked. The heal cases compare against it after
        // CheckHealTarget, and the other cases overwrite it from TargetChoice.
        int targetIndex = -1;
        // Scratch buffer indexed by GlobalParam.healData. Its healValue slot holds whatever amount
        // a case computes, including buff and debuff sizes, not only heal amounts.
        int[] healDatas = new int[3];
        // Column 5 of the skill row is the effect id handed to nearly every display call in the
        // cases below.
        int effectId = SkillData.SkillDatas[attakerSkillID, 5];
        // Column 8 is the success chance in units of 1/10000. It is compared against successRand,
        // so 10000 means certain and 0 means never.
        int skillPar = SkillData.SkillDatas[attakerSkillID, 8];
        // enemyFlg is passed to TargetChoice and also chooses which block of rows the area loops
        // walk over.
        bool enemyFlg = false;

        // Players fill BattleData rows 0 to playerPartyNum-1 and enemies follow them, so a row at
        // or past playerPartyNum belongs to an enemy. With 3 players, row 3 is the first enemy.
        if(attakerIndex >= GlobalParam.playerPartyNum)
        {
            enemyFlg = true;
        }

        // Random.Range with int arguments excludes its upper bound, so the roll is 0 to 9999. A
        // hit needs skillPar > roll: a skillPar of 7500 hits on rolls 0 to 7499, which is 75
        // percent. Single-target branches use this one roll, while area branches draw a fresh roll
        // for each target.
        int successRand = Random.Range(0, 10000);
        // Column 0 is the skill type. A type with no case here leaves act true, so it only shows
        // the skill text and returns true.
        switch (SkillData.SkillDatas[attakerSkillID, 0])
        {
            // Type 0 is direct damage scaled by column 1, with a success roll.
            case 0:
                // In damage and debuff skills, column 3 of 0 means one target. Any other value
                // means every living opponent.
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    // TargetChoice receives the attacker's side flag. Its result is used directly
                    // as an index into BattleData and charaSprite.
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);
                    // This single target is judged on the roll drawn at the top of the method.
                    if (skillPar > successRand)
                    {
                        damage = BattleFanction.DamageSet(attakerIndex, targetIndex,true);
                        // Column 1 scales the base damage as a percent, and skillPowerBunas adds a
                        // further percent of that. With base 200, column 1 of 150 and bonus 20:
                        // 200*150/100 = 300, plus 200*3000/10000 = 60, gives 360. Each part is
                        // truncated by integer division separately.
                        damage = (damage * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (damage * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                        // Only a negative result is raised to 1. A result of exactly 0 stays 0 and
                        // is shown as 0.
                        if (damage < 0)
                        {
                            damage = 1;
                        }
                        // No HP is written for damage in this method. The final number is handed
                        // to ShowDamageEffect together with the skill's effect id.
                        battleVewer.ShowDamageEffect(targetIndex, effectId, damage);
                    }
                    else
                    {
                        // On a miss, the animation still plays on the chosen target, followed by
                        // the miss text.
                        battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
                        battleVewer.charaSprite[targetIndex].SkillMissTextShow();
                    }
                }
                else
                {
                    // Area damage. An enemy attacker sweeps the player rows and a player attacker
                    // sweeps the enemy rows. Fallen targets with HP 0 or less get neither effect
                    // nor miss text.
                    if (enemyFlg)
                    {
                        // An enemy attacker's opponents are the player rows, 0 up to
                        // playerPartyNum-1.
                        for (int i = 0;i < GlobalParam.playerPartyNum;i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                // Each target gets its own roll, so one use can hit some targets
                                // and miss others.
                                successRand = Random.Range(0, 10000);
                                if (skillPar > successRand)
                                {
                                    damage = BattleFanction.DamageSet(attakerIndex, i,true);
                                    damage = (damage * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (damage * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                                    if (damage < 0)
                                    {
                                        damage = 1;
                                    }
                                    battleVewer.ShowDamageEffect(i, effectId, damage);
                                }
                                else
                                {
                                    battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                                    battleVewer.charaSprite[i].SkillMissTextShow();
                                }
                            }
                        }
                    }
                    else
                    {
                        // A player attacker's opponents are the enemy rows, walked by their
                        // position within the enemy party.
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            // Enemy i sits at row playerPartyNum + i. With 4 players, enemy 2 is
                            // row 6.
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                            {
                                successRand = Random.Range(0, 10000);
                                if (skillPar > successRand)
                                {
                                    damage = BattleFanction.DamageSet(attakerIndex, targetTopNum,true);
                                    damage = (damage * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (damage * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                                    if (damage < 0)
                                    {
                                        damage = 1;
                                    }
                                    battleVewer.ShowDamageEffect(targetTopNum, effectId, damage);
                                }
                                else
                                {
                                    battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                                    battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                                }
                            }
                        }
                    }
                }
                break;
            // Type 2 is a heal. act is cleared first so that a heal with no valid target returns
            // false and shows no skill text.
            case 2:
                act = false;
                // CheckHealTarget picks by column 3: 2 is the weakest wounded ally, 3 is any
                // wounded ally, 4 is the caster. Any other mode yields -1, so nothing is healed.
                targetIndex = CheckHealTarget(attakerIndex,attakerSkillID,enemyFlg);

                // Every mode except 3 heals the single row CheckHealTarget chose.
                if (SkillData.SkillDatas[attakerSkillID, 3] != 3)
                {
                    // A result of -1 skips the heal entirely, and act stays false.
                    if(targetIndex != -1)
                    {
                        // The heal is a percent of the target's max HP, raised by the caster's
                        // skillPowerBunas. With hpMax 1000, column 1 of 30 and skill bonus 10: 300
                        // + 1000*300/10000 = 30, giving 330.
                        healDatas[(int)GlobalParam.healData.healValue] = (GlobalParam.BattleData[targetIndex, GlobalParam.hpMax] * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (GlobalParam.BattleData[targetIndex, GlobalParam.hpMax] * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                        // The target's own addRecoverBunas is added as a further percent. A
                        // recovery bonus of 20 turns 330 into 330 + 66 = 396.
                        healDatas[(int)GlobalParam.healData.healValue] +=healDatas[(int)GlobalParam.healData.healValue] * GlobalParam.addRecoverBunas[targetIndex] / 100;
                        healDatas[(int)GlobalParam.healData.targetNum] = targetIndex;
                        // HP is raised and then capped at hpMax.
                        GlobalParam.BattleData[targetIndex, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                        if (GlobalParam.BattleData[targetIndex, GlobalParam.HP] > GlobalParam.BattleData[targetIndex, GlobalParam.hpMax])
                        {
                            GlobalParam.BattleData[targetIndex, GlobalParam.HP] = GlobalParam.BattleData[targetIndex, GlobalParam.hpMax];
                        }
                        // The number shown is the computed heal, even when the cap restored less
                        // HP than that.
                        battleVewer.ShowHealEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                        act = true;
                    }
                }
                else
                {
                    // For the all-allies mode, the row from CheckHealTarget only signals that some
                    // living ally is below 70 percent of max HP. The loops below then heal every
                    // living ally, wounded or not.
                    if (targetIndex != -1)
                    {
                        // An enemy caster's allies are the enemy rows.
                        if (enemyFlg)
                        {
                            for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                            {
                                int targetTopNum = i + GlobalParam.playerPartyNum;
                                if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                                {
                                    // Enemy-side group heals use only the plain percent of hpMax.
                                    // The caster's skillPowerBunas and the target's
                                    // addRecoverBunas do not apply, unlike the player-side loop
                                    // below.
                                    healDatas[(int)GlobalParam.healData.healValue] = (GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax] * SkillData.SkillDatas[attakerSkillID, 1]) / 100;
                                    healDatas[(int)GlobalParam.healData.targetNum] = targetTopNum;
                                    GlobalParam.BattleData[targetTopNum, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                                    if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax])
                                    {
                                        GlobalParam.BattleData[targetTopNum, GlobalParam.HP] = GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax];
                                    }
                                    battleVewer.ShowHealEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                                    // act is set inside the loop. Because CheckHealTarget already
                                    // found a living ally below the threshold, at least one pass
                                    // reaches this line.
                                    act = true;
                                }
                            }
                        }
                        else
                        {
                            // A player caster heals the player rows, with both the skill bonus and
                            // each ally's recovery bonus applied.
                            for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                            {
                                if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                                {
                                    // Same formula as the single-target heal, applied to row i
                                    // with that ally's own hpMax and addRecoverBunas.
                                    healDatas[(int)GlobalParam.healData.healValue] = (GlobalParam.BattleData[i, GlobalParam.hpMax] * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (GlobalParam.BattleData[i, GlobalParam.hpMax] * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                                    healDatas[(int)GlobalParam.healData.healValue] += healDatas[(int)GlobalParam.healData.healValue] * GlobalParam.addRecoverBunas[i] / 100;
                                    healDatas[(int)GlobalParam.healData.targetNum] = i;
                                    GlobalParam.BattleData[i, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                                    if (GlobalParam.BattleData[i, GlobalParam.HP] > GlobalParam.BattleData[i, GlobalParam.hpMax])
                                    {
                                        GlobalParam.BattleData[i, GlobalParam.HP] = GlobalParam.BattleData[i, GlobalParam.hpMax];
                                    }
                                    battleVewer.ShowHealEffect(i, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                                    act = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Type 4 raises attack. There is no success roll, so the buff always lands.
            case 4:
                // The size is column 1 plus the caster's bonus taken as a percent of it. A column
                // 1 of 20 and a bonus of 50 give 20 + 1000/100 = 30.
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                // For buffs only mode 3 reaches the caster's whole side. Every other mode,
                // including 0, buffs just the caster.
                if (SkillData.SkillDatas[attakerSkillID, 3] != 3)
                {
                    GlobalParam.upState[attakerIndex, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                    // Column 7 is written into the turn entry as the buff's duration. Buffs leave
                    // the times entry untouched.
                    GlobalParam.upState[attakerIndex, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                    // The start time is Time.time at the moment of casting. It is stamped on every
                    // application, so recasting restarts it.
                    GlobalParam.upATKStateTime[attakerIndex] = Time.time;
                    battleVewer.ShowSkillEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                }
                else
                {
                    // The caster's allies are the enemy rows when the caster is an enemy. Only
                    // living allies are buffed.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                            {
                                GlobalParam.upState[targetTopNum, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.upState[targetTopNum, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.upATKStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                        }
                    }
                    else
                    {
                        // A player caster buffs each living player row.
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                GlobalParam.upState[i, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.upState[i, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.upATKStateTime[i] = Time.time;
                                battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                        }
                    }
                }
                break;
            // Type 5 lowers attack. In single mode the extra damage from column 9 lands before,
            // and regardless of, the success roll. In area mode it lands only on targets whose own
            // roll succeeded.
            case 5:
                // The debuff size is computed from the caster's bonus the same way as a buff:
                // column 1 of 15 with bonus 20 gives 15 + 300/100 = 18.
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                // For debuffs only mode 0 is single target. Every other mode, including 3, hits
                // all living opponents.
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);
                    // ChaeckDamage tests column 9 itself as well. This outer test also decides
                    // whether the effect plays before the roll.
                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                    {
                        // Extra damage is dealt and shown before the roll is judged.
                        ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                        battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
                    }

                    // Uses the roll drawn at the top of CheckSkills.
                    if (skillPar > successRand)
                    {
                        // Writing the value and turns replaces any existing attack-down on that
                        // row rather than adding to it.
                        GlobalParam.downState[targetIndex, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                        GlobalParam.downState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                        GlobalParam.downATKStateTime[targetIndex] = Time.time;
                        battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    }
                    else
                    {
                        // On a single-target miss the effect has played only if column 9 was
                        // positive. Otherwise the target shows just the miss text.
                        battleVewer.charaSprite[targetIndex].SkillMissTextShow();
                    }
                }
                else
                {
                    // An enemy caster's debuff sweeps the living player rows.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                // The effect plays on every living target before its roll, so a
                                // miss shows the animation followed by the miss text.
                                battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                                // Each target is judged on its own fresh roll, and the roll from
                                // the top of the method is discarded.
                                successRand = Random.Range(0, 10000);

                                if (skillPar > successRand)
                                {
                                    // In area mode extra damage is dealt only to targets the
                                    // debuff hit.
                                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                    {
                                        ChaeckDamage(attakerIndex, i, attakerSkillID);
                                    }
                                    GlobalParam.downState[i, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.downState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.downATKStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                                else
                                {
                                    battleVewer.charaSprite[i].SkillMissTextShow();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Defeated enemy rows are skipped, as the enemy-side loop skips fallen
                        // players.
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            // Enemy i is row playerPartyNum + i.
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] <= 0)
                            {
                                continue;
                            }

                            battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                            successRand = Random.Range(0, 10000);
                            // Each enemy has its own roll against column 8.
                            if (skillPar > successRand)
                            {
                                if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                {
                                    ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                                }
                                GlobalParam.downState[targetTopNum, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.downState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.downATKStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                            else
                            {
                                battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                            }
                        }
                    }
                }
                break;
            // Type 6 raises defence. It uses type 4's size formula, target choice and absence of a
            // roll, but writes defUpState and upDEFStateTime.
            case 6:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                // Mode 3 reaches every living ally. Any other mode buffs only the caster.
                if (SkillData.SkillDatas[attakerSkillID, 3] != 3)
                {
                    GlobalParam.defUpState[attakerIndex, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                    GlobalParam.defUpState[attakerIndex, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                    GlobalParam.upDEFStateTime[attakerIndex] = Time.time;
                    battleVewer.ShowSkillEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                }
                else
                {
                    // An enemy caster buffs the living enemy rows.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                            {
                                GlobalParam.defUpState[targetTopNum, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.defUpState[targetTopNum, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.upDEFStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                                {
                                    GlobalParam.defUpState[i, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.defUpState[i, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.upDEFStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                            }
                        }
                    }
                }
                break;
            // Type 7 lowers defence. It follows type 5 step for step but writes defDownState and
            // downDEFStateTime.
            case 7:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;

                // Mode 0 is a single target chosen by TargetChoice, and every other mode is area.
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);
                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                    {
                        ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                        battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
                    }

                    // Judged on the roll from the top of CheckSkills.
                    if (skillPar > successRand)
                    {
                        // Replaces any defence-down already on the target.
                        GlobalParam.defDownState[targetIndex, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                        GlobalParam.defDownState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                        GlobalParam.downDEFStateTime[targetIndex] = Time.time;
                        battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    }
                    else
                    {
                        battleVewer.charaSprite[targetIndex].SkillMissTextShow();
                    }
                }
                else
                {
                    // Area mode for an enemy caster. Each living player gets the effect, a fresh
                    // roll, and extra damage only on a hit.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                                successRand = Random.Range(0, 10000);

                                if (skillPar > successRand)
                                {
                                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                    {
                                        ChaeckDamage(attakerIndex, i, attakerSkillID);
                                    }
                                    GlobalParam.defDownState[i, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.defDownState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.downDEFStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                                else
                                {
                                    battleVewer.charaSprite[i].SkillMissTextShow();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Area mode for a player caster over the living enemy rows.
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] <= 0)
                            {
                                continue;
                            }
                            battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                            successRand = Random.Range(0, 10000);
                            if (skillPar > successRand)
                            {
                                if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                {
                                    ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                                }
                                GlobalParam.defDownState[targetTopNum, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.defDownState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.downDEFStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                            else
                            {
                                battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                            }
                        }
                    }
                }
                break;


            // Type 8 lowers attack and defence together, using the same amount and duration from
            // one roll per target.
            case 8:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                // Only mode 0 is single target.
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);
                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                    {
                        ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                        battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
                    }

                    // A single success applies both debuffs, and a miss applies neither.
                    if (skillPar > successRand)
                    {
                        // Both tables get the same value, computed once above.
                        GlobalParam.downState[targetIndex, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                        GlobalParam.defDownState[targetIndex, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                        GlobalParam.downState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                        GlobalParam.defDownState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                        // Both start times get the same Time.time.
                        GlobalParam.downATKStateTime[targetIndex] = Time.time;
                        GlobalParam.downDEFStateTime[targetIndex] = Time.time;
                        battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    }
                    else
                    {
                        battleVewer.charaSprite[targetIndex].SkillMissTextShow();
                    }
                }
                else
                {
                    // In area mode each living player is rolled once, and that roll covers both
                    // debuffs.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                                successRand = Random.Range(0, 10000);

                                if (skillPar > successRand)
                                {
                                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                    {
                                        ChaeckDamage(attakerIndex, i, attakerSkillID);
                                    }
                                    GlobalParam.downState[i, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.defDownState[i, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.downState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.defDownState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.downATKStateTime[i] = Time.time;
                                    GlobalParam.downDEFStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                    
                                }
                                else
                                {
                                    battleVewer.charaSprite[i].SkillMissTextShow();
                                }
                            }
                        }
                    }
                    else
                    {
                        // The same combined debuff is applied to each living enemy that passes its
                        // roll.
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] <= 0)
                            {
                                continue;
                            }
                            battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                            successRand = Random.Range(0, 10000);
                            if (skillPar > successRand)
                            {
                                if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                {
                                    ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                                }
                                GlobalParam.downState[targetTopNum, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.defDownState[targetTopNum, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.downState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.defDownState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.downATKStateTime[targetTopNum] = Time.time;
                                GlobalParam.downDEFStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                            else
                            {
                                battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                            }
                        }
                    }
                }
                break;
            // Type 9 drains: it deals damage and heals the caster by a percent of that damage.
            // There is no success roll.
            case 9:
                // Mode 0 drains one target. Any other mode drains every living opponent and heals
                // once from the total.
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);
                    // This local damage uses column 9 as its percent. A base of 400 with column 9
                    // of 100 and bonus 0 gives 400. It only sizes the heal.
                    damage = BattleFanction.DamageSet(attakerIndex, targetIndex,true);
                    damage = (damage * SkillData.SkillDatas[attakerSkillID, 9]) / 100 + (damage * (SkillData.SkillDatas[attakerSkillID, 9] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                    // ChaeckDamage calls DamageSet again and shows that call's result on the
                    // target. The heal below uses the value computed just above. If column 9 is 0
                    // or less, ChaeckDamage shows nothing and the local damage is 0 or less, so
                    // the heal is 0 or less too.
                    ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                    battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    // The heal is column 1 percent of the damage plus the caster's skill bonus.
                    // Damage 400, column 1 of 50 and bonus 0 give 200.
                    healDatas[(int)GlobalParam.healData.healValue] = (damage * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (damage * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                    // The caster's own addRecoverBunas applies, since the caster receives the
                    // heal.
                    healDatas[(int)GlobalParam.healData.healValue] += healDatas[(int)GlobalParam.healData.healValue] * GlobalParam.addRecoverBunas[attakerIndex] / 100;
                    battleVewer.ShowHealEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                    // Here the heal effect is requested before HP changes, and the cap at hpMax
                    // then trims any excess.
                    GlobalParam.BattleData[attakerIndex, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                    // HP never ends above hpMax, however large the drained damage was.
                    if (GlobalParam.BattleData[attakerIndex, GlobalParam.HP] > GlobalParam.BattleData[attakerIndex, GlobalParam.hpMax])
                    {
                        GlobalParam.BattleData[attakerIndex, GlobalParam.HP] = GlobalParam.BattleData[attakerIndex, GlobalParam.hpMax];
                    }
                }
                else
                {
                    // Area drain. Each living opponent takes a hit, and a single heal follows the
                    // loop.
                    if (enemyFlg)
                    {
                        // Damage is summed over all living targets. Hits of 300 and 200 give a
                        // drainTotal of 500, and a column 1 of 40 then heals 200.
                        int drainTotal = 0;
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                // DamageSet is called for each target in turn, so the sum reflects
                                // each target separately.
                                damage = BattleFanction.DamageSet(attakerIndex, i,true);
                                damage = (damage * SkillData.SkillDatas[attakerSkillID, 9]) / 100 + (damage * (SkillData.SkillDatas[attakerSkillID, 9] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                                ChaeckDamage(attakerIndex, i, attakerSkillID);
                                battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                // The total adds the locally computed damage, not the number
                                // ChaeckDamage displays.
                                drainTotal += damage;
                            }
                        }
                        // One heal from the summed damage. With no living opponents, drainTotal
                        // stays 0 and the heal is 0.
                        healDatas[(int)GlobalParam.healData.healValue] = (drainTotal * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (drainTotal * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                        healDatas[(int)GlobalParam.healData.healValue] += healDatas[(int)GlobalParam.healData.healValue] * GlobalParam.addRecoverBunas[attakerIndex] / 100;
                        battleVewer.ShowHealEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                        GlobalParam.BattleData[attakerIndex, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                        if (GlobalParam.BattleData[attakerIndex, GlobalParam.HP] > GlobalParam.BattleData[attakerIndex, GlobalParam.hpMax])
                        {
                            GlobalParam.BattleData[attakerIndex, GlobalParam.HP] = GlobalParam.BattleData[attakerIndex, GlobalParam.hpMax];
                        }
                    }
                    else
                    {
                        // A player caster drains the living enemy rows and heals itself once
                        // afterwards.
                        int drainTotal = 0;
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                            {
                                damage = BattleFanction.DamageSet(attakerIndex, targetTopNum,true);
                                damage = (damage * SkillData.SkillDatas[attakerSkillID, 9]) / 100+ (damage * (SkillData.SkillDatas[attakerSkillID, 9] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                                ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                drainTotal += damage;
                            }
                        }
                        // Same heal formula as the enemy side, using the caster's bonuses.
                        healDatas[(int)GlobalParam.healData.healValue] = (drainTotal * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (drainTotal * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                        healDatas[(int)GlobalParam.healData.healValue] += healDatas[(int)GlobalParam.healData.healValue] * GlobalParam.addRecoverBunas[attakerIndex] / 100;
                        battleVewer.ShowHealEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                        GlobalParam.BattleData[attakerIndex, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                        if (GlobalParam.BattleData[attakerIndex, GlobalParam.HP] > GlobalParam.BattleData[attakerIndex, GlobalParam.hpMax])
                        {
                            GlobalParam.BattleData[attakerIndex, GlobalParam.HP] = GlobalParam.BattleData[attakerIndex, GlobalParam.hpMax];
                        }
                    }
                }
                break;
            // Type 11 stores a follow-up setting on the caster in attackCount, then makes one
            // basic hit. There is no roll.
            case 11:
                // Column 6 is a separate caster effect that plays only when it is not -1.
                if (SkillData.SkillDatas[attakerSkillID, 6] != -1)
                {
                    battleVewer.ShowSkillEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 6], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                }
                // count takes column 1 unchanged.
                GlobalParam.attackCount[attakerIndex, (int)GlobalParam.counterData.count] = SkillData.SkillDatas[attakerSkillID, 1];
                // buttlePower takes column 9 plus the caster's bonus as a percent of it. A column
                // 9 of 50 with bonus 20 gives 50 + 1000/100 = 60.
                GlobalParam.attackCount[attakerIndex, (int)GlobalParam.counterData.buttlePower] = SkillData.SkillDatas[attakerSkillID, 9] + (SkillData.SkillDatas[attakerSkillID, 9] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                // appearNum copies the caster's own buttlePower stat as it is at this moment.
                GlobalParam.attackCount[attakerIndex, (int)GlobalParam.counterData.appearNum] = GlobalParam.BattleData[attakerIndex, GlobalParam.buttlePower];

                // The hit goes to whatever TargetChoice returns for the caster's side.
                targetIndex = BattleFanction.TargetChoice(enemyFlg);
                // DamageSet is called with false here, while every other call in this class passes
                // true. The result is used as is, without the skill's percent or a clamp.
                damage = BattleFanction.DamageSet(attakerIndex, targetIndex,false);

                // The second argument is the caster's buttlePower stat, where other damage calls
                // pass an effect id.
                battleVewer.ShowDamageEffect(targetIndex, GlobalParam.BattleData[attakerIndex, GlobalParam.buttlePower], damage);
                // The caster's own effect from column 5 follows the hit.
                battleVewer.ShowSkillEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                break;
            // Types 12 to 15 differ only in the state number handed to OtherStateAttack.
            case 12:
                // The top-level roll is passed along and used only when the skill targets a single
                // row.
                OtherStateAttack(attakerIndex, attakerSkillID, enemyFlg, skillPar, successRand, GlobalParam.darkness);
                break;
            case 13:
                OtherStateAttack(attakerIndex, attakerSkillID, enemyFlg, skillPar, successRand, GlobalParam.gasmOff);
                break;
            case 14:
                OtherStateAttack(attakerIndex, attakerSkillID, enemyFlg, skillPar, successRand, GlobalParam.nightOff);
                break;
            case 15:
                OtherStateAttack(attakerIndex, attakerSkillID, enemyFlg, skillPar, successRand, GlobalParam.shealdOff);
                break;
            // Type 18 has the debuff shape: a roll, optional extra damage and effects. It writes
            // no state table.
            case 18:
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);

                    // As in the debuffs, extra damage and its effect land before the roll in
                    // single mode.
                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                    {
                        ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                        battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
                    }


                    // A success only plays the skill effect on the target.
                    if (skillPar > successRand)
                    {

                        battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    }
                    else
                    {
                        battleVewer.charaSprite[targetIndex].SkillMissTextShow();
                    }
                }
                else
                {
                    // In area mode each living opponent gets the effect and its own roll, and
                    // extra damage only on a hit.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                                successRand = Random.Range(0, 10000);

                                if (skillPar > successRand)
                                {
                                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                    {
                                        ChaeckDamage(attakerIndex, i, attakerSkillID);
                                    }
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                                else
                                {
                                    battleVewer.charaSprite[i].SkillMissTextShow();
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] <= 0)
                            {
                                continue;
                            }

                            battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                            successRand = Random.Range(0, 10000);
                            if (skillPar > successRand)
                            {
                                if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                {
                                    ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                                }
                                
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                            else
                            {
                                battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                            }
                        }
                    }
                }
                break;
            // Type 20 heals like type 2 and also zeroes the target's debuff start times for
            // attack, defence, speed and other status. The value and turn entries in the debuff
            // tables are not changed here.
            case 20:
                act = false;
                // Target rules are the same as type 2, and -1 means nobody qualifies.
                targetIndex = CheckHealTarget(attakerIndex, attakerSkillID, enemyFlg);

                // Every mode except 3 heals the single chosen row.
                if (SkillData.SkillDatas[attakerSkillID, 3] != 3)
                {
                    if(targetIndex != -1)
                    {
                        // Same heal formula as type 2: hpMax 800, column 1 of 25 and bonus 0 give
                        // 200 before the recovery bonus.
                        healDatas[(int)GlobalParam.healData.healValue] = (GlobalParam.BattleData[targetIndex, GlobalParam.hpMax] * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (GlobalParam.BattleData[targetIndex, GlobalParam.hpMax] * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                        healDatas[(int)GlobalParam.healData.healValue] += healDatas[(int)GlobalParam.healData.healValue] * GlobalParam.addRecoverBunas[targetIndex] / 100;
                        healDatas[(int)GlobalParam.healData.targetNum] = targetIndex;
                        GlobalParam.BattleData[targetIndex, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                        if (GlobalParam.BattleData[targetIndex, GlobalParam.HP] > GlobalParam.BattleData[targetIndex, GlobalParam.hpMax])
                        {
                            GlobalParam.BattleData[targetIndex, GlobalParam.HP] = GlobalParam.BattleData[targetIndex, GlobalParam.hpMax];
                        }
                        battleVewer.ShowHealEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                        // These four start times are zeroed only when a heal happened, because
                        // this block sits inside the target check.
                        GlobalParam.downATKStateTime[targetIndex] = 0;
                        GlobalParam.downDEFStateTime[targetIndex] = 0;
                        GlobalParam.downSPDStateTime[targetIndex] = 0;
                        GlobalParam.otherStateTime[targetIndex] = 0;
                        act = true;
                    }
                }
                else
                {
                    // As in type 2, the chosen row only confirms that some living ally is below 70
                    // percent before the whole side is processed.
                    if (targetIndex != -1)
                    {
                        if (enemyFlg)
                        {
                            // An enemy caster processes the enemy rows.
                            for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                            {
                                int targetTopNum = i + GlobalParam.playerPartyNum;
                                if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                                {
                                    // Enemy-side group heals again skip both the skill bonus and
                                    // the recovery bonus.
                                    healDatas[(int)GlobalParam.healData.healValue] = (GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax] * SkillData.SkillDatas[attakerSkillID, 1]) / 100;
                                    healDatas[(int)GlobalParam.healData.targetNum] = targetTopNum;
                                    GlobalParam.BattleData[targetTopNum, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                                    if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax])
                                    {
                                        GlobalParam.BattleData[targetTopNum, GlobalParam.HP] = GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax];
                                    }
                                    battleVewer.ShowHealEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                                    
                                }
                                // In this enemy-side loop these lines sit outside the HP check, so
                                // the start times are zeroed and act set for every enemy row,
                                // living or fallen.
                                GlobalParam.downATKStateTime[targetTopNum] = 0;
                                GlobalParam.downDEFStateTime[targetTopNum] = 0;
                                GlobalParam.downSPDStateTime[targetTopNum] = 0;
                                GlobalParam.otherStateTime[targetTopNum] = 0;
                                act = true;
                            }
                        }
                        else
                        {
                            // In the player-side loop only living allies are healed and have their
                            // start times zeroed.
                            for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                            {
                                if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                                {
                                    healDatas[(int)GlobalParam.healData.healValue] = (GlobalParam.BattleData[i, GlobalParam.hpMax] * SkillData.SkillDatas[attakerSkillID, 1]) / 100 + (GlobalParam.BattleData[i, GlobalParam.hpMax] * (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
                                    healDatas[(int)GlobalParam.healData.healValue] += healDatas[(int)GlobalParam.healData.healValue] * GlobalParam.addRecoverBunas[i] / 100;
                                    healDatas[(int)GlobalParam.healData.targetNum] = i;
                                    GlobalParam.BattleData[i, GlobalParam.HP] += healDatas[(int)GlobalParam.healData.healValue];
                                    if (GlobalParam.BattleData[i, GlobalParam.HP] > GlobalParam.BattleData[i, GlobalParam.hpMax])
                                    {
                                        GlobalParam.BattleData[i, GlobalParam.HP] = GlobalParam.BattleData[i, GlobalParam.hpMax];
                                    }
                                    battleVewer.ShowHealEffect(i, SkillData.SkillDatas[attakerSkillID, 5], healDatas[(int)GlobalParam.healData.healValue]);
                                    // Zeroing follows the heal for each living player row.
                                    GlobalParam.downATKStateTime[i] = 0;
                                    GlobalParam.downDEFStateTime[i] = 0;
                                    GlobalParam.downSPDStateTime[i] = 0;
                                    GlobalParam.otherStateTime[i] = 0;
                                    act = true;
                                }
                            }
                        }
                    }
                }
                break;
            // Type 23 raises speed. It is type 4's pattern applied to agiUpState and
            // upSPDStateTime, with no roll.
            case 23:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                if (SkillData.SkillDatas[attakerSkillID, 3] != 3)
                {
                    // The value entry gets the computed size.
                    GlobalParam.agiUpState[attakerIndex, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                    battleVewer.ShowSkillEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);

                    // The turn entry and start time are written after the effect request. No line
                    // in this method reads them in between.
                    GlobalParam.agiUpState[attakerIndex, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                    GlobalParam.upSPDStateTime[attakerIndex] = Time.time;
                }
                else
                {
                    // Mode 3 buffs every living ally, and enemy casters use the enemy rows.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                            {
                                GlobalParam.agiUpState[targetTopNum, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);

                                GlobalParam.agiUpState[targetTopNum, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.upSPDStateTime[targetTopNum] = Time.time;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                                {
                                    GlobalParam.agiUpState[i, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);

                                    GlobalParam.agiUpState[i, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.upSPDStateTime[i] = Time.time;
                                }
                            }
                        }
                    }
                }
                break;
            // Type 24 raises attack and defence together, with one value and one duration for
            // both.
            case 24:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                if (SkillData.SkillDatas[attakerSkillID, 3] != 3)
                {
                    // Both buff tables get the same size, computed once above.
                    GlobalParam.upState[attakerIndex, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                    GlobalParam.defUpState[attakerIndex, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];

                    GlobalParam.upState[attakerIndex, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                    GlobalParam.defUpState[attakerIndex, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                    // Both start times get the same Time.time.
                    GlobalParam.upATKStateTime[attakerIndex] = Time.time;
                    GlobalParam.upDEFStateTime[attakerIndex] = Time.time;
                    battleVewer.ShowSkillEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                }
                else
                {
                    // In the all-allies mode each living ally gets both buffs.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                            {
                                GlobalParam.upState[targetTopNum, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.defUpState[targetTopNum, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];

                                GlobalParam.upState[targetTopNum, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.defUpState[targetTopNum, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.upATKStateTime[targetTopNum] = Time.time;
                                GlobalParam.upDEFStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                                {
                                    GlobalParam.upState[i, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.defUpState[i, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];

                                    GlobalParam.upState[i, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.defUpState[i, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.upATKStateTime[i] = Time.time;
                                    GlobalParam.upDEFStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                            }
                        }
                    }
                }
                break;
            // Type 25 lowers speed. It follows type 5 but writes agiDownState and
            // downSPDStateTime.
            case 25:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;

                // Mode 0 is single target, and any other mode is area.
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);
                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                    {
                        ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                        battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
                    }

                    // Judged on the top-level roll.
                    if (skillPar > successRand)
                    {
                        // Replaces any speed-down already on the target.
                        GlobalParam.agiDownState[targetIndex, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                        GlobalParam.agiDownState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                        GlobalParam.downSPDStateTime[targetIndex] = Time.time;
                        battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    }
                    else
                    {
                        battleVewer.charaSprite[targetIndex].SkillMissTextShow();
                    }
                }
                else
                {
                    // Area mode for an enemy caster, with one fresh roll per living player.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                                successRand = Random.Range(0, 10000);

                                if (skillPar > successRand)
                                {
                                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                    {
                                        ChaeckDamage(attakerIndex, i, attakerSkillID);
                                    }
                                    GlobalParam.agiDownState[i, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.agiDownState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                    GlobalParam.downSPDStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                                else
                                {
                                    battleVewer.charaSprite[i].SkillMissTextShow();
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] <= 0)
                            {
                                continue;
                            }

                            battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                            successRand = Random.Range(0, 10000);
                            if (skillPar > successRand)
                            {
                                if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                {
                                    ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                                }
                                GlobalParam.agiDownState[targetTopNum, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.agiDownState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.downSPDStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                            else
                            {
                                battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                            }
                        }
                    }
                }
                break;
            // Type 26 raises attack and speed together, with no roll.
            case 26:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                if (SkillData.SkillDatas[attakerSkillID, 3] != 3)
                {
                    // Attack and speed get the same value and duration.
                    GlobalParam.upState[attakerIndex, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                    GlobalParam.upState[attakerIndex, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                    GlobalParam.agiUpState[attakerIndex, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                    GlobalParam.agiUpState[attakerIndex, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                    // Both start times are stamped with the same Time.time.
                    GlobalParam.upATKStateTime[attakerIndex] = Time.time;
                    GlobalParam.upSPDStateTime[attakerIndex] = Time.time;
                    battleVewer.ShowSkillEffect(attakerIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                }
                else
                {
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                            {
                                GlobalParam.upState[targetTopNum, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.upState[targetTopNum, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                                GlobalParam.agiUpState[targetTopNum, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.agiUpState[targetTopNum, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                                GlobalParam.upATKStateTime[targetTopNum] = Time.time;
                                GlobalParam.upSPDStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                                {
                                    GlobalParam.upState[i, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.upState[i, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                                    GlobalParam.agiUpState[i, (int)GlobalParam.stateData.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.agiUpState[i, (int)GlobalParam.stateData.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                                    GlobalParam.upATKStateTime[i] = Time.time;
                                    GlobalParam.upSPDStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                            }
                        }
                    }
                }
                break;
            // Type 27 lowers attack and speed together, from one roll per target.
            case 27:
                healDatas[(int)GlobalParam.healData.healValue] = SkillData.SkillDatas[attakerSkillID, 1] + (SkillData.SkillDatas[attakerSkillID, 1] * GlobalParam.skillPowerBunas[attakerIndex]) / 100;
                if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
                {
                    targetIndex = BattleFanction.TargetChoice(enemyFlg);
                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                    {
                        ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                        battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
                    }

                    if (skillPar > successRand)
                    {
                        // A single success writes both debuffs, and a miss writes neither.
                        GlobalParam.downState[targetIndex, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                        GlobalParam.downState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                        GlobalParam.agiDownState[targetIndex, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                        GlobalParam.agiDownState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                        // Both start times share one Time.time.
                        GlobalParam.downATKStateTime[targetIndex] = Time.time;
                        GlobalParam.downSPDStateTime[targetIndex] = Time.time;
                        battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    }
                    else
                    {
                        battleVewer.charaSprite[targetIndex].SkillMissTextShow();
                    }
                }
                else
                {
                    // Area mode for an enemy caster. Each living player rolls once for both
                    // debuffs.
                    if (enemyFlg)
                    {
                        for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                        {
                            if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                            {
                                battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                                successRand = Random.Range(0, 10000);

                                if (skillPar > successRand)
                                {
                                    if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                    {
                                        ChaeckDamage(attakerIndex, i, attakerSkillID);
                                    }
                                    GlobalParam.downState[i, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.downState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                                    GlobalParam.agiDownState[i, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                    GlobalParam.agiDownState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];

                                    GlobalParam.downATKStateTime[i] = Time.time;
                                    GlobalParam.downSPDStateTime[i] = Time.time;
                                    battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                                }
                                else
                                {
                                    battleVewer.charaSprite[i].SkillMissTextShow();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Area mode for a player caster over the living enemy rows.
                        for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                        {
                            int targetTopNum = i + GlobalParam.playerPartyNum;
                            if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] <= 0)
                            {
                                continue;
                            }

                            battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                            successRand = Random.Range(0, 10000);
                            if (skillPar > successRand)
                            {
                                if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                                {
                                    ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                                }
                                GlobalParam.downState[targetTopNum, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.downState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.agiDownState[targetTopNum, GlobalParam.valuePar] = healDatas[(int)GlobalParam.healData.healValue];
                                GlobalParam.agiDownState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                                GlobalParam.downATKStateTime[targetTopNum] = Time.time;
                                GlobalParam.downSPDStateTime[targetTopNum] = Time.time;
                                battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                            }
                            else
                            {
                                battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                            }
                        }
                    }
                }
                break;
        }

        // The skill text is shown once per use, after every effect has been requested, and only
        // when act is true.
        if (act)
        {
            // Types with no case still reach this line, because act starts true.
            battleVewer.ShowSkillText(attakerIndex, attakerSkillID);            
        }
        // The return value matches the text decision. false means a heal type found nobody to
        // heal.
        return act;
    }

    /// <summary>
    /// 追加ダメージの処理
    /// </summary>
    /// <param name="attakerIndex">攻撃キャラクターのインデックス</param>
    /// <param name="targetIndex">技を受けるキャラクターのインデックス</param>
    /// <param name="attakerSkillID">攻撃技のインデックス</param>
    static void ChaeckDamage(int attakerIndex,int targetIndex,int attakerSkillID)
    {
        // Extra damage sized by column 9 instead of column 1. A column 9 of 0 or less does
        // nothing, so a call for a skill without extra damage shows nothing.
        if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
        {
            // Calls DamageSet afresh, separately from any damage its caller computed.
            int damage = BattleFanction.DamageSet(attakerIndex, targetIndex,true);
            // A base of 120 with column 9 of 50 and bonus 0 gives 60. A bonus of 20 adds
            // 120*1000/10000 = 12, giving 72.
            damage = (damage * SkillData.SkillDatas[attakerSkillID, 9]) / 100 + (damage * (SkillData.SkillDatas[attakerSkillID, 9] * GlobalParam.skillPowerBunas[attakerIndex])) / 10000;
            // A negative result becomes 1, and 0 stays 0.
            if(damage < 0)
            {
                damage = 1;
            }

            // -1 goes in the effect-id position, where the main damage calls pass column 5.
            battleVewer.ShowDamageEffect(targetIndex, -1, damage);
        }
    }

    /// <summary>
    /// Returns the row a heal skill should target, or -1 when none qualifies, depending on column
    /// 3. Mode 2 picks the lowest-HP living ally among those below 70 percent of max HP. Mode 3
    /// reports some living ally below that threshold. Mode 4 picks the caster if it is alive and
    /// below it. Other modes return -1. Allies are the enemy rows when enemyFLg is true.
    /// </summary>
    static int CheckHealTarget(int attakerIndex,int attakerSkillID,bool enemyFLg)
    {
        int targetIndex = -1;
        // Mode 2: weakest wounded ally.
        if (SkillData.SkillDatas[attakerSkillID, 3] == 2)
        {
            // lowHP holds the lowest HP found so far. Because a living candidate always has HP above
            // 0, a lowHP of 0 means no candidate has been taken yet, so the first qualifying
            // character is accepted unconditionally.
            int lowHP = 0;
            // An enemy caster's allies are the enemy rows, playerPartyNum onwards.
            if (enemyFLg)
            {
                for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                {
                    int targetTopNum = i + GlobalParam.playerPartyNum;
                    if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0)
                    {
                        // A candidate must be alive and strictly below (int)(hpMax*0.70f), about
                        // 700 for hpMax 1000. Among candidates the lowest HP wins, and ties keep
                        // the earlier row because the comparison is strict.
                        if ((lowHP > GlobalParam.BattleData[targetTopNum, GlobalParam.HP] && GlobalParam.BattleData[targetTopNum, GlobalParam.HP] < (int)(GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax] * 0.70f)) || (lowHP == 0 && GlobalParam.BattleData[targetTopNum, GlobalParam.HP] < (int)(GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax] * 0.70f)))
                        {
                            lowHP = GlobalParam.BattleData[targetTopNum, GlobalParam.HP];
                            targetIndex = targetTopNum;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                {
                    if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                    {
                        // Worked case for three players at 650/1000, 300/500 and 800/1000. Row 0
                        // is taken at 650. Row 1 has 300, which is under 650 and under about 350,
                        // so it replaces row 0. Row 2 is over its threshold, so row 1 is returned.
                        if ((lowHP > GlobalParam.BattleData[i, GlobalParam.HP] && GlobalParam.BattleData[i, GlobalParam.HP] < (int)(GlobalParam.BattleData[i, GlobalParam.hpMax] * 0.70f)) || (lowHP == 0 && GlobalParam.BattleData[i, GlobalParam.HP] < (int)(GlobalParam.BattleData[i, GlobalParam.hpMax] * 0.70f)))
                        {
                            lowHP = GlobalParam.BattleData[i, GlobalParam.HP];
                            targetIndex = i;
                        }
                    }
                }
            }
        }
        else if (SkillData.SkillDatas[attakerSkillID, 3] == 3)
        {
            // Mode 3 only needs some qualifying row, since CheckSkills uses the result just to
            // decide whether to heal the whole side. The enemy loop stops at the first match.
            if (enemyFLg)
            {
                for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                {
                    int targetTopNum = i + GlobalParam.playerPartyNum;
                    if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] > 0 && GlobalParam.BattleData[targetTopNum, GlobalParam.HP] < (int)(GlobalParam.BattleData[targetTopNum, GlobalParam.hpMax] * 0.70f))
                    {
                        targetIndex = targetTopNum;
                        break;
                    }
                }
            }
            else
            {
                // The player loop does not stop early, so it returns the last qualifying row.
                // Either way the result is not -1 when someone qualifies.
                for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                {
                    if (GlobalParam.BattleData[i, GlobalParam.HP] > 0 && GlobalParam.BattleData[i, GlobalParam.HP] < (int)(GlobalParam.BattleData[i, GlobalParam.hpMax] * 0.70f))
                    {
                        targetIndex = i;
                    }
                }
            }
        }
        else if (SkillData.SkillDatas[attakerSkillID, 3] == 4)
        {
            // Self mode needs the caster alive and below about 70 percent of max HP. An unhurt
            // caster yields -1.
            if (GlobalParam.BattleData[attakerIndex, GlobalParam.HP] > 0 && GlobalParam.BattleData[attakerIndex, GlobalParam.HP] < (int)(GlobalParam.BattleData[attakerIndex, GlobalParam.hpMax] * 0.70f))
            {
                targetIndex = attakerIndex;
            }
        }

        // Stays -1 when no branch assigned a row.
        return targetIndex;
    }


    /// <summary>
    /// Applies the single-slot status used by types 12 to 15, either to one target or to every
    /// living opponent. The state number goes into the value entry, column 1 into times and column
    /// 7 into turns, so a new status replaces whatever status the row held.
    /// </summary>
    static void OtherStateAttack(int attakerIndex,int attakerSkillID,bool enemyFlg,int skillPar,int successRand,int stateNum)
    {
        // Mode 0 is one target, and any other mode hits every living opponent, as in the debuff
        // skills.
        if (SkillData.SkillDatas[attakerSkillID, 3] == 0)
        {
            // The target comes from TargetChoice for the caster's side.
            int targetIndex = BattleFanction.TargetChoice(enemyFlg);
            // Extra damage and its effect land before the roll, so they happen even when the
            // status misses.
            if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
            {
                ChaeckDamage(attakerIndex, targetIndex, attakerSkillID);
                battleVewer.ShowEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5]);
            }


            // successRand is the caller's roll, reused here for the single target.
            if (skillPar > successRand)
            {
                // The state number passed by the caller identifies which status this is.
                GlobalParam.otherState[targetIndex, GlobalParam.valuePar] = stateNum;
                // Column 1 feeds the times entry here, whereas buffs and debuffs use column 1 as
                // their size.
                GlobalParam.otherState[targetIndex, GlobalParam.times] = SkillData.SkillDatas[attakerSkillID, 1];
                GlobalParam.otherState[targetIndex, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                GlobalParam.otherStateTime[targetIndex] = Time.time;
                battleVewer.ShowSkillEffect(targetIndex, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
            }
            else
            {
                battleVewer.charaSprite[targetIndex].SkillMissTextShow();
            }
        }
        else
        {
            // An enemy caster sweeps the living player rows.
            if (enemyFlg)
            {
                for (int i = 0; i < GlobalParam.playerPartyNum; i++)
                {
                    if (GlobalParam.BattleData[i, GlobalParam.HP] > 0)
                    {
                        battleVewer.ShowEffect(i, SkillData.SkillDatas[attakerSkillID, 5]);
                        // Area mode replaces the passed roll with a fresh one for each target.
                        successRand = Random.Range(0, 10000);

                        if (skillPar > successRand)
                        {
                            if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                            {
                                ChaeckDamage(attakerIndex, i, attakerSkillID);
                            }
                            // Each hit target gets the same state number, times count and turn
                            // count.
                            GlobalParam.otherState[i, GlobalParam.valuePar] = stateNum;
                            GlobalParam.otherState[i, GlobalParam.times] = SkillData.SkillDatas[attakerSkillID, 1];
                            GlobalParam.otherState[i, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                            GlobalParam.otherStateTime[i] = Time.time;
                            battleVewer.ShowSkillEffect(i, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                        }
                        else
                        {
                            battleVewer.charaSprite[i].SkillMissTextShow();
                        }
                    }
                }
            }
            else
            {
                // As with the debuff skills, defeated enemy rows are skipped.
                for (int i = 0; i < GlobalParam.enemyPartyNum; i++)
                {
                    int targetTopNum = i + GlobalParam.playerPartyNum;
                    if (GlobalParam.BattleData[targetTopNum, GlobalParam.HP] <= 0)
                    {
                        continue;
                    }

                    // The effect plays before the roll, so a miss still shows the animation and
                    // then the miss text.
                    battleVewer.ShowEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5]);
                    successRand = Random.Range(0, 10000);
                    if (skillPar > successRand)
                    {
                        if (SkillData.SkillDatas[attakerSkillID, 9] > 0)
                        {
                            ChaeckDamage(attakerIndex, targetTopNum, attakerSkillID);
                        }
                        // Overwrites any earlier status on that enemy and restarts its start time.
                        GlobalParam.otherState[targetTopNum, GlobalParam.valuePar] = stateNum;
                        GlobalParam.otherState[targetTopNum, GlobalParam.times] = SkillData.SkillDatas[attakerSkillID, 1];
                        GlobalParam.otherState[targetTopNum, GlobalParam.turnPar] = SkillData.SkillDatas[attakerSkillID, 7];
                        GlobalParam.otherStateTime[targetTopNum] = Time.time;
                        battleVewer.ShowSkillEffect(targetTopNum, SkillData.SkillDatas[attakerSkillID, 5], SkillData.SkillDatas[attakerSkillID, 0], attakerSkillID);
                    }
                    else
                    {
                        battleVewer.charaSprite[targetTopNum].SkillMissTextShow();
                    }
                }
            }
        }
    }

}
