/*
 * Pages this transform between level fields. A horizontal swipe longer than the threshold, or a
 * call to GoToLeft or GoToRight, picks the neighbouring field, saves its index in PlayerPrefs,
 * updates the arrows and lerps over 0.38 s. The moving flag rejects further pages until that
 * coroutine ends. A touch that ends without paging is raycast against touchInputMask and sends
 * OnTouchUp to whatever it hits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelFieldsHandler : MonoBehaviour {
	
	public GameObject arrowLeft;
	public GameObject arrowRight;
	public GameObject[] fields;

	private int currentField;

	public LayerMask touchInputMask;
	private Transform t;
	float minSwipeLength = 50.0f;
	// For a mobile of maximum screen size, the amount of pixels that are on one unit in the game
	float pixelsPerUnit;
	float minUnitSwipeLength = 2.0f;
	private Vector2 firstPressPos;
	
	
	private bool canSwipe;
	private bool swiping;
	
	private bool moving;
	
	void Awake()
	{
		CameraFade.StartAlphaFade( Color.black, true, 0.4f );

		t = transform;
		
		// Restores the last field shown; GetInt returns 0 when the key is unset.
		currentField = PlayerPrefs.GetInt("currentField");
		// With one field there is nowhere to page, so swipes are ignored, but taps still work.
		canSwipe = fields.Length > 1;
		
		// Get pixels that are one unit in mobile max screen size
		pixelsPerUnit = Camera.main.pixelHeight / 10;
		// The threshold is two tenths of the pixel height, using integer division: at 1080 px that
		// gives 108 px per unit and a 216 px swipe.
		minSwipeLength = pixelsPerUnit * minUnitSwipeLength;
	}
	
	void Start()
	{
		Vector3 newPos = Vector3.zero;
		
		newPos.x = fields[currentField].transform.position.x;
		newPos.y = 1;
		newPos.z = -50;
		transform.position = newPos;
		
		UpdateArrows();
	}
	
	void Update () 
	{
		DetectSwipe();
	}
	
	void UseKeys()
	{
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			GoToLeft();	
		}
		
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			GoToRight();	
		}
		if(Input.GetMouseButtonUp(0))
        {
           Ray ray = camera.ScreenPointToRay(Input.mousePosition);
           if(Physics.Raycast(ray, out hit, 100, touchInputMask))
           {
				GameObject recipient = hit.transform.gameObject;
				recipient.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private RaycastHit hit;
	
	
	void DetectSwipe()
	{
		if (Input.touches.Length > 0)
		{
			// Only the first touch is read, and this local shadows the transform field t.
			Touch t = Input.GetTouch(0);
			
			if (t.phase == TouchPhase.Began)
			{
				firstPressPos = new Vector2(t.position.x, t.position.y);
			}
			if (canSwipe && !swiping && t.phase == TouchPhase.Moved)
			{
				// A finger moving left pages right, and the reverse. swiping stays set until the
				// touch ends, so one drag pages at most once.
				if (t.position.x < firstPressPos.x - minSwipeLength)
				{
					GoToRight();
					swiping = true;
				}
				else if (t.position.x > firstPressPos.x + minSwipeLength)
				{
					GoToLeft();
					swiping = true;
				}
			}
			if (t.phase == TouchPhase.Ended)
			{
				// A drag that already paged is not also treated as a tap.
				if (!swiping)
				{
					Ray ray = camera.ScreenPointToRay(t.position);
					if(Physics.Raycast(ray, out hit, 100, touchInputMask))
					{
						GameObject recipient = hit.transform.gameObject;
						recipient.SendMessage("OnTouchUp", hit.point, SendMessageOptions.DontRequireReceiver);
					}
				}
				swiping = false;
			}
		}
	}

	void UpdateArrows()
	{
		arrowLeft.SetActive(false);
		arrowRight.SetActive(false);
		
		if(currentField > 0)
		{
			arrowLeft.SetActive(true);
		}
		if(currentField < fields.Length-1)
		{
			arrowRight.SetActive(true);
		}
	}
	
	public void GoToLeft()
	{
		if(currentField>0 && !moving)
		{
			currentField--;
			Move();
			UpdateArrows();
		}
	}
	
	public void GoToRight()
	{
		if(currentField<fields.Length-1 && !moving)
		{
			currentField++;
			Move();
			UpdateArrows();
		}
	}
	
	private void Move()
	{
		PlayerPrefs.SetInt("currentField", currentField);
			moving = true;
			Vector3 newPos = Vector3.zero;
			
			newPos.x = fields[currentField].transform.position.x;
			newPos.y = 1;
			newPos.z = -50;
			
			StartCoroutine( MoveObject( t, t.position, newPos, (38.0f/100.0f) ));
	}
	
	/// <summary>
	/// i rises from 0 to 1 over time seconds; with 0.38 s the rate is about 2.63 per second. Lerp
	/// clamps, so a final overshoot of i lands exactly on endPos.
	/// </summary>
	IEnumerator MoveObject(Transform moveTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0.0f;
		float rate = 1.0f/time;
		while (i < 1.0f)
		{
			i += Time.deltaTime * rate;
			moveTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
		moving = false;
	}
}
