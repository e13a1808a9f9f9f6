/*
 * Loads the localization text and prepares the banned-word filter once, at Awake.
 */
using UnityEngine;

public class Fish_LocalNotification : MonoBehaviour
{
    [SerializeField]
    private TextAsset badwordText;
	[SerializeField]
	private TextAsset Localization_Text;
    void Awake()
    {
		Localization.Load(Localization_Text);
        // Splits only on CRLF and drops empty lines: "a\r\n\r\nb" gives a and b, while a file with
        // bare LF endings stays a single entry.
        string[] array = badwordText.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
        FilterKeyWords.Prepare(array);
    }
}
