/*
 * On wake, asks the engine for 60 frames per second; draws nothing.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour {

	void  Awake() {
        Application.targetFrameRate = 60;
    }

    public void OnGUI()
    {
    }
}
