using UnityEngine;

/// <summary>
/// Named columns of GlobalParam.BattleData.
/// </summary>
public class BattleDataGlobalParam : MonoBehaviour
{
	public enum Param
	{
		CURRENT_HP = 3,	//現在HP
		MAX_HP = 12,	//最大HP
	}
}
