/*
 * Feeds a time value into the material's _ShakeIn shader property each frame, moving it by pi
 * times shakeRate per second. Reading render.material gives this renderer its own material copy.
 * For example, at shakeRate 1 and 60 fps, the value rises about 0.052 per frame.
 */
using UnityEngine;

public class WaveMaterialCtrl : MonoBehaviour {
    public MeshRenderer render;
    private Material material;
    
	void Start () {
        material = render.material;
	}
    private float _shakeTimeIn;    
    public float shakeRate = 1.0f;
    bool bAdd = true;

	void Update () {
        if (bAdd)
        {
            _shakeTimeIn += Mathf.PI * shakeRate * Time.deltaTime;

            // After passing 100000000, the value jumps to 2 and counts down to 0, then climbs
            // again.
            if (_shakeTimeIn > 100000000.0f)
            {
                _shakeTimeIn = 2.0f;
                bAdd = false;
            }
        }
        else
        {
            _shakeTimeIn -= Mathf.PI * shakeRate * Time.deltaTime;
            if (_shakeTimeIn <= 0)
            {
                bAdd = true;
                _shakeTimeIn = 0;

            }
        }
        material.SetFloat("_ShakeIn", _shakeTimeIn);
	}
}
