/*
 * Holds a volume value that can be set in the Inspector; a click runs an empty handler.
 */
using UnityEngine;

public class Btn_test_sound : MonoBehaviour {
    public float SoundVolume;
    void OnClick()
    {
    }
}
