// Stand-ins for a device, a renderer and a browser: ClockStone Audio Toolkit (AudioController),
// 2D Toolkit (tk2d sprites and text), UniWebView and the Umeng analytics SDK. They keep what they
// are asked and log it; nothing is played, drawn, browsed or reported.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioObject : MonoBehaviour { }

public class AudioController : MonoBehaviour
{
    public static readonly List<string> played = new List<string>();
    public static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
    public static string music;

    /// <summary>
    /// Records the ID and returns null, whereas ClockStone's Play returns the AudioObject it
    /// starts.
    /// </summary>
    public static AudioObject Play(string audioID) { lock (played) played.Add(audioID); return null; }
    public static AudioObject PlayMusic(string audioID) { music = audioID; PlayerLoop.Print("Music: " + audioID); return null; }
    public static bool Stop(string audioID) { if (music == audioID) music = null; return true; }
    public static void SetCategoryVolume(string name, float volume) { categoryVolumes[name] = volume; }
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public string spriteName { get; private set; }
    /// <summary>
    /// Always returns true, while 2D Toolkit's SetSprite returns false for a name the sprite
    /// collection lacks.
    /// </summary>
    public bool SetSprite(string spriteName) { this.spriteName = spriteName; return true; }
    public virtual void Build() { }
    public void MakePixelPerfect() { }
}

public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour
{
    public string text { get; set; }
    public Color color { get; set; } = Color.white;
}

public class tk2dSpriteFromTexture : MonoBehaviour
{
    public Texture texture;
    public void ForceBuild() { }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string playing;
    public void Play(string name) { playing = name; }
}

public struct UniWebViewMessage
{
    public string path { get; private set; }
}

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;
    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) { top = aTop; left = aLeft; bottom = aBottom; right = aRight; }
}

public static class UniWebViewHelper
{
    /// <summary>
    /// Fixed at 1, where UniWebView gives the device's screen scale.
    /// </summary>
    public static int screenScale { get { return 1; } }
}

/// <summary>A browser is not here: the view records the URL, "loads" it on the next frame and
/// answers the load event.</summary>
public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
    public delegate UniWebViewEdgeInsets InsetsForScreenOreitationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;
    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;
    public event InsetsForScreenOreitationDelegate InsetsForScreenOreitation;

    public string url { get; set; }
    public bool shown { get; private set; }
    public string spinnerText { get; private set; }

    public void Load()
    {
        PlayerLoop.Print("WebView load: " + url);
        // Always reports success a frame later, where UniWebView reports the real load result,
        // failures included.
        PlayerLoop.Post(() => { if (OnLoadComplete != null) OnLoadComplete(this, true, null); });
    }
    public void Show() { shown = true; }
    public void Hide() { shown = false; }
    public void SetSpinnerLabelText(string text) { spinnerText = text; }
}

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey { get; private set; }
        public static string ChannelId { get; private set; }
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            AppKey = appKey; ChannelId = channelId;
            PlayerLoop.Print("Umeng: start " + channelId);
        }
        public static void onResume(string appKey, string channelId) { PlayerLoop.Print("Umeng: resume"); }
        public static void onPause() { PlayerLoop.Print("Umeng: pause"); }
        public static void onKillProcess() { PlayerLoop.Print("Umeng: kill"); }
    }
}
