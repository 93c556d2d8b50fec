// Stand-in for NGUI's label, atlas and font: only what the scripts read and write. An atlas or a
// font draws from its material's texture, or from its replacement when it has one.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIAtlas : MonoBehaviour {
	public Material spriteMaterial = new Material();
	public UIAtlas replacement;
}

public class UIFont : MonoBehaviour {
	public Material material = new Material();
	public UIFont replacement;
}
