/*
 * Fills the icon grid: Initialize sizes the item storage for every configured icon, then hands
 * each icon's config to the UIIconItem at the same index.
 */
using UnityEngine;

public class UIChangeIcon : MonoBehaviour
{
    [SerializeField]
    private UIItemStorageDerive itemStorage;

    public void Initialize()
    {        
        int total = GameConfigure.Instance.icons.Count;
        // Four columns with rows rounded up, so 10 icons give 3 rows.
        itemStorage.ReBuild(4, (total + 3) / 4, total);

        for (int i = 0; i < total; i++)
        {
            IconLock lockData = GameConfigure.Instance.icons[i];

            UIIconItem item = itemStorage.m_ListObj[i].GetComponent<UIIconItem>();
            item.Init(lockData);            
        }
    }

    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
    }
}
