/*
 * Collects the UIHelpItemScript components under this object once, in Awake, into helpItems.
 */
using UnityEngine;

public class UIHelpItemStorage : MonoBehaviour
{
    public UIHelpItemScript[] helpItems;

	// Use this for initialization
	void Awake () 
    {
        helpItems = this.transform.GetComponentsInChildren<UIHelpItemScript>();
	}
}
