using UnityEngine;

/// <summary>
/// Phone binding panel; this class only handles closing it.
/// </summary>
public class UIBindTel : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	
	}

    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }
}
