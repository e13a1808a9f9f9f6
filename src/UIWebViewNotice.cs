/*
 * Hosts a caller-supplied URL in a UniWebView dialog kept alive across scene loads, created from
 * Resources on first use of Instance. There are two open overloads. The URL-only one reuses the
 * previously stored margins and sets no title or spinner text. The titled one sets the title,
 * measures the background sprite into margins and sets the spinner text. Both attach handlers and
 * load; a successful load shows the view. The page's "close" message, the view's close request,
 * the close button or a pause runs Hide.
 */
using UnityEngine;
using System;

public class UIWebViewNotice : MonoBehaviour
{
    private UniWebView _webView;
    private static UIWebViewNotice instance = null;

	/// <summary>
	/// The margins persist between opens, so the URL-only overload uses whatever was last measured,
	/// or 150 if nothing was.
	/// </summary>
	private int webToLeft = 150;
	private int webToRight = 150;
	private int webToTop = 150;
	private int webToDown = 150;
    public static UIWebViewNotice Instance
    {
		get
		{//在这里里对该控件对象进行搜索
			if (instance == null)
            {
                GameObject _prefb = Instantiate(Resources.Load("UI-Prefab/" + "UI Root-WebViewDialog")) as GameObject;
                instance = _prefb.GetComponent<UIWebViewNotice>();
			}
			return instance;
		}
    }

	[SerializeField]
	private GameObject closeButton;

	[SerializeField]
	private UILabel titleUILabel;

	[SerializeField]
	private UISprite myUISpriteBack; //webview显示区域的UISprite

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    /// <summary>
    /// webViewUrl网页显示地址
    /// </summary>
    /// <param name="webViewUrl"></param>
    public void OnClickOpenWeb(string webViewUrl)
    {
        gameObject.SetActive(true);

        _webView = GetComponent<UniWebView>();
        if (_webView == null)
        {
            _webView = gameObject.AddComponent<UniWebView>();
        }
        // Each open attaches the handlers and Hide detaches them, so opens and hides must
        // alternate to avoid repeated callbacks.
        _webView.OnReceivedMessage += OnReceivedMessage;
        _webView.OnLoadComplete += OnLoadComplete;
        _webView.OnWebViewShouldClose += OnWebViewShouldClose;
        _webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
        _webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
        _webView.url = webViewUrl;
        _webView.Load();

		UISprite _closeButton = closeButton.GetComponent<UISprite>();
    }

	public void OnClickOpenWeb(string titleText, string webViewUrl)
	{
		if (titleUILabel != null)
		{
			titleUILabel.text = titleText;
		}
        
        //myUISpriteBack 表示webview所在的区域
        if (myUISpriteBack != null)
        {
            // With corners at (200,100) and (1080,620) on a 1280x720 screen, the margins are left
            // 200, right 200, top 100 and down 100.
            Vector3 pos_1 = UICamera.currentCamera.WorldToScreenPoint(myUISpriteBack.worldCorners[2]);//右上角的对应的屏幕坐标
            Vector3 pos_2 = UICamera.currentCamera.WorldToScreenPoint(myUISpriteBack.worldCorners[0]);//坐下角的对应的屏幕坐标
            webToLeft = Convert.ToInt32(pos_2.x);
            webToRight = Convert.ToInt32(Screen.width - pos_1.x);
            webToTop = Convert.ToInt32(Screen.height - pos_1.y);
            webToDown = Convert.ToInt32(pos_2.y);
        }
			
		//打开网页Webview
		gameObject.SetActive(true);

		_webView = GetComponent<UniWebView>();
		if (_webView == null)
		{
			_webView = gameObject.AddComponent<UniWebView>();
		}
        _webView.SetSpinnerLabelText(UICommon.GetString("UI_Loading_Run"));
        _webView.OnReceivedMessage += OnReceivedMessage;
		_webView.OnLoadComplete += OnLoadComplete;
		_webView.OnWebViewShouldClose += OnWebViewShouldClose;
		_webView.OnEvalJavaScriptFinished += OnEvalJavaScriptFinished;
		_webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
		_webView.url = webViewUrl;
		_webView.Load();

		UISprite _closeButton = closeButton.GetComponent<UISprite>();
	}

    /// <summary>
    /// 接受jquery发出的消息，只接受设置好对应的特殊字符串
    /// </summary>
    /// <param name="webView"></param>
    /// <param name="message"></param>
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        // Only the exact message path "close" closes the dialog; any other message is ignored.
        if (string.Equals(message.path, "close"))
        {
            Hide();
        }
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
        if (webView == _webView)
        {
            Hide();
            return true;
        }
        return false;
    }

    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        // The pixel margins are divided by the screen scale with integer division, and both
        // orientations use the same insets.
        int scale = UniWebViewHelper.screenScale;
        if (orientation == UniWebViewOrientation.Portrait) {
			return new UniWebViewEdgeInsets(webToTop / scale, webToLeft / scale, webToDown / scale, webToRight / scale); 
        } else {
			return new UniWebViewEdgeInsets(webToTop / scale, webToLeft / scale, webToDown / scale, webToRight / scale); 
        }
    }

    void Hide()
    {
        // Hide needs _webView set by an earlier open.
        _webView.Hide();
        _webView.OnReceivedMessage -= OnReceivedMessage;
        _webView.OnLoadComplete -= OnLoadComplete;
        _webView.OnWebViewShouldClose -= OnWebViewShouldClose;
        _webView.OnEvalJavaScriptFinished -= OnEvalJavaScriptFinished;
		_webView.InsetsForScreenOreitation -= InsetsForScreenOreitation;
		if (titleUILabel != null)
		{
			// The title is cleared so a later URL-only open does not show the old title.
			titleUILabel.text = string.Empty;
		}
		
        this.gameObject.SetActive(false);
    }

    public void OnClickClose()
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
