/*
 * Refreshes the display for one floor, offset from GlobalParam.floorCount. It picks the background
 * texture by dungeon mode, tints it by area and writes the floor label. It shows the boss marker
 * when the offset floor is a multiple of areaBetweem.
 */
using UnityEngine;

public class AnderFloorControoler : MonoBehaviour {
	public UILabel floorText;
	public int plusCount;
	public int pulusFloor;

	public GameObject bossObj;

	public UITexture backSprite;

	public Color[] bgColor;

	void InstanceFloor () {
		// Fifty floors per area, counted from 1: floors 1–50 give area 0 and floor 51 gives 1. The
		// cap keeps the index within bgColor, which needs at least three entries.
		int area = (GlobalParam.floorCount + plusCount - 1) / 50;

		if (area > 2) {
			area = 2;
		}
		if (GlobalParam.SPDansionFlg) {
			backSprite.mainTexture = Resources.Load ("back1-mainer") as Texture;
		}else {
			backSprite.mainTexture = Resources.Load ("back0-mainer") as Texture;
		}

		backSprite.color = bgColor [area];
		floorText.text = (GlobalParam.floorCount + plusCount) + "F";
		if((GlobalParam.floorCount + pulusFloor) % GlobalParam.areaBetweem == 0){
			bossObj.SetActive(true);
		}else {
			bossObj.SetActive(false);
		}
	}
}
