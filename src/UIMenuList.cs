/*
 * Menu list state whose show button slides the list in or out, playing its position tween forward
 * or in reverse over 0.25 seconds each way.
 */
using UnityEngine;

public class UIMenuList : UIState {

	public TweenPosition tween;
	
	void Start () 
	{
		State = UI_STATE.MenuBtnList;
		base.Start();
	}
	
	
	private bool bShow = false;
	public void OnClickShowBtn()
	{
		SDebug.Log (bShow);
		if (bShow) {

			tween.duration = 0.25f;
			tween.PlayReverse();
		}
		else {
			tween.duration = 0.25f;
			tween.PlayForward();
		}
		bShow = !bShow;
		
		AudioController.Play ("UIClick");
	}
}
