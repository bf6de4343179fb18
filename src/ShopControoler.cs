using UnityEngine;

/// <summary>
/// アイテムの売却。MainControoler のオブジェクトに付ける。
/// </summary>
public class ShopControoler : MonoBehaviour {
	public ItemWindowControoler itemWindow;

	/// <summary>
	/// 1個を売値（ItemDatas 列2）で売る。最後の1個ならリストを作り直す。
	/// </summary>
	public void ItemSell(int itemID, bool last){
		PlayerPrefs.SetInt("HaveItem" + itemID, PlayerPrefs.GetInt("HaveItem" + itemID) - 1);
		GlobalParam.haveGold += ItemData.ItemDatas[itemID, 2];
		if(last){
			itemWindow.CallShopItemWindow(0, true, 2, false);
		}
	}
}
