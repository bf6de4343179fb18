/*
 * Shows an item's icon over a chest: it rises at 0.2 units a second for about half a second, and
 * it is destroyed after 1.5 s unless notDestroyFlg is set.
 */
using UnityEngine;

/// <summary>
/// 宝箱から出てくるアイテムのアイコン。TorejyarBoxが生成の直後にitemID等を入れる
/// </summary>
public class DropItemMove : MonoBehaviour {
	public int itemID;
	public bool dropFlg;
	public bool notDestroyFlg;
	private float moveTime;

	void Start () {
		// The sprite name comes from column 10 of row itemID, so itemID must be set before Start
		// runs.
		GetComponent<UISprite>().spriteName = "items_" + ItemData.ItemDatas[itemID,10];
		if(!notDestroyFlg){
			Destroy(gameObject,1.5f);
		}
	}

	void Update () {
		//0.5秒かけて宝箱から上に出る
		if(moveTime < 0.5f){
			moveTime += Time.deltaTime;
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.2f * Time.deltaTime, transform.position.z);
		}
	}
}
