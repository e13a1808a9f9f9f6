/*
 * Lays out NGUI child objects in a grid of at most maxRows by maxColumns cells, stopping after
 * maxItemCount items, by reusing objects already in m_ListObj and cloning template for the rest.
 * Init runs from Start when bAutoRun is set, or from ReBuild after new limits are stored and
 * surplus items destroyed. When filling stops at the item limit it resets an enclosing
 * UIScrollView and recenters an enabled UICenterOnChildDerive; afterwards a DragToScale on the
 * same object is initialised from the horizontal gap between the first two children.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIItemStorageDerive : MonoBehaviour
{
    //这个方法是一个扩展  可以横向和竖向等排列的ui物体的模板
    public GameObject template;
    public bool bCenter;
    public float x_spacing;
    public float y_spacing;
    public int maxItemCount = 8;
    public int maxRows = 4;
    public int maxColumns = 4;
    public int padding = 10;
    public string strCompoentName = string.Empty;
    [SerializeField]
    private bool bAutoRun = true;
    public List<GameObject> m_ListObj = new List<GameObject>();

    void Awake()
    {
        // Shifts the container up by padding plus half a row, e.g. padding 10 and y_spacing 60
        // raise it by 40.
        if (bCenter)
        {
            Vector3 pos = transform.localPosition;
            pos.y += padding + y_spacing / 2;
            transform.localPosition = pos;
        }
    }

    void Start()
    {
        if(bAutoRun)
            Init();
    }

    private void Init()
    {
        DragToScale script = transform.GetComponent<DragToScale>();
        if (template != null)
        {
            int count = 0;
            List<GameObject> List = new List<GameObject>();
            for (int i = 0; i < maxRows; ++i)
            {
                if (count >= maxItemCount)
                    break;

                for (int j = 0; j < maxColumns; ++j)
                {
                    if (maxItemCount == 0)
                        break;

                    GameObject go;
                    // Cells are numbered row by row as j + i * maxColumns; an existing object at
                    // that index is reused, otherwise a new one is cloned.
                    if (j + i * maxColumns >= m_ListObj.Count)
                    {
                        UIVIPEachItem component = template.GetComponent<UIVIPEachItem>();
                        if (component != null)
                        {
                            // The template itself is modified before cloning, so the clone carries
                            // the column index j, not the flat cell index, and the name built from
                            // it.
                            component.eachItemIndex = j;
                            component.gameObject.name = "VIP" + j;
                        }
                        if (script != null)
                        {
                            go = AddChild(gameObject, template, new Vector3(script.minScale, script.minScale, 1f));
                        }
                        else
                        {
                            go = NGUITools.AddChild(gameObject, template);
                        }
                    }
                    else
                    {
                        go = m_ListObj[j + i * maxColumns];
                    }
                    List.Add(go);

                    Transform t = go.transform;
                    // Each item sits at its cell centre, counting right and down from the top-left
                    // corner: with padding 10, x_spacing 100 and j = 1, x = 10 + 1.5 * 100 = 160.
                    t.localPosition = new Vector3(padding + (j + 0.5f) * x_spacing, -padding - (i + 0.5f) * y_spacing, 0f);
                    
                    // 填充结束
                    if (++count >= maxItemCount)
                    {
                        UIScrollView sv = NGUITools.FindInParents<UIScrollView>(transform);
                        if (sv != null)
                        {
                            sv.ResetPosition();
                        }
                        // 兼容居中的脚本
                        UICenterOnChildDerive center = transform.GetComponent<UICenterOnChildDerive>();
                        if (center != null && center.enabled)
                        {
                            center.Recenter();
                        }

                        break;
                    }
                }
            }
            // Only the objects placed in this pass are kept in the list.
            m_ListObj = List;
        }

        //类最后执行的操作
        if (script != null)
        {
            if (transform.childCount >= 2)
            {
                // Passes the horizontal distance between the first two children to
                // DragToScale.Init; with fewer than two children it is not called.
                script.Init(Mathf.Abs(transform.GetChild(0).localPosition.x - transform.GetChild(1).localPosition.x));
            }
        }
    }

    public void ReBuild(int _maxItemCount)
    {
        ReBuild(maxColumns, maxRows, _maxItemCount);
    }

    public void ReBuild(int _maxColumns, int _maxRows, int _maxItemCount)
    {
        maxColumns = _maxColumns;
        maxRows = _maxRows;
        maxItemCount = _maxItemCount;

        // Objects at indices from min(columns * rows, maxItemCount) upward can no longer be
        // placed, so they are destroyed before Init lays out the rest; e.g. a 4 x 4 grid with 10
        // items destroys from index 10 on.
        if (m_ListObj.Count > Mathf.Min(maxColumns * maxRows, maxItemCount))
        {
            List<GameObject> list = new List<GameObject>();
            for (int i = Mathf.Min(maxColumns * maxRows, maxItemCount); i < m_ListObj.Count; i++)
            {
                list.Add(m_ListObj[i]);
            }
            for (int i = 0; i < list.Count; i++)
            {
                GameObject.Destroy(list[i]);
            }
            list.Clear();
        }

        Init();
    }

    public GameObject AddChild(GameObject parent, GameObject prefab, Vector3 threLocalScale)
    {
        GameObject gameObject = Instantiate(prefab) as GameObject;
        if (gameObject != null && parent != null)
        {
            Transform transform = gameObject.transform;
            transform.parent = parent.transform;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = threLocalScale;
            gameObject.layer = parent.layer;
        }
        return gameObject;
    }
}
