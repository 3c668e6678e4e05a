/*
 * Turns an on-screen steering wheel by finger drag and hands half its angle to the player car each
 * frame. A touch that begins near the wheel claims it by fingerId. While it is held, the change in
 * the finger's angle from straight up, measured around the wheel's screen position, moves
 * wheelAngle, which is then clamped to plus or minus maximumAngle. Ending or cancelling that touch
 * releases the wheel and keeps its angle.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]

public class WheelRotation : MonoBehaviour {
	public Camera guiCamera;
	public PlayerCar playerCar;
	public float maximumAngle = 80.0f;
	private float wheelAngle;
	private float wheelTempAngle;
	private bool wheelBeingHeld = false;
	private Transform t;
	private SpriteRenderer image;
	private int touchId = -1;
	private float touchRadius = 2.8f;
	private Vector2 wheelPosition = Vector2.zero;
	
	void Awake () {
		t = transform;
		image = GetComponent<SpriteRenderer>();
		
		// Compared against a squared distance, so a sprite 1.8 units wide gives a threshold of 2.8
		// in squared world units.
		touchRadius = image.bounds.size.x + 1;
	}
	
	void Start () {
		// Found once, so the wheel is expected to stay in place on screen afterwards.
		wheelPosition = guiCamera.WorldToScreenPoint(t.position);
		playerCar = Level.instance.playerCar;
	}
	
	void Update () {
		if(playerCar == null) {
			return;
		}
		
		t.rotation = Quaternion.AngleAxis(wheelAngle, Vector3.forward);
		// At the 80 degree limit the car receives 40.
		playerCar.angle = wheelAngle / 2;
		
		if(wheelBeingHeld == true) {
			Vector2 mp = Vector2.zero;
			//Calculate mouse/finger position
			for (int i = 0; i < Input.touchCount; i++) {
				Touch T = Input.GetTouch(i);
				// Only the finger that claimed the wheel steers it.
				if(touchId == T.fingerId) {
					mp = T.position;
					if(T.phase == TouchPhase.Ended || T.phase == TouchPhase.Canceled) {
						wheelBeingHeld = false;
					}
				}
			}
			//Calculate the angle
			float tempAngle = Vector2.Angle(Vector2.up, mp - wheelPosition);
			
			//Move the wheel angle
			if(Vector2.Distance(mp, wheelPosition) > 20) {
				// Vector2.Angle is unsigned, from 0 to 180, so the finger's side picks the sign:
				// on the right, moving from 30 to 50 degrees lowers wheelAngle by 20.
				if(mp.x > wheelPosition.x) {
					wheelAngle -= (tempAngle - wheelTempAngle);
				} else {
					wheelAngle += (tempAngle - wheelTempAngle);
				}
			}
			
			//Clamp wheel angle
			if(wheelAngle > maximumAngle) {
				wheelAngle = maximumAngle;
			} else if(wheelAngle < -maximumAngle) {
				wheelAngle = -maximumAngle;
			}
			
			//Store angle
			wheelTempAngle = tempAngle;
		} else {
			//Check if the wheel is touched
			if(Input.touchCount > 0) {
				for (int i = 0; i < Input.touchCount; i++) {
					Touch T = Input.GetTouch(i);
					if(T.phase == TouchPhase.Began) {
						Vector3 tp = guiCamera.ScreenToWorldPoint(T.position);
						// Matching z makes the distance check use x and y only.
						tp.z = t.position.z;
						float touchDifference = (t.position - tp).sqrMagnitude;
						if(touchDifference < touchRadius) {
							wheelBeingHeld = true;
							// Sets the reference angle, so the first held frame adds no jump.
							wheelTempAngle = Vector2.Angle(Vector2.up, T.position - wheelPosition);
							touchId = T.fingerId;
						}
					}
				}
			}
		}		
	}
	
	Vector2 GetMousePosition() {
		Vector2 mp = Vector2.zero;
		mp.x = Input.mousePosition.x;
		mp.y = Input.mousePosition.y;
		
		return mp;
	}
}
