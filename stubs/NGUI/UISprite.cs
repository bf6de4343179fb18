// Stand-in for the NGUI UI kit's UIBasicSprite, UISprite, UIAtlas and UISpriteData: a sprite keeps its name, atlas and flip;
// the atlas art is missing, so the atlas answers every name with a blank 100x100 sprite.
using UnityEngine;

public class UIBasicSprite : UIWidget {
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite {
	public UIAtlas atlas;
	public string spriteName = "";
}

public class UIAtlas : MonoBehaviour {
	public UISpriteData GetSprite(string name) {
		return new UISpriteData { width = 100, height = 100 };
	}
}

public class UISpriteData {
	public int width;
	public int height;
}
