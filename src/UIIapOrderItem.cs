/*
 * Sets the text of one order row's label, as done by UIHelp's order list.
 */
using UnityEngine;

public class UIIapOrderItem : MonoBehaviour
{
    [SerializeField]
    UILabel label;

    public void SetText(string content)
    {
        label.text = content;
    }
}
