// Stand-in for the ad service's ADController: prints that an interstitial ad would show.
using System;
using UnityEngine;

public class ADController : MonoBehaviour {
	public void InterStatiol(int type) {
		Console.WriteLine("Interstitial ad " + type + " would show");
	}
}
