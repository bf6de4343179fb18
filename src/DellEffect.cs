using UnityEngine;

public class DellEffect : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// The effect object lives for 1.85 s after it starts.
		Destroy (this.gameObject, 1.85f);
	}
}
