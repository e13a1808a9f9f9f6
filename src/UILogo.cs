/*
 * Logo screen registered as UI_STATE.Logo. It hides the more-games button at start, and each Show
 * turns on either NewYearObj or CommonObj depending on NewVersion. The more-games click only plays
 * a sound.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UILogo : UIState
{
    [SerializeField]
    private GameObject moreGameBtn;

    [SerializeField]
    private GameObject NewYearObj;

    [SerializeField]
    private GameObject CommonObj;

    private void Start()
    {
        State = UI_STATE.Logo;
        base.Start();

        moreGameBtn.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        NewYearObj.SetActive(FishGameApp.Instance.NewVersion);
        CommonObj.SetActive(!FishGameApp.Instance.NewVersion);
    }

    public void OnClickMoreGames()
    {
        AudioController.Play("UIClick");
    }
}
