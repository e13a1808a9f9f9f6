/*
 * Hosts a UniWebView "more games" page in a dialog kept alive across scene loads. Instance creates
 * the prefab from Resources on first use and takes its component. OnClickOpenWeb activates the
 * dialog and runs Init, delayed by half a second on the first open. Init measures the background
 * sprite into screen margins that the inset callback returns, attaches handlers and loads the
 * page; a successful load shows it. Closing, the page's close request or an application pause runs
 * Hide, which detaches the handlers and deactivates the dialog.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIWebViewMoreGame : MonoBehaviour
{
    private UniWebView _webView;
    private static UIWebViewMoreGame instance = null;

    /// <summary>
    /// These are pixel distances from each screen edge to the view, 150 until Init measures the
    /// background sprite.
    /// </summary>
    private int webToLeft = 150;
    private int webToRight = 150;
    private int webToTop = 150;
    private int webToDown = 150;
    /// <summary>
    /// Only the first open takes the delayed path.
    /// </summary>
    private bool isFirst = true;
    public static UIWebViewMoreGame Instance
    {
        get {//在这里里对该控件对象进行搜索
            if (instance == null)
            {
                GameObject _prefb = Instantiate(Resources.Load("UI-Prefab/UI Root-MoreGame")) as GameObject;
                instance = _prefb.GetComponent<UIWebViewMoreGame>();
            }
            return instance;
        }
    }

	[SerializeField]
	private GameObject closeButton;

	[SerializeField]
	private UISprite myUISpriteBack; //webview显示区域的UISprite
    void Awake() { GameObject.DontDestroyOnLoad(gameObject); }
    
    public void OnClickOpenWeb()
    {
        gameObject.SetActive(true);
        if (isFirst)
        {
            StartCoroutine(Show());
            isFirst = false;
        }
        else
        {
            Init();
        }
    }

    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) { }

	IEnumerator Show()
    {
        // The wait is in scaled game time.
        yield return new WaitForSeconds(0.5f);
        Init();
    }

    private void Init()
	{
		//myUISpriteBack 表示webview所在的区域
		if (myUISpriteBack != null)
		{
			// NGUI's worldCorners index 0 is bottom-left and 2 is top-right. Example: a 1280x720
			// screen with corners at (200,100) and (1080,620) gives left 200, right 200, top 100
			// and down 100.
			Vector3 pos_1 = UICamera.currentCamera.WorldToScreenPoint(myUISpriteBack.worldCorners[2]);//右上角的对应的屏幕坐标
			Vector3 pos_2 = UICamera.currentCamera.WorldToScreenPoint(myUISpriteBack.worldCorners[0]);//坐下角的对应的屏幕坐标
			webToLeft = Convert.ToInt32(pos_2.x);
			webToRight = Convert.ToInt32(Screen.width - pos_1.x);
			webToTop = Convert.ToInt32(Screen.height - pos_1.y);
			webToDown = Convert.ToInt32(pos_2.y);
		}
		
		_webView = GetComponent<UniWebView>();
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>();
		}
        _webView.SetSpinnerLabelText(UICommon.GetString("UI_Loading_Run"));
        // Init attaches the handlers on every open and Hide detaches them, so opens and hides must
        // alternate to keep a single subscription.
        _webView.OnReceivedMessage += OnReceivedMessage;
        _webView.OnLoadComplete += OnLoadComplete;
		_webView.OnWebViewShouldClose += OnWebViewShouldClose;
		_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
		_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
    
        // The random number from 1 to 9999 (the upper bound is exclusive) and the channel go into
        // the query string.
        _webView.url = "http://games-portal.example/moregame?r=" + UnityEngine.Random.Range(1, 10000) + "&channel=" + FishGameApp.GetChannel;
        _webView.Load();

		UISprite _closeButton = closeButton.GetComponent<UISprite>();
	}

	void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
	{
		if (success)
		{
			webView.Show();
		}
		else
		{
		}
	}

	void OnEvalJavaScriptFinished(UniWebView webView, string result)
	{
	}

	bool OnWebViewShouldClose(UniWebView webView)
	{
		// It closes only its own view; returning true lets the view close.
		if (webView == _webView)
		{
			Hide();
			return true;
		}
		return false;
	}

	UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
	{
		// The margins are divided by the screen scale with integer division, e.g. 201 / 2 gives
		// 100; both orientations use the same insets.
		int scale = UniWebViewHelper.screenScale;
        if (orientation == UniWebViewOrientation.Portrait) {
			return new UniWebViewEdgeInsets(webToTop / scale, webToLeft / scale, webToDown / scale, webToRight / scale);
		} else {
			return new UniWebViewEdgeInsets(webToTop / scale, webToLeft / scale, webToDown / scale, webToRight / scale);
		}
	}

	void Hide()
	{
		// Closed before the delayed first load ran: there is no web view yet, and hiding the
		// dialog stops that load.
		if (_webView != null)
		{
			_webView.Hide();
			_webView.OnReceivedMessage -= OnReceivedMessage;
			_webView.OnLoadComplete -= OnLoadComplete;
			_webView.OnWebViewShouldClose -= OnWebViewShouldClose;
			_webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
			_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
		}
		
		this.gameObject.SetActive(false);
	}

    public void OnClickCloseWeb()
    {
        Hide();
		AudioController.Play("UIClick");
    }

    void OnApplicationPause()
    {
        // A pause while the dialog is showing closes it.
        if (this.gameObject.activeSelf)
        {
            Hide();
        }
    }
}
