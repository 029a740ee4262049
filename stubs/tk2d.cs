// Stand-ins for the 2D Toolkit (tk2d) components the game uses, which can't be had here: plain
// holders of what they show, with no rendering.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = Color.white;
}

public class tk2dSprite : tk2dBaseSprite {
	/// <summary>The name given to the last SetSprite.</summary>
	public string spriteName { get; private set; }

	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}

public class tk2dSpriteFromTexture : MonoBehaviour {
	public Texture texture;

	/// <summary>Rebuilds the sprite from texture; with no rendering there is nothing to build.</summary>
	public void ForceBuild() { }
}
