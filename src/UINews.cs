/*
 * Shows a news dialog that downloads text from the account server and displays it, running an
 * optional callback when the player presses OK. The Instance getter creates the dialog from a
 * prefab on first use, and Awake keeps it alive across scene loads. ShowDialog activates the
 * object, stores the callback and starts the download coroutine, which switches the loading and
 * no-news objects. Both buttons hide the dialog, but only OK invokes the callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class UINews : MonoBehaviour
{
	public static UINews Instance
	{
		get
		{
			if (UINews.instance == null)
			{
				// GetComponent only searches the prefab's root object, so the UINews component
				// must sit on the root or Instance returns null.
				GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("UI-Prefab/UI Root-News")) as GameObject;
				UINews.instance = gameObject.GetComponent<UINews>();
			}
			return UINews.instance;
		}
	}

	private void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public void ShowDialog(string content, UINews.EventCallback call = null, int fontSize = 36)
	{
		SDebug.Log(content);
		this.contentLabel.fontSize = fontSize;
		// The object is activated before StartCoroutine because Unity cannot start a coroutine on
		// an inactive object.
		base.gameObject.SetActive(true);
		this.callback = call;
		base.StartCoroutine(this.LoadNews());
	}

	private IEnumerator LoadNews()
	{
		this.loadingObj.SetActive(true);
		this.noNewsObj.SetActive(false);
		this.contentLabel.text = string.Empty;
		WWWForm form = new WWWForm();
		// The version is sent with one decimal place, so 2 becomes "2.0".
		form.AddField("version", FishGameApp.GetVersion().ToString("F1"));
		form.AddField("channel", FishGameApp.GetChannel);
		WWW www = new WWW(FishGameApp.AccountServer + "news.php", form);
		yield return www;
		// A network error and an empty reply both end with the no-news object shown.
		if (www.error == null)
		{
			if (string.IsNullOrEmpty(www.text))
			{
				this.noNewsObj.SetActive(true);
			}
			else
			{
				this.contentLabel.text = www.text;
			}
		}
		else
		{
			this.noNewsObj.SetActive(true);
		}
		this.loadingObj.SetActive(false);
		this.scrollView.ResetPosition();
		yield break;
	}

	private void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void OnClickCancel()
	{
		this.Hide();
		AudioController.Play("UIClick");
	}

	public void OnClickOK()
	{
		this.Hide();
		if (this.callback != null)
		{
			this.callback();
		}
		AudioController.Play("UIClick");
	}

    private static UINews instance;

	public UILabel contentLabel;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private GameObject loadingObj;

	[SerializeField]
	private GameObject noNewsObj;

	/// <summary>
	/// ShowDialog replaces this on every call. When it is null, OK only hides the dialog.
	/// </summary>
	private UINews.EventCallback callback;
    
	public delegate void EventCallback();
}
