/*
 * Decides which items the list shows and builds the visible plates for them. CallShopItemWindow
 * filters the items into GetState.haveItemDataList and decides whether an equipped-item plate
 * leads. InstanceList then clears the old plates, scrolls the grid back to its first position and
 * creates up to skipCount plates. Each plate gets its position index, its list index and the ids
 * it needs, and after that ItemPlate takes over the scrolling. Subclasses reuse InstanceList with
 * their own list.
 */
using UnityEngine;

/// <summary>
/// アイテムリスト。売却（倉庫）と装備枠の選択で使う。表示するアイテムを GetState.haveItemDataList に入れ、
/// ItemPlate を最大7枚並べる（スクロールで ItemPlate が自分で入れ替わる）。
/// </summary>
public class ItemWindowControoler : MonoBehaviour {
	public GameObject generatePlate;
	public GameObject gridObj;
	public GameObject startPlate;
	public UnitDetealWindow unitDetealWindow;
	public int itemPos = -1;			//装備枠　倉庫は-1
	public int unitIndex;				//パーティのインデックス

	private float plateMargin = 0.355f;
	private int skipCount = 7;
	private Vector3 defaltVec;
	private bool instanceFlg = false;

	/// <summary>
	/// storageFlg が true なら所持アイテム全部（倉庫）、false なら itemPos の枠に装備できる所持アイテム（枠0は武器、他は武器以外）。
	/// </summary>
	public void CallShopItemWindow(int tabNum, bool storageFlg, int type, bool newFlg){
		if(storageFlg){
			itemPos = -1;
		}
		GetState.haveItemDataList.Clear();
		for(int i = 0; i < ItemData.ItemDatas.GetLength(0); i++){
			// Slot 0 lists owned items whose column 6 is below 7, and the other slots list those
			// at 7 or above. An itemPos of −1 without storageFlg also takes the 7-or-above items.
			if(PlayerPrefs.GetInt("HaveItem" + i) > 0 && (storageFlg || (ItemData.ItemDatas[i, 6] < 7) == (itemPos == 0))){
				GetState.haveItemDataList.Add(new DropItemDataList(i, 0));
			}
		}
		// 装備中の枠なら先頭は外すプレート
		int mainIndex = 0;
		// The lead plate appears only when the slot holds an item. An empty slot (−1) gets no
		// plate to unequip.
		if(itemPos != -1 && PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos) != -1){
			mainIndex = 1;
		}
		InstanceList(mainIndex, type, newFlg, false);
	}

	/// <summary>
	/// プレートを作り直す。先頭 mainIndex 枚は装備中のアイテム、その後はリストの順。
	/// </summary>
	protected void InstanceList(int mainIndex, int type, bool newFlg, bool corectionFlg){
		DellListPlate();
		// スクロールしたリストも先頭から
		if(!instanceFlg){
			defaltVec = gridObj.transform.position;
			instanceFlg = true;
		}else{
			gridObj.transform.position = defaltVec;
		}

		// For example, with mainIndex 1 and 3 listed items, plates 0 to 3 are built. With 10 items
		// the loop stops at 7 plates.
		for(int i = 0; i < skipCount && i - mainIndex < GetState.haveItemDataList.Count; i++){
			GameObject plate = (GameObject)Instantiate(generatePlate);
			plate.transform.parent = gridObj.transform;
			plate.transform.localScale = new Vector3(1, 1, 1);
			plate.transform.position = new Vector3(startPlate.transform.position.x, startPlate.transform.position.y - plateMargin * i, startPlate.transform.position.z);
			ItemPlate itemPlate = plate.GetComponent<ItemPlate>();
			itemPlate.buttonObj.name = gridObj.name + "Button" + i;
			if(itemPlate.itemRockMark != null){
				itemPlate.itemRockMark.name = gridObj.name + "Protect" + i;
			}
			itemPlate.posIndex = i;
			// The lead plate and the first listed item both get itemIndex 0.
			itemPlate.itemIndex = i < mainIndex ? 0 : i - mainIndex;
			itemPlate.startPlate = startPlate;
			itemPlate.unitDetealWindow = unitDetealWindow;
			itemPlate.corectionFlg = corectionFlg;
			int id = i < mainIndex ? PlayerPrefs.GetInt("UnitItem" + unitIndex + "_" + itemPos) : GetState.haveItemDataList[i - mainIndex].ID;
			itemPlate.InstancePlate(id, newFlg, type, itemPos, unitIndex);
			plate.SendMessage("StartCorutin");
		}
	}

	protected void DellListPlate(){
		foreach(ItemPlate child in gridObj.GetComponentsInChildren<ItemPlate>()){
			Destroy(child.gameObject);
		}
	}
}
