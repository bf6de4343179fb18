using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reads and writes what the player owns: the party, items and skills, and a unit's stats with its
/// equipment. Everything is kept in PlayerPrefs.
/// </summary>
public static class GetState
{
	/// <summary>
	/// A skill in the skill list. ItemType is the list tab; every skill is on tab 0.
	/// </summary>
	public class HaveSkillData
	{
		public int ID;
		public int ItemType;
	}

	/// <summary>
	/// The items the open item window shows, in order. The window fills it.
	/// </summary>
	public static List<DropItemDataList> haveItemDataList = new List<DropItemDataList>();

	public static List<HaveSkillData> HaveSkillDataList = new List<HaveSkillData>();

	/// <summary>
	/// One more copy of the item is kept. The key is created at 1, so HasKey means discovered.
	/// </summary>
	public static void SetItemData(int id)
	{
		PlayerPrefs.SetInt("HaveItem" + id, PlayerPrefs.GetInt("HaveItem" + id) + 1);
	}

	/// <summary>
	/// Fills HaveSkillDataList with the owned skills; with all false, only those the hero in party
	/// slot index may equip.
	/// </summary>
	public static void GetHaveSkillData(int index, bool all)
	{
		HaveSkillDataList.Clear();
		for (int i = 0; i < SkillData.SkillDatas.GetLength(0); i++)
		{
			if (PlayerPrefs.GetInt("HaveSkill" + i) > 0 && (all || SkillData.SkillQiteUnit[i, index] == 1))
			{
				HaveSkillData data = new HaveSkillData();
				data.ID = i;
				HaveSkillDataList.Add(data);
			}
		}
	}

	/// <summary>
	/// [0] ATK, [1] DEF, [2] HP, [3] dexterity, [4] attack interval in 1/100 s, for UnitDatas row
	/// unitID at level, with the items of party slot index. Items add a percent of the base to
	/// ATK, DEF and HP, points of dexterity, and take 1/100 s off the interval. With change, itemID
	/// (-1 none) takes slot itemPos.
	/// </summary>
	public static int[] GetUnitParam(bool change, int itemPos, int itemID, int level, bool b5, int unitID, int index)
	{
		int[] param = new int[5];
		int[] bonus = new int[5];
		for (int i = 0; i < 3; i++)
		{
			param[i] = UnitData.UnitDatas[unitID, i] + UnitData.UnitDatas[unitID, i + 4] * (level - 1);
		}
		param[4] = UnitData.UnitDatas[unitID, 10];

		for (int slot = 0; slot < 5; slot++)
		{
			int id = PlayerPrefs.GetInt("UnitItem" + index + "_" + slot);
			if (change && slot == itemPos)
			{
				id = itemID;
			}
			if (id == -1)
			{
				continue;
			}
			// 能力の種類(0,11,14)と値(1,12,15)
			foreach (int c in new int[] { 0, 11, 14 })
			{
				int kind = ItemData.ItemDatas[id, c];
				if (kind >= 0 && kind <= 4)
				{
					bonus[kind] += ItemData.ItemDatas[id, c + 1];
				}
			}
		}

		for (int i = 0; i < 3; i++)
		{
			param[i] += param[i] * bonus[i] / 100;
		}
		param[3] += bonus[3];
		param[4] -= bonus[4];
		return param;
	}

	/// <summary>
	/// The party: a UnitDatas row per slot, -1 for an empty slot. With nothing kept, the first hero
	/// stands alone in slot 0.
	/// </summary>
	public static int[] GetMissionMember()
	{
		int[] member = new int[GlobalParam.playerPartyNum];
		for (int i = 0; i < member.Length; i++)
		{
			if (PlayerPrefs.HasKey("MissionMember" + i))
			{
				member[i] = PlayerPrefs.GetInt("MissionMember" + i);
			}
			else
			{
				member[i] = i == 0 ? 0 : -1;
			}
		}
		return member;
	}

	public static void SetAdventureMenber(int[] member)
	{
		for (int i = 0; i < member.Length; i++)
		{
			PlayerPrefs.SetInt("MissionMember" + i, member[i]);
		}
	}
}
