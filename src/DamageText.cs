using UnityEngine;

/// <summary>
/// Makes floating text drift up after BuffInstanse or down after DeBuffInstanse, moving once per
/// frame. upCount starts at 25 and drops every frame, so each step is smaller than the last and
/// motion stops after about 25 frames. Both entry points pin z to 0. The debuff one first lifts the
/// text 0.15 units so it has room to fall.
/// </summary>
public class DamageText : MonoBehaviour {

	private int upCount = 25;
	private bool baffFlg;
	private bool debuffFlg;

	// Update is called once per frame
	void Update () {
		if(baffFlg) {
			upCount--;
			// The count is decremented before use. At 60 fps the first step is 0.008 × 24 / 60 ≈
			// 0.0032 units.
			float dis = 0.008f*upCount * Time.deltaTime;
			if(upCount > 0) {
				gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + dis, 0);
			}else {
				gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, 0);
			}
		}else if(debuffFlg) {
			upCount--;
			float dis = 0.008f*upCount * Time.deltaTime;
			if(upCount > 0) {
				gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y - dis, 0);
			}else {
				gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, 0);
			}
		}
	}

	private void BuffInstanse() {
		gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y, 0);
		baffFlg = true;
	}

	private void DeBuffInstanse() {
		gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.15f, 0);
		debuffFlg = true;
	}
}
