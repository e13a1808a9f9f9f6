/*
 * Settings screen registered as UI_STATE.Setting. Sliders are loaded from GameSettingData at
 * Start, and moving one applies the volume to the Sound or BGMusic category and stores it there.
 * Reset sets both to 0.5. Closing switches to S_CLOSE_STATE and saves the settings.
 */
using UnityEngine;

public class UISetting : UIState
{
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;

    [SerializeField]
    private UISlider soundSlider;

    [SerializeField]
    private UISlider musicSlider;
    public GameObject qqChangeAccountButton;
    private void Start()
    {
        State = UI_STATE.Setting;
        base.Start();
        soundSlider.value = GameSettingData.SoundVolume;
        musicSlider.value = GameSettingData.MusicVolume;
    }

    public override void Show()
    {
        base.Show();

    }

    public void OnClickResetBtn()
    {
        // Reset moves both sliders and sets both category volumes to 0.5, but does not write
        // GameSettingData itself.
        soundSlider.value = 0.5f;
        musicSlider.value = 0.5f;
        AudioController.SetCategoryVolume("Sound", 0.5f);
        AudioController.SetCategoryVolume("BGMusic", 0.5f);
        AudioController.Play("UIClick");
    }

    public void OnClickClose()
    {
        UIStateManage.SetState(S_CLOSE_STATE);
        // Settings are persisted only here, when the screen is closed.
        GameSettingData.SaveData();
        AudioController.Play("UIClick");
    }

    public void OnSoundSliderChange()
    {
        AudioController.SetCategoryVolume("Sound", soundSlider.value);
        GameSettingData.SoundVolume = soundSlider.value;
    }

    public void OnMusicSliderChange()
    {
        AudioController.SetCategoryVolume("BGMusic", musicSlider.value);
        GameSettingData.MusicVolume = musicSlider.value;
    }
}
