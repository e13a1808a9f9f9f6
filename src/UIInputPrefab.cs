/*
 * Configures a reusable input field once at Awake from inspector values. It copies the input type
 * and validation onto the first UIInput in its children and sets the localized default label text.
 * It shifts the label right by labelOffset_x, sets the localized title and resizes it
 * pixel-perfect.
 */
using UnityEngine;

public class UIInputPrefab : MonoBehaviour
{
    public string spriteTitleName = string.Empty;
    public UIInput.InputType inputType;
    public UIInput.Validation validation;
    public string keyDefaultLabelName;
    public float labelOffset_x; 
    public UISprite bgSprite;
    public UILabel label;
    public UILabel titleSprite;

    void Awake()
    {
        Init();
    }

    void Init()
    {       
        UIInput input = transform.GetComponentInChildren<UIInput>();
        input.inputType = inputType;
        input.validation = validation;
        label.text = UICommon.GetString(keyDefaultLabelName);
        // The offset is added to the current position, so each extra Init call would shift the
        // label again.
        label.transform.localPosition += new Vector3(labelOffset_x, 0, 0);
        titleSprite.text = UICommon.LocalizationStringFormat(spriteTitleName);
        titleSprite.MakePixelPerfect();
    }
}
