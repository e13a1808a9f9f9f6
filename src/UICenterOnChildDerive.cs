/*
 * Whenever the centering settles on a child, each child with a UIRoomItem gets a reference back to
 * this component, and only the centered child has isCenter set to true.
 */
using UnityEngine;

/// <summary>
/// 项目自己的居中脚本: 居中到哪个房间, 就把那个 UIRoomItem 标为居中 (再点一下才进入),
/// 并把自己交给各个房间, 点不在中间的房间时先居中到它
/// </summary>
public class UICenterOnChildDerive : UICenterOnChild
{
    void Awake()
    {
        onCenter += OnCenterItem;
    }

    void OnCenterItem(GameObject centered)
    {
        foreach (Transform child in transform)
        {
            UIRoomItem item = child.GetComponent<UIRoomItem>();
            if (item != null)
            {
                item.centerOnChild = this;
                item.isCenter = child.gameObject == centered;
            }
        }
    }
}
