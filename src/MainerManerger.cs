using UnityEngine;
using System.Collections;

/// <summary>
/// Every 0.25 s, checks two independent producers that add gold and sometimes an item. One is
/// driven by GlobalParam.activeTopFloor and the other by the saved MaxMainer. Each producer ticks
/// on its own jittered interval and decrements a countdown. It drops an item only when the
/// countdown is zero and a chance roll succeeds; otherwise it pays full gold. An item drop pays one
/// count less and resets the countdown. ItemGet and ItemGet2 pick the item and need a
/// GameControoler on the same object.
/// </summary>
public class MainerManerger : MonoBehaviour {

	/// <summary>
	/// Countdown before the MaxMainer producer may drop an item. It starts at 0, so the first tick
	/// can already succeed.
	/// </summary>
	private int intarBalCount;
	private float upDateTime = 0.25f;	//アップデートされる間隔
	/// <summary>
	/// Countdown for the top-floor producer. It starts at 5, so the first few ticks cannot drop an
	/// item.
	/// </summary>
	private int intarBalCount2 = 5;
	private float timeRand;
	private float timeRand2;
	private float invokTime;
	private float invokTime2;

	/// <summary>
	/// Time.time of each producer's last tick; differences against these decide when the next tick
	/// is due.
	/// </summary>
	private double lastMainerTime;
	private double lastMainerTime2;

	// Use this for initialization
	void Start () {
		lastMainerTime = Time.time;
		lastMainerTime2 = Time.time;
		// The string must match the coroutine method name.
		StartCoroutine ("ChackeMainer");
	}
	
	IEnumerator ChackeMainer() {
		while (true) {
			int nowMainer = PlayerPrefs.GetInt("MaxMainer");

			//loop2
			if (GlobalParam.activeTopFloor > 0) {
				// A tick is due once elapsed time reaches mainCeckTime plus jitter minus
				// mainerSpeed, so a larger mainerSpeed shortens the interval. Polling every 0.25 s
				// rounds ticks onto that grid.
				if (GlobalParam.mainCeckTime + timeRand2 - GlobalParam.mainerSpeed <=  Time.time - lastMainerTime2) {
					lastMainerTime2 = Time.time;

					invokTime2 = 0;
					intarBalCount2 --;
					if(intarBalCount2 < 0) {
						intarBalCount2 = 0;
					}
					// With magicEffect 1 the countdown is halved on every tick. From 5 it goes 4 →
					// 2, then 1 → 0 on the next tick.
					if(GlobalParam.magicEffect == 1) {
						intarBalCount2 = (int)(intarBalCount2/2f);
					}

					// The chance out of 10000 is activeTopFloor × 100, so 3 top floors give 3%.
					int successPar = GlobalParam.activeTopFloor * 100;
					int roll = Random.Range (0,10000);
					if (successPar > roll && intarBalCount2 == 0) {
						invokTime2 += Random.Range (0.1f,0.25f);

						Invoke("ItemGet2",invokTime2);

						GoldGet(GlobalParam.activeTopFloor-1);
						// Uses the integer overload, so the new countdown is 1 to activeTopFloor +
						// 3.
						intarBalCount2 = Random.Range(1,GlobalParam.activeTopFloor + 4);
						if(GlobalParam.magicEffect == 1) {
							intarBalCount2 = (int)(intarBalCount2/2f);
						}
					}else {
						GoldGet(GlobalParam.activeTopFloor);
					}
					// Jitter from -0.25 to 0.55 s is added to the next interval.
					timeRand2 = Random.Range(-0.25f,0.55f);
				}
			}
			//loop2 end
			if (nowMainer > 10 && GlobalParam.floorCount > 10) {
				if(GlobalParam.mainCeckTime + timeRand - GlobalParam.mainerSpeed <=  Time.time - lastMainerTime) {
					lastMainerTime = Time.time;

					invokTime = 0;
					intarBalCount--;
					if(intarBalCount < 0) {
						intarBalCount = 0;
					}

					// The drop also needs the countdown at zero, so in effect the chance is
					// (MaxMainer − 10) × 50 out of 10000. A MaxMainer of 30 gives 1000, or 10%.
					int successPar = (nowMainer - 10 - intarBalCount) * 50;
					int roll = Random.Range (0,10000);
					if (successPar > roll && intarBalCount == 0) {
						invokTime += Random.Range (0.1f,0.25f);

						Invoke("ItemGet",invokTime);

						GoldGet(nowMainer - 11);
						// The new countdown is 1 to MaxMainer − 11, or 1 when MaxMainer is 11.
						intarBalCount = Random.Range(1,nowMainer - 10);
						if(GlobalParam.magicEffect == 1) {
							intarBalCount = (int)(intarBalCount/2f);
						}
					}else {
						GoldGet(nowMainer - 10);
					}
					timeRand = Random.Range(-0.25f,0.55f);
				}
			}
			yield return new WaitForSeconds(upDateTime);
		}
	}

	private void GoldGet(int mainerCount){
		// A count of 0 adds nothing.
		GlobalParam.haveGold += GlobalParam.getMainerGold * mainerCount;
	}

	private void ItemGet(){

		int item = -1;
		//アイテムの種類を決める
		
		int itemType = 0;
		//ランダムに選ぶ
		
		int random = Random.Range (0, 100);
		
		// Rolls 0–79 give type 0 (80%), 80–94 give type 1 (15%) and 95–99 give type 2 (5%).
		if (random < 80) {
			itemType = 0;		//巻物
		} else if (random < 95) {
			itemType = 1;		//装備
		} else {
			itemType = 2;		//石板
		}
		// The source floor runs from floorCount − MaxMainer up to, but not including, floorCount −
		// 10, each floored at 0. Floor 40 with MaxMainer 30 draws 10–29.
		int min = GlobalParam.floorCount - PlayerPrefs.GetInt("MaxMainer");
		if(min < 0) {
			min = 0;
		}
		int max = GlobalParam.floorCount - 10;
		if(max < 0) {
			max = 0;
		}
		int floor = Random.Range(min,max);

		// Integer division maps the source floor to its area for the drop table.
		int area = floor/GlobalParam.areaBetweem;
				
		item = GetDoropItem.GetDropItemID(itemType,area);

		// The item is shown unless NewItemOnlyFlg is 1 and torejyarNewFlg is false.
		if(PlayerPrefs.GetInt("NewItemOnlyFlg") != 1 || GlobalParam.torejyarNewFlg) {
			gameObject.GetComponent<GameControoler>().GetItemShow(item,GlobalParam.torejyarNewFlg);
		}
	}

	private void ItemGet2(){
		
		int item = -1;
		//アイテムの種類を決める
		
		int itemType = 0;
		//ランダムに選ぶ
		
		int random = Random.Range (0, 100);
		
		if (random < 80) {
			itemType = 0;		//巻物
		} else if (random < 95) {
			itemType = 1;		//装備
		} else {
			itemType = 2;		//石板
		}
		// The bounds are floorCount − 1 and floorCount − activeTopFloor, each floored at 0.
		int min = GlobalParam.floorCount - 1;
		if(min < 0) {
			min = 0;
		}
		int max = GlobalParam.floorCount - GlobalParam.activeTopFloor;
		if(max < 0) {
			max = 0;
		}
		int floor = Random.Range(min,max);
		
		int area = floor/GlobalParam.areaBetweem;
		
		item = GetDoropItem.GetDropItemID(itemType,area);

		if(PlayerPrefs.GetInt("NewItemOnlyFlg") != 1 || GlobalParam.torejyarNewFlg) {
			gameObject.GetComponent<GameControoler>().GetItemShow(item,GlobalParam.torejyarNewFlg);
		}
	}
}
