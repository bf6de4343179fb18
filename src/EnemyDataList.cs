/*
 * Holds an enemy ID with its par and rank values, plus two static comparers that order lists by ID
 * alone.
 */
using UnityEngine;

public class EnemyDataList{

	public int ID;
	public int par;
	public int rank;

	public EnemyDataList(int ID,int par,int rank) {
		this.ID = ID;
		this.par = par;
		this.rank = rank;
	}

	/// <summary>
	/// Nulls sort before every entry and two nulls tie; rank and par play no part in the order.
	/// </summary>
	public static int CompareIDAsc(EnemyDataList a, EnemyDataList b)
	{
		// 送られてきたデータが null の際の処理。
		if (a == null)
		{
			if (b == null)
				return 0;
			return -1;
		}
		if (b == null)
			return 1;
		
		// 比較
		return a.ID.CompareTo(b.ID) ;
	}
	
	/// <summary>
	/// Mirror of CompareIDAsc: nulls sort last and higher IDs come first.
	/// </summary>
	public static int CompareIDDesc(EnemyDataList a, EnemyDataList b)
	{
		// 送られてきたデータが null の際の処理。
		if (a == null)
		{
			if (b == null)
				return 0;
			return 1;
		}
		if (b == null)
			return -1;

		// 比較
		return b.ID.CompareTo(a.ID) ;
	}
}
