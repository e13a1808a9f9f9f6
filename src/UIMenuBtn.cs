/*
 * Toggle button that flips an arrow and scales a panel open or closed. m_bShow survives being
 * disabled, and OnEnable applies it again.
 */
using UnityEngine;

public class UIMenuBtn : MonoBehaviour {

	public GameObject flagObj;

	public TweenScale tweenScale;
	
	private bool m_bShow = false;
	
	void OnEnable()
	{
		Refesh (m_bShow);
	}
	
	void OnClick()
	{
		m_bShow = !m_bShow;
		Refesh (m_bShow);
		AudioController.Play ("UIClick");		
	}

	public void Refesh(bool bShow)
	{
		m_bShow = bShow;
		if (bShow) {

			// When open, the flag is turned 180° about Z and the tween grows from (0,0,1) to full
			// size. When closed, both are reversed. ResetToBeginning comes before PlayForward so
			// every toggle starts from the new from value.
			flagObj.transform.localEulerAngles = new Vector3(0,0,180);
			if(tweenScale != null)
			{
				tweenScale.from = new Vector3(0,0,1);
				tweenScale.to = Vector3.one;
				tweenScale.ResetToBeginning ();
		        tweenScale.PlayForward();
			}
		}
		else
		{ 
			flagObj.transform.localEulerAngles = Vector3.zero;
			if(tweenScale != null)
			{
				tweenScale.from = Vector3.one;
				tweenScale.to = new Vector3(0,0,1);
				tweenScale.ResetToBeginning ();
		        tweenScale.PlayForward();
			}
		}
	}
}
