// Stand-in for the 2D sprite plug-in's base class, which SimpleSprite derives from; nothing of it is
// called.
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
}
