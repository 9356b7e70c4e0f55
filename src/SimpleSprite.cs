/*
 * Declares no members beyond those inherited from SpriteRoot.
 */
using UnityEngine;

public class SimpleSprite : SpriteRoot
{
	
}
