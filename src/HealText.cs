using UnityEngine;

/// <summary>
/// Raises a heal popup 60 units from where it spawns, then destroys it after 0.95 s.
/// </summary>
public class HealText : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, 0.95f);
		gameObject.GetComponent<TweenPosition> ().SetStartToCurrentValue ();
		// Both ends start at the spawn point, so the next line's offset is relative to it.
		gameObject.GetComponent<TweenPosition> ().SetEndToCurrentValue ();
		gameObject.GetComponent<TweenPosition> ().to = new Vector3 (gameObject.GetComponent<TweenPosition> ().to.x, gameObject.GetComponent<TweenPosition> ().to.y + 60f, gameObject.GetComponent<TweenPosition> ().to.z);
		gameObject.GetComponent<TweenPosition> ().enabled = true;
	}
}
