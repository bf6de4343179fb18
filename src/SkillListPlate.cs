/*
 * Fills and recycles one row of a scrolling skill list for a party member's skill slot.
 * InstancePlate shows the skill's name, compatible units, description and cooldown, and sets the
 * button to remove, equip or disabled. DisideButton stores the choice in PlayerPrefs,
 * GlobalParam.BattleData and the battle view, then has SkillListWindowControoler refresh and
 * close. A polling coroutine moves an off-screen row six slots and refills it from
 * GetState.HaveSkillDataList.
 */
using UnityEngine;
using System.Collections;

public class SkillListPlate : MonoBehaviour {

    public UILabel itemNameLabel;
    public UILabel skillTextLabel;
    public UISprite itemIcon;
    public UILabel costLabel;
    public SkillListWindowControoler skillListWindowControoler;
    public UIButton buttonObj;
    public UILabel buttonText;
    public UILabel quiteUnitLabel;
    public Color[] buttonColor;
    /// <summary>
    /// Skill slot being edited; -1 skips the equipped-skill check in InstancePlate.
    /// </summary>
    private int skillPos;
    private int skillID;
    private int index;
    /// <summary>
    /// True when this row shows the skill already in the slot, so the button removes it instead of
    /// equipping.
    /// </summary>
    private bool quiteFlg;
    /// <summary>
    /// Position of the shown skill in GetState.HaveSkillDataList.
    /// </summary>
    public int itemIndex;
    /// <summary>
    /// Visual slot of the row; its y is startPlate's y minus plateMargin times this value.
    /// </summary>
    public int posIndex;

    private float upDateTime = 0.02f;
    private float plateMargin = 0.56f;
    /// <summary>
    /// Rows jump this many slots when recycled.
    /// </summary>
    private int skipCount = 6;
    public GameObject startPlate;
    private bool _isRendered;

    public void InstancePlate(int ID ,int _skillPos, int _index)
    {
        skillID = ID;
        skillPos = _skillPos;
        index = _index;
        bool canEquipFlg = false;
        quiteUnitLabel.text = string.Empty;
        if (skillPos != -1)
        {
            if (posIndex == 0)
            {
                // The key "skill{index}_{skillPos}" holds the equipped skill ID, or -1 when the
                // slot is empty. Only the row at visual slot 0 shows the equipped skill, replacing
                // the ID passed in.
                if (PlayerPrefs.GetInt("skill" + index + "_" + skillPos) != -1)
                {
                    quiteFlg = true;
                    skillID = PlayerPrefs.GetInt("skill" + index + "_" + skillPos);
                }
                else
                {
                    quiteFlg = false;
                }
            }
            else
            {
                quiteFlg = false;
            }
        }

        if (SkillData.SkillQiteUnit[skillID, index] == 1)
        {
            canEquipFlg = true;
        }

        if (GlobalParam.langage == 0)
        {
            itemNameLabel.text = SkillData.SkillNameJp[skillID];
            // Every unit column marked 1 adds its name, concatenated without a separator.
            for (int i = 0; i < SkillData.SkillQiteUnit.GetLength(1); i++)
            {
                if (SkillData.SkillQiteUnit[skillID, i] == 1)
                {
                    quiteUnitLabel.text += SkillData.QuiteUnitNameJP[i];
                }
            }

            // Removal takes precedence, then equip if the unit can use the skill, else a disabled
            // label.
            if (quiteFlg)
            {
                buttonText.text = "外す";
            }
            else if (canEquipFlg)
            {
                buttonText.text = "装備";
            }
            else
            {
                buttonText.text = "装備不可";
            }

            skillTextLabel.text = SkillDetealWindow.SkillTextShowJP(skillID, index);
            // Cooldown is column 2 reduced by the member's percent. For example, 10 with
            // coolDownTime 20 gives 10 - 200/100 = 8, shown as "8秒".
            costLabel.text = SkillData.SkillDatas[skillID, 2] - (SkillData.SkillDatas[skillID, 2] * GlobalParam.coolDownTime[index]) / 100f + "秒";
        }
        else
        {
            itemNameLabel.text = SkillData.SkillNameEn[skillID];
            for (int i = 0; i < SkillData.SkillQiteUnit.GetLength(1); i++)
            {
                if (SkillData.SkillQiteUnit[skillID, i] == 1)
                {
                    quiteUnitLabel.text += SkillData.QuiteUnitNameEn[i];
                }
            }
            if (quiteFlg)
            {
                buttonText.text = "Unlock";
            }
            else if (canEquipFlg)
            {
                buttonText.text = "Add";
            }
            else
            {
                buttonText.text = "Cannot add";
            }
            skillTextLabel.text = SkillDetealWindow.SkillTextShowEn(skillID, index);
            costLabel.text = SkillData.SkillDatas[skillID, 2] - (SkillData.SkillDatas[skillID, 2] * GlobalParam.coolDownTime[index]) / 100f + "sec.";
        }

        // buttonColor needs at least four entries: 0 and 1 for an active button, 2 and 3 for a
        // disabled one.
        if (canEquipFlg)
        {
            buttonObj.enabled = true;
            buttonObj.defaultColor = buttonColor[0];
            buttonText.color = buttonColor[1];
        }
        else
        {
            buttonObj.enabled = false;
            buttonObj.defaultColor = buttonColor[2];
            buttonText.color = buttonColor[3];
        }
        int iconNum = SkillData.SkillDatas[skillID, 0];
        // The icon is chosen by effect type, not by skill ID.
        itemIcon.spriteName = "skill_Icon_" + iconNum.ToString();

    }

    public void DisideButton()
    {
        if (quiteFlg == false)
        {
            // The old slot content is read before the slot is overwritten so that skill can be
            // returned to the stock.
            int beforeSkillID = PlayerPrefs.GetInt("skill" + index + "_" + skillPos);
            if (beforeSkillID != -1)
            {
                //スキル外してあげる
                PlayerPrefs.SetInt("HaveSkill" + beforeSkillID, 1);
            }
            // Stock count for the chosen skill, one lower now that it is equipped.
            int haveSkillCount = PlayerPrefs.GetInt("HaveSkill" + skillID) - 1;
            PlayerPrefs.SetInt("skill" + index + "_" + skillPos, skillID);
            PlayerPrefs.SetInt("HaveSkill" + skillID, haveSkillCount);

            // Skill slots start at column 7 of the member's BattleData row.
            GlobalParam.BattleData[index, 7 + skillPos] = skillID;
            BattleViwe viwe = GameObject.FindWithTag("BattleControoler").GetComponent<BattleViwe>();
            viwe.charaSprite[index].SkillCollDownFlg(skillPos);
            
        }
        else
        {
            int beforeSkillID = PlayerPrefs.GetInt("skill" + index + "_" + skillPos);
            PlayerPrefs.SetInt("skill" + index + "_" + skillPos, -1);
            PlayerPrefs.SetInt("HaveSkill" + beforeSkillID, 1);
            GlobalParam.BattleData[index, 7 + skillPos] = -1;
            GetState.GetHaveSkillData(index, true);
        }
        // The sound plays before the list is refreshed and closed.
        skillListWindowControoler.soundController.SoundPlay(8);
        skillListWindowControoler.SkillReflesh();
        skillListWindowControoler.CloseSkillList();
    }

    void OnWillRenderObject()
    {
        // Only the main camera counts. A row seen by any other camera is still treated as
        // off-screen.
        if (Camera.current.tag == "MainCamera")
            _isRendered = true;
    }

    void StartCorutin()
    {
        // The coroutine starts after a 0.01 s delay.
        this.Invoke("StartCorutinGo", 0.01f);
    }

    void StartCorutinGo()
    {
        // Started by name, so it can also be stopped by the name "UpdateFanction".
        this.StartCoroutine("UpdateFanction");
    }

    IEnumerator UpdateFanction()
    {
        while (true)
        {
            // A row is only recycled if the main camera did not draw it since the last tick.
            if (_isRendered == false)
            {

                //ビューの限界値より小さくなったら
                if (this.gameObject.transform.position.y >= 1.6f)
                {
                    // When row 0 holds the equipped skill, list items sit one slot lower than
                    // their index. Jumping six slots therefore advances the item index by only
                    // five.
                    if (posIndex == 0 && PlayerPrefs.GetInt("skill" + index + "_" + skillPos) != -1)
                    {
                        if (itemIndex + skipCount - 1 < GetState.HaveSkillDataList.Count)
                        {
                            //先頭以外に装備の欄のタグを張る
                            itemIndex += skipCount - 1;
                            posIndex += skipCount;
                            // The position is rebuilt from startPlate, so at posIndex 6 the row
                            // sits 6 × 0.56 = 3.36 units below it.
                            this.gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - (plateMargin * posIndex), startPlate.transform.position.z);
                            InstancePlate(GetState.HaveSkillDataList[itemIndex].ID, skillPos, index);
                        }
                    }
                    else
                    {
                        if (itemIndex + skipCount < GetState.HaveSkillDataList.Count)
                        {
                            itemIndex += skipCount;
                            posIndex += skipCount;
                            this.gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - (plateMargin * posIndex), startPlate.transform.position.z);
                            InstancePlate(GetState.HaveSkillDataList[itemIndex].ID, skillPos, index);
                        }
                    }
                }//ビューの限界値より大きくなったら
                else if (this.gameObject.transform.position.y < -1.8f && itemIndex <= GetState.HaveSkillDataList.Count)
                {
                    if (itemIndex - skipCount >= 0)
                    {
                            itemIndex -= skipCount;
                            posIndex -= skipCount;
                            this.gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - (plateMargin * posIndex), startPlate.transform.position.z);
                            skillID = GetState.HaveSkillDataList[itemIndex].ID;
                            InstancePlate(GetState.HaveSkillDataList[itemIndex].ID, skillPos, index);
                    }
                    else if(itemIndex - skipCount == -1 && posIndex == skipCount)
                    {
                        posIndex -= skipCount;
                        itemIndex = 0;
                        this.gameObject.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - (plateMargin * posIndex), startPlate.transform.position.z);
                        InstancePlate(GetState.HaveSkillDataList[itemIndex].ID, skillPos, index);
                    }
                }
            }
            // Cleared each tick so the next check only sees renders from this interval.
            _isRendered = false;
            yield return new WaitForSeconds(upDateTime);
        }
    }
}
