/*
 * On wake, starts two anti-cheat detectors with this component's handlers. Either detection shows
 * an OK-only dialog that quits the app when confirmed.
 */
using UnityEngine;

public class UnityExceptionCatch : MonoBehaviour {
    void Awake () {
        CodeStage.AntiCheat.Detectors.ObscuredCheatingDetector.StartDetection(OnCheatingDetected);
        CodeStage.AntiCheat.Detectors.InjectionDetector.StartDetection(OnInjectionDetected);
    }

    void OnCheatingDetected()
    {
        UIPopupDialog.Instance.ShowDialogOnlyOKBtn("数据异常！", () =>
        {
            QuiteApplication.Quit();
        });
    }

    void OnSpeedHackDetected()
    {
        UIPopupDialog.Instance.ShowDialogOnlyOKBtn("检测到外部加速！", null);
    }

    void OnInjectionDetected()
    {
        UIPopupDialog.Instance.ShowDialogOnlyOKBtn("非法插件!", () => 
        {
            QuiteApplication.Quit();
        });
    }
}
