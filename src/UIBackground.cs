/*
 * Background screen registered as UI_STATE.Background, with a version label filled once at Start.
 * Each Show picks the bj1 texture when logged in and bj otherwise, and shows the snow effect only
 * when NewVersion is set. Hide always turns the effect off.
 */
using UnityEngine;

public class UIBackground : UIState 
{
    public UILabel versionLabel;
    public GameObject NewYearSnowEffect;
    public UITexture myUITexture;
    public Texture bj;
    public Texture bj1;
    private void Start()
    {
        // State must be set before base.Start, which registers the screen under it.
        this.State = UI_STATE.Background;
        base.Start();
        // "F1" formats the version to one decimal, e.g. 2 is shown as 2.0.
        versionLabel.text = UICommon.LocalizationStringFormat("UI_Version", FishGameApp.GetVersion().ToString("F1"), FishGameApp.GetTgChannel);
    }

    public override void Show()
    {
        if (FishGameApp.Instance.DataLogin.IsLogin)
        {
            myUITexture.mainTexture = bj1;
        }
        else
        {
            myUITexture.mainTexture = bj;
        }
        NewYearSnowEffect.SetActive(FishGameApp.Instance.NewVersion);
        base.Show();
    }

   

    public override void Hide()
    {
        NewYearSnowEffect.SetActive(false);
        base.Hide();
    }
}
