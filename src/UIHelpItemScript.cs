/*
 * Shows one help entry with an icon and a label. It hides itself in Awake and becomes visible only
 * when Init gives it content, so unused entries stay hidden.
 */
using UnityEngine;

public class UIHelpItemScript : MonoBehaviour {

    [SerializeField]
    UISprite icon;
    [SerializeField]
    UILabel label;

	// Use this for initialization
	void Awake () 
    {
        // Starting inactive means any entry that never gets Init stays off screen.
        SetVisable(false);
	}
	
    /// <summary>
    /// Sets the text and sprite, then MakePixelPerfect resizes the icon to the new sprite's native
    /// size.
    /// </summary>
    public void Init(string text, string spriteName)
    {
        SetVisable(true);
        label.text = text;
        icon.spriteName = spriteName;
        icon.MakePixelPerfect();
    }
    void SetVisable(bool bVisable)
    {
        gameObject.SetActive(bVisable);
    }
}
