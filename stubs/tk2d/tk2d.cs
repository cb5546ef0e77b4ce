// Stand-in for the 2D sprite toolkit's runtime classes (tk2dSprite, tk2dTextMesh, tk2dButton,
// tk2dSpriteCollectionData), written from what the game's scripts call: the sprite id, the text, and
// a button behaviour that can be disabled. Nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : Object { }

public class tk2dSprite : MonoBehaviour
{
	public int spriteId;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
}

public class tk2dButton : MonoBehaviour { }
