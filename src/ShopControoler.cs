/*
 * Sells one item: it lowers the stored "HaveItem" count by one, adds the given price to
 * GlobalParam.haveGold, and rebuilds the item list through itemWindow when the sold item was the
 * last one.
 */
using UnityEngine;

/// <summary>
/// アイテムの売却。MainControoler のオブジェクトに付ける。
/// </summary>
public class ShopControoler : MonoBehaviour {
	public ItemWindowControoler itemWindow;

	/// <summary>
	/// 1個をプレートに出した売値（ItemDatas 列2、ゴールド系はエリアで上がる）で売る。最後の1個ならリストを作り直す。
	/// </summary>
	public void ItemSell(int itemID, bool last, int price){
		PlayerPrefs.SetInt("HaveItem" + itemID, PlayerPrefs.GetInt("HaveItem" + itemID) - 1);
		GlobalParam.haveGold += price;
		if(last){
			itemWindow.CallShopItemWindow(0, true, 2, false);
		}
	}
}
