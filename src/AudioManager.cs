using UnityEngine;

/// <summary>
/// The sound switch, saved in PlayerPrefs and applied to the listener's volume.
/// </summary>
public class AudioManager : MonoBehaviour {

	void Awake()
	{
		Apply();
	}

	public bool IsAudioOpen()
	{
		return 1 == PlayerPrefs.GetInt("AudioOpen", 1);
	}

	public void SwitchAudio()
	{
		PlayerPrefs.SetInt("AudioOpen", IsAudioOpen() ? 0 : 1);
		Apply();
	}

	private void Apply()
	{
		AudioListener.volume = IsAudioOpen() ? 1 : 0;
	}
}
