/*
 * Turns touches into input callbacks, ignoring touches that land on UI. Update reads touch 0:
 * click mode reacts only to Began, while continuous mode reacts to Began, Moved and Stationary.
 * RaycastCheck casts against the NGUI and cannon layers from each UI camera, then against
 * TK2DEVENT from the main camera. It calls CaptureCallback only when nothing was hit. Awake
 * publishes the instance through a static field.
 */
using UnityEngine;

public class UserInputCapture : MonoBehaviour
{
	public enum TouchType
	{
		kClick,
		kContinuous
	}

	public delegate void CaptureInputDelegate(Vector3 touchPos);

	public static UserInputCapture Instance;

	public CaptureInputDelegate CaptureCallback;

	[SerializeField]
	private TouchType m_touchType = TouchType.kContinuous;

	public void SetTouchType(TouchType type)
	{
		m_touchType = type;
	}

	private void Awake()
	{
		Instance = this;
		base.gameObject.name = "UserInputCaptureObj";
	}

	private void RaycastCheck(Vector3 pos)
	{
		Vector3 origin = Vector3.zero;
		LayerMask mask;
		for (int i = 0; i < UICamera.list.size; i++)
		{
			if (UICamera.list[i].GetComponent<Camera>() != null)
			{
				origin = UICamera.list[i].GetComponent<Camera>().ScreenToWorldPoint(pos);
			}
			// The ray starts at z = 100 and points toward -z with length 1000, so it reaches
			// colliders between z = 100 and z = -900.
			origin.z = 100f;
			mask = (1 << LayerMask.NameToLayer("NGUI")) | (1 << LayerMask.NameToLayer("NGUI_CANNON"));
			if (Physics.Raycast(origin, new Vector3(0f, 0f, -1f), 1000f, mask))
			{
				return;
			}
		}
		// This line is reached only when no UI ray hit anything. Unlike the UI rays, z keeps the
		// value ScreenToWorldPoint gives.
		origin = Camera.main.ScreenToWorldPoint(pos);
		mask = 1 << LayerMask.NameToLayer("TK2DEVENT");
		if (Physics.Raycast(origin, new Vector3(0f, 0f, -1f), 1000f, mask))
		{
			return;
		}
		if (CaptureCallback != null)
		{
			// The callback receives the raw screen position, not a world point.
			CaptureCallback(pos);
		}
	}

	private void Update()
	{
		if (Input.touchCount > 0)
		{
			if (m_touchType == TouchType.kClick)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					RaycastCheck(Input.GetTouch(0).position);
				}
			}
			else if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				RaycastCheck(Input.GetTouch(0).position);
			}
		}
	}
}
