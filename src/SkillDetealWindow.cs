/*
 * Builds the skill description shown to the player, in Japanese or English, from one row of
 * SkillData.SkillDatas. Column 3 picks the target phrase and column 0 picks the effect type.
 * Columns 1 and 9 hold base magnitudes, each scaled by the party member's entry in
 * GlobalParam.skillPowerBunas, and the English text also quotes column 8 as a chance. Both
 * builders are static and read only shared game data, so list rows call them directly. The
 * component instance itself only provides Close.
 */
using UnityEngine;

/// <summary>
/// The text builders need no instance of this window, so they can be called whether or not the
/// window is open.
/// </summary>
public class SkillDetealWindow : MonoBehaviour {

    /// <summary>
    /// スキルのＩＤを入れると、スキルの説明文を返す
    /// </summary>
    public static string SkillTextShowJP(int skillID, int index)
    {
        // -1 stands for the current party member, so the index is replaced before it is used. Any
        // other value must already be a valid index into GlobalParam.skillPowerBunas.
        if (index == -1)
        {
            index = GlobalParam.playerPartyNum;
        }
        // Starting empty means a target code outside 0–4 adds no target phrase. An effect type
        // with no case below then returns just the target phrase, or nothing.
        string text = string.Empty;
        // Column 3 is the target code: 0 one enemy, 1 all enemies, 2 one ally, 3 all allies, 4 the
        // user. Each effect case below appends its Japanese sentence straight after this noun,
        // starting with a particle such as に or の.
        switch (SkillData.SkillDatas[skillID, 3])
        {
            case 0:
                text = "敵単体";
                break;
            case 1:
                text = "敵全体";
                break;
            case 2:
                text = "味方一人";
                break;
            case 3:
                text = "味方全員";
                break;
            case 4:
                text = "自分";
                break;
        }

        // Both stay at zero unless the chosen effect case overwrites them. Each case only prints
        // the values it computed itself.
        float damageRate = 0;
        int effectPar = 0;

        // Column 0 is the effect type. Codes with no case here, such as 1, 3 or 10, leave only the
        // target phrase.
        switch (SkillData.SkillDatas[skillID, 0])
        {
            case 0:
                // Plain damage takes its percent from column 1, and the bonus adds a further
                // percent of that percent. With column 1 = 150 and a bonus of 20, the rate is
                // 150/100 + 150*20/10000 = 1.5 + 0.3, so the text reads 1.8 times.
                damageRate = SkillData.SkillDatas[skillID, 1] / 100f + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 10000f;
                text += "に通常攻撃の" + damageRate + "倍のダメージを与える";
                break;
            case 2:
                // Effect size is column 1 raised by the bonus percent, then truncated by the int
                // cast. With column 1 = 25 and a bonus of 10, the value is 25 + 250/100 = 27.5,
                // shown as 27%.
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "のHPを" + effectPar + "%回復する";
                break;
            // Same scaling as healing, used here for a raised attack stat.
            case 4:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "の攻撃力を" + effectPar + "%上昇させる";
                break;
            case 5:
                // Damage-plus-debuff types take the damage percent from column 9 and the debuff
                // size from column 1. Both are scaled by the same bonus, and cases 7, 8, 25 and 27
                // repeat this pair of formulas.
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // A positive column 9 means the skill also deals damage, so the sentence names the
                // multiplier. Zero or less describes only the debuff, and the computed damageRate
                // goes unused.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で攻撃力を" + effectPar + "%減少させる";
                }
                else
                {
                    text += "の攻撃力を確率で" + effectPar + "%減少させる";
                }
                break;
            // Defense raise, same scaling as case 4.
            case 6:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "の防御力を" + effectPar + "%上昇させる";
                break;
            // Defense debuff, split on column 9 the same way as case 5.
            case 7:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で防御力を" + effectPar + "%減少させる";
                }
                else
                {
                    text += "の防御力を確率で" + effectPar + "%減少させる";
                }
                break;
            // Lowers both attack and defense by one shared effectPar.
            case 8:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で攻撃力と防御力を" + effectPar + "%減少させる";
                }
                else
                {
                    text += "の攻撃力と防御力を確率で" + effectPar + "%減少させる";
                }
                break;
            // Drain: the damage comes from column 9, and column 1, scaled, is the share of that
            // damage shown as restored to the user's HP.
            case 9:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "に通常攻撃の" + damageRate + "倍のダメージを与え、その" + effectPar + "%分、自分のHPを回復する";
                break;
            // Multi-hit: the multiplier uses column 9, while column 1 is the number of hits and is
            // printed without scaling.
            case 11:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // Assigned rather than appended, so this sentence carries no target phrase.
                text = "通常攻撃の" + damageRate + "倍のダメージを" + SkillData.SkillDatas[skillID, 1] + "回与える";
                break;
            // Status types 12–15 and 18 compute only damageRate, since they have no size to scale.
            // The Japanese text names no chance value for them.
            case 12:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // As in the debuff cases, a positive column 9 adds the damage clause and otherwise
                // only the status effect is described.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で麻痺させる";
                }
                else
                {
                    text += "を確率で麻痺させる";
                }
                break;
            case 13:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で混乱させる";
                }
                else
                {
                    text += "を確率で混乱させる";
                }
                break;
            case 14:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率でスキルを封印する";
                }
                else
                {
                    text += "のスキルを確率で封印する";
                }
                break;
            case 15:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で毒状態にする";
                }
                else
                {
                    text += "を確率で毒状態にする";
                }
                break;
            case 18:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率でスタン状態にする";
                }
                else
                {
                    text += "を確率でスタン状態にする";
                }
                break;
            // Heal plus status cure: the same healing percent as case 2 with an extra clause.
            case 20:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "のHPを" + effectPar + "%回復し、状態異常を治す";
                break;
            // Attack speed raise, scaled from column 1 like the other buffs.
            case 23:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "の攻撃速度を" + effectPar + "%速くする";
                break;
            // One effectPar is shown for both the attack and defense raise.
            case 24:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "の攻撃力と防御力を" + effectPar + "%上昇させる";
                break;
            // Attack speed debuff, with the damage clause only when column 9 is positive.
            case 25:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で攻撃速度を" + effectPar + "%遅くする";
                }
                else
                {
                    text += "の攻撃速度を確率で" + effectPar + "%遅くする";
                }
                break;
            // Attack and speed rise by the same scaled percent, so effectPar is printed twice.
            case 26:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                text += "の攻撃力を" + effectPar + "%上昇させ、攻撃速度を" + effectPar + "%速くする";
                break;
            // Combined attack and speed debuff. Both clauses use the same effectPar.
            case 27:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text += "に通常攻撃の" + damageRate + "倍のダメージを与え、確率で攻撃力を" + effectPar + "%減少させ、攻撃速度を" + effectPar + "%遅くする";
                }
                else
                {
                    text += "の攻撃力を" + effectPar + "%減少させ、攻撃速度を" + effectPar + "%遅くする";
                }
                break;

        }
        // Returns whatever was built; it is never null, since text starts as string.Empty.
        return text;
    }

    /// <summary>
    /// English counterpart of SkillTextShowJP, with the same -1 fallback and the same scaling
    /// formulas. Here the target phrase is usually inserted mid-sentence or replaced outright.
    /// Chance-based effects also print column 8 divided by 100 as a percentage.
    /// </summary>
    public static string SkillTextShowEn(int skillID, int index)
    {
        if (index == -1)
        {
            index = GlobalParam.playerPartyNum;
        }
        string text = string.Empty;
        // The enemy phrases have spaces on both sides because they are inserted between "Attack
        // damage inflicted on" and "increases by". The ally phrases end in a possessive and a
        // space because cases 23, 24 and 26 append the stat wording straight after them.
        switch (SkillData.SkillDatas[skillID, 3])
        {
            case 0:
                text = " a single enemy ";
                break;
            case 1:
                text = " the entire enemy ";
                break;
            case 2:
                text = "Single ally's ";
                break;
            case 3:
                text = "All the allies' ";
                break;
            case 4:
                text = "One's ";
                break;
        }
        float damageRate = 0;
        int effectPar = 0;
        switch (SkillData.SkillDatas[skillID, 0])
        {
            case 0:
                damageRate = SkillData.SkillDatas[skillID, 1] / 100f + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // The target phrase lands mid-sentence. For example, target 0 with a rate of 1.8
                // gives "Attack damage inflicted on a single enemy increases by 1.8x."
                text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x.";
                break;
            case 2:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Healing rebuilds its subject from the target code. For targets 0 and 1 no inner
                // case matches, so the earlier target phrase stays in front of the percent.
                switch (SkillData.SkillDatas[skillID, 3])
                {
                    case 2:
                        text = "Single ally's HP is restored to ";
                        break;
                    case 3:
                        text = "All the allies' HP are restored to ";
                        break;
                    case 4:
                        text = "One's HP is restored to ";
                        break;
                }
                // For example, target 3 with effectPar 36 gives "All the allies' HP are restored
                // to 36%."
                text = text + effectPar + "%.";
                break;
            case 4:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Attack buff wording is chosen per ally target, like the healing case.
                switch (SkillData.SkillDatas[skillID, 3])
                {
                    case 2:
                        text = "Single ally's attack power increases by ";
                        break;
                    case 3:
                        text = "All the allies' attack power increases by ";
                        break;
                    case 4:
                        text = "One's attack power increases by ";
                        break;
                }
                text = text + effectPar + "%.";
                break;
            case 5:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    // The chance is column 8 divided by 100, so a stored 3000 prints as a 30%
                    // probability.
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and the attack power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    // Without damage, the sentence supplies its own subject. Target 0 reads as a
                    // single enemy, and any other target code reads as the entire enemy.
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy's attack power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy's attack power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 6:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Defense buff wording, chosen per ally target.
                switch (SkillData.SkillDatas[skillID, 3])
                {
                    case 2:
                        text = "Single ally's defensive power increases by ";
                        break;
                    case 3:
                        text = "All the allies' defensive power increases by ";
                        break;
                    case 4:
                        text = "One's defensive power increases by ";
                        break;
                }
                text = text + effectPar + "%.";
                break;
            case 7:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Same damage-or-not split as case 5, for defense.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and the defensive power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy's defensive power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy's defensive power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 8:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Attack and defense debuff sharing one effectPar and one chance.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and the attack power and defensive power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy's attack power and defensive power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy's attack power and defensive power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 9:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Drain sentence. effectPar is the share of the damage given back as the user's
                // HP.
                text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and the remaining " + effectPar + "% is used to restore one's HP.";
                break;
            case 11:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // The multi-hit sentence names no target. Column 1 is printed unscaled as the hit
                // count.
                text = "Attack damage inflicted is " + damageRate + "x greater than normal damage for " + SkillData.SkillDatas[skillID, 1] + " times.";
                break;
            case 12:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // Status effects print only the multiplier and the column 8 chance, since they
                // have no size.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and it is paralyzed with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy is paralyzed with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy is paralyzed with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 13:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // Confusion, same structure as paralysis.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and it is thrown into confusion with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy is thrown into confusion with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy is thrown into confusion with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 14:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // Skill seal, same structure as paralysis.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and its skills are sealed with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy's skills are sealed with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy's skills are sealed with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 15:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // Poison, same structure as paralysis.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and it is poisoned with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy is poisoned with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy is poisoned with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 18:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                // Stun, same structure as paralysis.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and it is stunned with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy is Stunned with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy is Stunned with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 20:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Heal-and-cure rebuilds its subject the same way as case 2, then adds the cure
                // clause.
                switch (SkillData.SkillDatas[skillID, 3])
                {
                    case 2:
                        text = "Single ally's HP is restored to ";
                        break;
                    case 3:
                        text = "All the allies' HP are restored to ";
                        break;
                    case 4:
                        text = "One's HP is restored to ";
                        break;
                }
                text = text + effectPar + "%, and their abnormal condition is cured.";
                break;
            case 23:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Appended straight after the target phrase, so target 4 with effectPar 36 gives
                // "One's attack speed increases by 36%."
                text += "attack speed increases by " + effectPar + "%.";
                break;
            case 24:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Appended after the target phrase, like case 23.
                text += "attack power and defensive power increase by " + effectPar + "%.";
                break;
            case 25:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // Speed debuff, with the damage clause only when column 9 is positive.
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and the attack speed slows by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy's attack speed slows by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy's attack speed slows by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;
            case 26:
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                // One scaled percent is used for both the attack and the speed raise.
                text += "attack power increases by " + effectPar + "% and attack speed increases by " + effectPar + "%.";
                break;
            case 27:
                damageRate = SkillData.SkillDatas[skillID, 9] / 100f + (SkillData.SkillDatas[skillID, 9] * GlobalParam.skillPowerBunas[index]) / 10000f;
                effectPar = (int)(SkillData.SkillDatas[skillID, 1] + (SkillData.SkillDatas[skillID, 1] * GlobalParam.skillPowerBunas[index]) / 100f);
                if (SkillData.SkillDatas[skillID, 9] > 0)
                {
                    // Speed and attack debuff sharing one effectPar and one chance.
                    text = "Attack damage inflicted on" + text + "increases by " + damageRate + "x, and the attack speed slows by " + effectPar + "% and attack power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                }
                else
                {
                    if (SkillData.SkillDatas[skillID, 3] == 0)
                    {
                        text = "A single enemy's attack speed slows by " + effectPar + "% and attack power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                    else
                    {
                        text = "The entire enemy's attack speed slows by " + effectPar + "% and attack power decrease by " + effectPar + "% with " + SkillData.SkillDatas[skillID, 8] / 100f + "% probability.";
                    }
                }
                break;

        }
        // Never null, since text starts as string.Empty and every branch assigns or appends a
        // string.
        return text;
    }

    /// <summary>
    /// Closing takes both steps: hiding the object alone would leave GlobalParam.WindowOpenFlg set
    /// for any code that reads it.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive(false);
        GlobalParam.WindowOpenFlg = false;
    }
}
