// Stand-in for the FPS weapon kit's waypoint: a marker whose position the zombies walk to first.
using UnityEngine;

public class Waypoint : MonoBehaviour
{
}
