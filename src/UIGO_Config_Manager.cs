/*
 * Settings panel with a close button and an audio toggle; the Sprite_Close overlay on the audio
 * button is shown whenever audio is off and is refreshed on every enable and after each toggle.
 */
using UnityEngine;

public class UIGO_Config_Manager : MonoBehaviour {
    public UIButton UIBtn_Close;
    public UIButton UIBtn_Audio;

    void OnEnable() {
        SetPanel();
    }
    void Start () {
        Init();
    }
    void Init() {
        UIEventListener.Get(UIBtn_Close.gameObject).onClick = CloseBtnOnClick;
        UIEventListener.Get(UIBtn_Audio.gameObject).onClick = AudioBtnOnClick;
    }
    void SetPanel() {
        UIBtn_Audio.transform.Find("Sprite_Close").gameObject.SetActive(Game_Common.AudioManager.IsAudioOpen() == false);
    }
    void CloseBtnOnClick(GameObject theGO) {
        UIGO_MainGUIManager.instance.SetConfigPanel(false);
    }
    void AudioBtnOnClick(GameObject theGO) {
        Game_Common.AudioManager.SwitchAudio();
        SetPanel();
    }
}
