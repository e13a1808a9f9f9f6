/*
 * Lazily created singleton that loads the AudioController prefab from Resources, names the copy
 * and marks it to survive scene loads. Repeat Initialize calls do nothing while that copy still
 * exists.
 */
using UnityEngine;

public class FishAudioControllerMgr {
    private static FishAudioControllerMgr _instance;

    private GameObject AudioControllerObj;

    public static FishAudioControllerMgr Instance {
        get {
            if (_instance == null)
                _instance = new FishAudioControllerMgr();
            return _instance;
        }

    }

    public void Initialize() {
        if (AudioControllerObj == null) {
            AudioControllerObj = Object.Instantiate(Resources.Load("Prefabs/Audios/AudioController")) as GameObject;
            AudioControllerObj.name = "AudioController";
            Object.DontDestroyOnLoad(AudioControllerObj);
        }
    }
}
