using UnityEngine;

public class SpinWheel : MonoBehaviour
{
    public float RotationSpeed = -3.0f;

	// Update is called once per frame
	void Update () {
        // RotationSpeed is per second because it is scaled by frame time; the negative default
        // spins the other way.
        transform.RotateAroundLocal(Vector3.forward, RotationSpeed * Time.deltaTime);
	}
}
