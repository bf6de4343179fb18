/*
 * Holds an item ID with its Par value, plus two static comparers that order lists by ID alone.
 */
using UnityEngine;

public class DropItemDataList{

	public int ID;
	public int Par;

	public DropItemDataList(int ID,int Par) {
		this.ID = ID;
		this.Par = Par;
	}

	/// <summary>
	/// Nulls sort before every entry and two nulls tie; IDs 3 and 7 give a negative result, so 3
	/// comes first.
	/// </summary>
	public static int CompareIDAsc(DropItemDataList a, DropItemDataList b)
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
	public static int CompareIDDesc(DropItemDataList a, DropItemDataList b)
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
