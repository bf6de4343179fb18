using System;
using UnityEngine;

/// <summary>
/// Saves a PNG screenshot into the data folder, named by local time, on each Space press.
/// </summary>
public class ScreenShot : MonoBehaviour{
	string format;
	
	void Start(){
		format = "yyyy-MM-dd-HH-mm-ss";
	}
	
	void Update (){
		if (Input.GetKeyDown (KeyCode.Space)){
			Application.CaptureScreenshot(Application.dataPath + "/" + DateTime.Now.ToString(format) + ".png");
		}
	}
}
