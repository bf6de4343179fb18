// Stand-in for the NGUI UI kit's UITexture: keeps its texture; nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite {
	public Texture mainTexture;
}
