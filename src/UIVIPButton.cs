/*
 * Steps a centered NGUI scroll list of VIP cards one child at a time. Start caches the transform
 * and its UICenterOnChild, and each button reads the centered card's eachItemIndex as a child
 * position to recenter on the next or previous child, doing nothing at either end.
 */
using UnityEngine;
using static SC_Protocol;

public class UIVIPButton : MonoBehaviour 
{
	private Transform tran;
	private UICenterOnChild center;
	// Use this for initialization
	void Start () 
	{
		tran = transform;
		center = tran.GetComponent<UICenterOnChild>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnLeftButton()
	{
		// This treats eachItemIndex as the card's sibling index; "left" moves to index + 1, up to
		// the last child.
		if (center != null && center.centeredObject.GetComponent<UIVIPEachItem>().eachItemIndex < tran.childCount - 1)
		{
			center.CenterOn(tran.GetChild(center.centeredObject.GetComponent<UIVIPEachItem>().eachItemIndex + 1));			
		}
	}

	public void OnRightButton()
	{
		if (center != null && center.centeredObject.GetComponent<UIVIPEachItem>().eachItemIndex > 0)
		{
			center.CenterOn(tran.GetChild(center.centeredObject.GetComponent<UIVIPEachItem>().eachItemIndex - 1));			
		}
	}
}
