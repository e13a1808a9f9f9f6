/*
 * Lazily created, scene-persistent helper that runs coroutines, here to load a scene additively
 * after a delay and then invoke callbacks.
 */
using UnityEngine;
using System.Collections;

public class UnityCommonFunction : MonoBehaviour {
    public delegate void EventEndwithNoParamDelegate();

    static private UnityCommonFunction instance;
    static public UnityCommonFunction Instance {
        get {
            if (instance == null) {
                GameObject obj = new GameObject("UnityCommonFunctionObj");
                instance = obj.AddComponent<UnityCommonFunction>();
                DontDestroyOnLoad(obj);
            }

            return instance;
        }
    }

    //类似Post方式加载场景,callback后调用
    public void LoadLevelAdditiveAsync(string levelName,UnityCommonFunction.EventEndwithNoParamDelegate[] callback = null,float fDelayTime = 0) {
        StartCoroutine(LoadLevelCoroutine(levelName,callback,fDelayTime));
    }

    IEnumerator LoadLevelCoroutine(string levelName,UnityCommonFunction.EventEndwithNoParamDelegate[] callback = null,float fDelayTime = 0) {
        yield return new WaitForSeconds(fDelayTime);

        // Additive loading keeps the current scene's objects alongside the new scene.
        AsyncOperation async = Application.LoadLevelAdditiveAsync(levelName);
		yield return async;
        if (callback != null) {
            for (int i = 0; i < callback.Length; ++i) {
                callback[i]();
            }
        }
        // SDebug.Log discards its message, so this prints nothing.
        SDebug.Log("Loading complete");

    }
}
