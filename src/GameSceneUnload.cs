/*
 * Hides both loading widgets 0.2 seconds after the scene object starts; UnloadScene removes the
 * object by destroying it.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSceneUnload : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.2f);        //保证资源被释放
        UILoadingWidget.Instance.Hide();
        UISceneLoadingWidget.Instance.Hide();
    }

    public void UnloadScene()
    {
        Destroy(gameObject);
    }
}
