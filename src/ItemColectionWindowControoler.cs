/*
 * Fills the shared list with every item row, owned or not, resets itemPos to −1 and builds the
 * plates with no equipped lead plate and the correction flag on.
 */
using UnityEngine;

/// <summary>
/// アイテム図鑑。未入手も含めた全アイテムを ItemWindowControoler と同じプレート（プロテクトマークなし）で並べる（ボタンなし、出現フロア付き）。
/// </summary>
public class ItemColectionWindowControoler : ItemWindowControoler {

	public void CallShopItemWindow(int tabNum){
		itemPos = -1;
		GetState.haveItemDataList.Clear();
		for(int i = 0; i < ItemData.ItemDatas.GetLength(0); i++){
			GetState.haveItemDataList.Add(new DropItemDataList(i, 0));
		}
		// タイプ5はボタンを隠す
		InstanceList(0, 5, false, true);
	}
}
