/*
 * Turns mouse buttons and EventSystem pointer events into press and release of one on-screen zone,
 * and charges score through the shared GameController. A press costs 0.4 points, shows bumFx and
 * starts a hold timer. While the zone is held, Update deducts a growing amount each frame until
 * release, or until MarkFX resets the timer. Desktop input is polled in Update by object name;
 * mobile input arrives through the pointer callbacks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler 
{
	private Vector3 startPosition;
	[SerializeField]
	private GameController controller;
	[SerializeField]
	private GameObject joystick;
	[SerializeField]
	private GameObject bumFx;

	private bool touch;
	private bool mobile;

	private float withoutFXTime;
	
	// Use this for initialization
	void Start () 
	{
		startPosition = joystick.transform.position;
		// Only Android and iOS builds set mobile, and every pointer callback below is gated on it.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			mobile = true;
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
		    
		}
		else
		{
			// On desktop each zone answers to one mouse button anywhere on screen: ZoneLeft to the
			// left button, ZoneRight to the right.
			if (gameObject.name.Equals("ZoneLeft"))
			{
				if (Input.GetMouseButtonDown(0))
				{
					OnTouchDown();
				}
				else if (Input.GetMouseButtonUp(0))
				{
					OnTouchUp();
				}				
			}
			if (gameObject.name.Equals("ZoneRight"))
			{
				if (Input.GetMouseButtonDown(1))
				{
					OnTouchDown();
				}
				else if (Input.GetMouseButtonUp(1))
				{
					OnTouchUp();
				}				
			}
		}
		if (touch)
		{
			// Each frame deducts the whole accumulated value, so the penalty grows with hold time:
			// after one second held, every frame subtracts about 0.2.
			withoutFXTime += Time.deltaTime * 0.2f;
			controller.AddScore(-withoutFXTime);
		}
	}

	private void WorkWithInput(Vector3 click, TouchPhase phase)
	{
		// With a zero direction the ray only tests the single world point under the screen
		// position.
		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(click), Vector2.zero);
		if (hit.collider != null && hit.collider.gameObject == gameObject)
		{
			switch (phase)
			{
				case TouchPhase.Began:
					OnTouchDown();
					break;
				case TouchPhase.Moved:
					break;
				case TouchPhase.Ended:
					OnTouchUp();
					break;
				case TouchPhase.Canceled:
					OnTouchUp();
					break;
				
			}
		}
	}
	public void OnTouchDown()
	{
		controller.AddScore(-0.4f);
		withoutFXTime = 0;
		touch = true;
		bumFx.SetActive(true);
	}

	public void OnTouchUp()
	{
		touch = false;
		bumFx.SetActive(false);
	}

	public void OnPointerDown(PointerEventData eventData) 
	{
		// The touch check stops a second 0.4 charge when the pointer entered the zone before
		// pressing.
		if (mobile && !touch)
			OnTouchDown();
	}

	public void OnPointerUp(PointerEventData eventData) 
	{
		if (mobile)
			OnTouchUp();
	}
	
	public void OnPointerEnter(PointerEventData eventData) 
	{
		if (mobile)
			OnTouchDown();
	}

	public void OnPointerExit(PointerEventData eventData) 
	{
		if (mobile)
			OnTouchUp();
	}

	public void MarkFX()
	{
		withoutFXTime = 0f;
	}
}
