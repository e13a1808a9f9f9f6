// Replacement for the NGUI package: the widgets hold their values (and print what a player would
// see when a shown label's text changes), tweens run over time in Update, lists reposition as plain
// calls, Localization reads NGUI's CSV table (KEY,Language...) from a TextAsset.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;
    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }
    public void Add(T item)
    {
        if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(4, size * 2));
        buffer[size++] = item;
    }
}

public class UIRect : MonoBehaviour { }
public class UIWidgetContainer : MonoBehaviour { }

public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;
    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    /// <summary>
    /// Assumes a centred pivot at 100 pixels per unit and ignores rotation and scale, unlike NGUI:
    /// width 100 gives x at ±0.5 around the position.
    /// </summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position;
            float w = width / 200f, h = height / 200f;
            return new[] { p + new Vector3(-w, -h), p + new Vector3(-w, h), p + new Vector3(w, h), p + new Vector3(w, -h) };
        }
    }
    /// <summary>
    /// Empty here; NGUI's version resizes the widget to its content.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public virtual Type type { get; set; }
    public float fillAmount { get; set; } = 1f;
}

public class UISpriteData { public string name; }

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList { get; set; } = new List<UISpriteData>();
}

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; }
    public UIAtlas atlas { get; set; }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
    string m_text = string.Empty;
    public int fontSize { get; set; } = 26;
    public string text
    {
        get { return m_text; }
        set
        {
            if (m_text == value) return;
            m_text = value ?? string.Empty;
            if (gameObject != null && gameObject.activeInHierarchy && m_text.Length > 0)
                PlayerLoop.Print("Label " + name + ": " + m_text);
        }
    }
}

public class UIInput : MonoBehaviour
{
    public enum InputType { Standard, AutoCorrect, Password }
    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }
    public InputType inputType;
    public Validation validation;
    public string defaultText { get; set; } = string.Empty;
    public string value { get; set; } = string.Empty;
}

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
    public string normalSprite { get; set; }
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    /// <summary>
    /// A stored flag here; NGUI's version reads and switches the button's collider.
    /// </summary>
    public virtual bool isEnabled { get; set; } = true;
}

/// <summary>Centres a child of its list: Recenter keeps the centred child (the first one when none is),
/// CenterOn moves to the one given; onCenter tells which child is now centred.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);
    public OnCenterCallback onCenter;
    public GameObject centeredObject { get; private set; }
    public void Recenter()
    {
        if ((centeredObject == null || centeredObject.transform.parent != transform) && transform.childCount > 0) centeredObject = transform.GetChild(0).gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
    public void CenterOn(Transform target)
    {
        centeredObject = target == null ? null : target.gameObject;
        if (onCenter != null) onCenter(centeredObject);
    }
}

public class UIScrollView : MonoBehaviour
{
    public UICenterOnChild centerOnChild;
    /// <summary>
    /// Empty here; NGUI's version moves the view back to its start.
    /// </summary>
    public void ResetPosition() { }
}


/// <summary>A bar or slider; onChange is what the inspector wires to run when the value changes.</summary>
public class UIProgressBar : UIWidgetContainer
{
    float m_value;
    public Action onChange;
    public float value
    {
        get { return m_value; }
        // No clamp to 0..1 here, unlike NGUI: setting 1.5 keeps 1.5 and raises onChange.
        set { if (m_value == value) return; m_value = value; if (onChange != null) onChange(); }
    }
}

public class UISlider : UIProgressBar { }


public class UIPopupList : UIWidgetContainer
{
    public List<string> items = new List<string>();
    public string value { get; set; }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    protected float factor;
    int direction;

    public void PlayForward() { direction = 1; enabled = true; }
    public void PlayReverse() { direction = -1; enabled = true; }
    /// <summary>
    /// Always factor 0 here; NGUI starts a tween that plays in reverse at 1.
    /// </summary>
    public void ResetToBeginning() { factor = 0f; Sample(0f); }

    /// <summary>
    /// Linear only, with no curve, delay or looping; at either end it stops but stays enabled,
    /// where NGUI disables it.
    /// </summary>
    void Update()
    {
        if (direction == 0) return;
        factor = Mathf.Clamp01(factor + direction * Time.deltaTime / Math.Max(duration, 0.0001f));
        Sample(factor);
        if (factor == 0f || factor == 1f) direction = 0;
    }

    protected abstract void Sample(float t);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}


public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix { get; set; }
}

public class UILocalize : MonoBehaviour
{
    public string key;
}

public class UICamera : MonoBehaviour
{
    public static BetterList<UICamera> list = new BetterList<UICamera>();
    public static Camera currentCamera;
    public static Camera mainCamera { get { return list.size > 0 ? list[0].GetComponent<Camera>() : Camera.main; } }
    void Awake() { list.Add(this); if (currentCamera == null) currentCamera = GetComponent<Camera>(); }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab == null ? new GameObject() : (GameObject)UnityEngine.Object.Instantiate(prefab);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.layer = parent == null ? go.layer : parent.layer;
        return go;
    }
    public static T FindInParents<T>(GameObject go) where T : Component { return go == null ? null : go.GetComponentInParent<T>(); }
    public static T FindInParents<T>(Transform trans) where T : Component { return trans == null ? null : trans.gameObject.GetComponentInParent<T>(); }
}

public class NGUIDebug : MonoBehaviour
{
    public static void Log(params object[] objs) { PlayerLoop.Print("NGUIDebug: " + string.Join(" ", objs)); }
}

/// <summary>NGUI's localisation: a CSV table whose first row is "KEY,&lt;language&gt;..." and each
/// further row a key with its texts; Get answers the key itself when the table lacks it.</summary>
public static class Localization
{
    static readonly Dictionary<string, string> table = new Dictionary<string, string>();

    /// <summary>
    /// Always reads the first language column, cells[1]; NGUI picks the column of the chosen
    /// language.
    /// </summary>
    public static void Load(TextAsset asset)
    {
        table.Clear();
        bool header = true;
        foreach (string raw in asset.text.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            if (line.Length == 0) continue;
            List<string> cells = SplitCsv(line);
            if (header) { header = false; continue; }
            if (cells.Count > 1) table[cells[0]] = cells[1].Replace("\\n", "\n");
        }
    }

    public static string Get(string key) { return key != null && table.TryGetValue(key, out string v) ? v : key; }

    static List<string> SplitCsv(string line)
    {
        List<string> cells = new List<string>();
        System.Text.StringBuilder cell = new System.Text.StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char ch = line[i];
            if (quoted)
            {
                if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
                else if (ch == '"') quoted = false;
                else cell.Append(ch);
            }
            else if (ch == '"') quoted = true;
            else if (ch == ',') { cells.Add(cell.ToString()); cell.Clear(); }
            else cell.Append(ch);
        }
        cells.Add(cell.ToString());
        return cells;
    }
}
