using UnityEngine;

/// <summary>
/// Sets GlobalParam.clickFlg when a message finishes; the first call also sets farstTextFlg.
/// </summary>
public class MessageWindowScript : MonoBehaviour {

	private bool farstTextFlg;


	public GameObject pointer;

	public void TextFinish() {
		if (farstTextFlg) {
			GlobalParam.clickFlg = true;
		} else {
			farstTextFlg = true;
			GlobalParam.clickFlg = true;
		}
	}
}
