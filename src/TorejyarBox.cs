/*
 * Animates a chest that gives out an item icon. InstanceTrejyrBox sets the closed sprite from
 * dropRearity and may drop the box with a tween. OpenTorejar then swaps to the open sprite, plays
 * a sound, reports the item to the game controller when one is set, and spawns the icon.
 * InstanceGoldTrejyrBox is a separate path that opens the box after two seconds and spawns no
 * item. dropRearity, and itemID on the item path, must be set before either call.
 */
using UnityEngine;

public class TorejyarBox : MonoBehaviour
{

	public int dropRearity;
	public int itemID;
	public GameControoler gameControoler;
	public GameObject  getItemIcon;
	public bool notDestroyFlg;
	private GameObject itemObj;
	private bool dropFlg;
	private bool newFlg;

	public void InstanceTrejyrBox (bool _dropFlg,bool _newFlg)
	{
		dropFlg = _dropFlg;
		newFlg = _newFlg;

		// The open methods append "-op" to this name, so rarity 2 gives "TorejyarBox-2" when
		// closed and "TorejyarBox-2-op" when open.
		gameObject.GetComponent<UISprite>().spriteName = "TorejyarBox-" + dropRearity;

		//ガチャの横揺れ
		if (dropFlg) {
			// The box moves sideways by a random amount between -50.5 and 50.5 units, so drops
			// from the same spot spread out.
			float tmpX = Random.Range (-50.5f, 50.5f);
			// Captures the current position first; from and to are then rebuilt from it in the
			// tween's local space, falling 90 units at the random x offset.
			gameObject.GetComponent<TweenPosition> ().SetEndToCurrentValue ();
			gameObject.GetComponent<TweenPosition> ().from = new Vector3 (gameObject.transform.localPosition.x+tmpX , gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
			gameObject.GetComponent<TweenPosition> ().to = new Vector3 (gameObject.transform.localPosition.x+tmpX , gameObject.transform.localPosition.y -90, gameObject.transform.localPosition.z);
			gameObject.GetComponent<TweenPosition> ().PlayForward ();

			// Without a drop the box opens at once; with one it opens 1.5 seconds later.
			Invoke ("OpenTorejar", 1.5f);
		} else {
			OpenTorejar();
		}
	}

	void OpenTorejar ()
	{
		gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName + "-op";
		if (gameControoler != null) {
			gameControoler.soundControoler.SoundPlay(15);
			// The item is shown unless the NewItemOnlyFlg preference is 1 and the item is not new.
			if(PlayerPrefs.GetInt("NewItemOnlyFlg") != 1 || newFlg){
				gameControoler.GetItemShow(itemID,newFlg);
			}
		}
		itemObj = Instantiate (getItemIcon, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
		itemObj.transform.parent = gameObject.transform.parent;
		itemObj.transform.localScale = new Vector3 (1,1,1);
		itemObj.GetComponent<DropItemMove> ().itemID = itemID;
		itemObj.GetComponent<DropItemMove> ().dropFlg = dropFlg;
		itemObj.GetComponent<UISprite>().depth = gameObject.GetComponent<UISprite>().depth + 1;
		itemObj.GetComponent<DropItemMove>().notDestroyFlg = notDestroyFlg;
		
		// notDestroyFlg keeps the box alive and is also passed on to the icon.
		if (!notDestroyFlg) {

			if (dropFlg) {
				Destroy (gameObject, 2f);
			}else{
				Destroy (gameObject, 2.5f);
			}
		}
	}

	public void InstanceGoldTrejyrBox (bool _dropFlg)
	{
		dropFlg = _dropFlg;
		gameObject.GetComponent<UISprite>().spriteName = "TorejyarBox-" + dropRearity;
		
		if (dropFlg) {
			
			gameObject.GetComponent<TweenPosition> ().SetEndToCurrentValue ();
			// The start point is 100 units above the box's current position, so the box falls into
			// the place where it stood.
			gameObject.GetComponent<TweenPosition> ().from = new Vector3 (gameObject.GetComponent<TweenPosition> ().to.x , gameObject.GetComponent<TweenPosition> ().to.y + 100, gameObject.GetComponent<TweenPosition> ().to.z);
			gameObject.GetComponent<TweenPosition> ().PlayForward ();
			
		}
		
		// The box opens after 2 seconds whether or not it dropped.
		Invoke ("OpenGoldTorejar", 2.0f);
	}
	
	void OpenGoldTorejar ()
	{
		gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName + "-op";
		GameObject.FindWithTag ("SoundController").SendMessage ("SoundPlay", 26);
		
		if (dropFlg) {
			Destroy (gameObject, 2f);
		}else{
			Destroy(gameObject, 2.5f);
		}
	}

	/// <summary>
	/// Removes only the spawned icon; DestroyBox removes both the icon and the box.
	/// </summary>
	void DellItemObj()
	{
		Destroy (itemObj);
	}

	void DestroyBox()
	{
		Destroy (itemObj);
		Destroy (gameObject);
	}
}
