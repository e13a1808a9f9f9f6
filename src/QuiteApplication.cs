/*
 * Handles the Escape or back key on Android and in the Windows editor. In the game scene it asks
 * whether to return to room selection and, on confirm, requests leaving the room and shows a
 * loading message. In any other scene it offers to quit.
 */
using UnityEngine;

public class QuiteApplication : MonoBehaviour {

    /// <summary>
    /// Calls QuitApplication on the current Unity Android activity through AndroidJavaObject, so it
    /// works only on Android and needs that method on the activity.
    /// </summary>
    static public void Quit() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("QuitApplication");
            }
        }
    }

    void Update() {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
            if (Input.GetKeyDown(KeyCode.Escape)) {
                if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kGame) {
                    UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_BackRoomSelect"), () => {
                        NetLogicFunc.RequestLeaveRoom();
                        UILoadingWidget.Instance.Show(UICommon.GetString("UI_Send_LeaveRoom"));
                    });
                }
                else {
                    UIQuitDialog.Instance.ShowDialog(UICommon.GetString("UI_QuitGame"), () => {
                        QuiteApplication.Quit();
                    });
                }
            }
        }
    }
}
