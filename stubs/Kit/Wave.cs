// Stand-in for the FPS weapon kit's wave: the cube sets (groups of zombies) spawned together.
[System.Serializable]
public class Wave
{
	public CubeSet[] cubeSets = new CubeSet[0];
}
