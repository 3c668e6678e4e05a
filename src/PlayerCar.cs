using UnityEngine;

public class PlayerCar : MonoBehaviour {
	
	private Transform t;
	
	public float forwardSpeed = 7.0f;
	public float backwardSpeed = -5.0f;
	private float speed;
	
	[Range(-80,80)]
	public float angle;
	public Transform[] frontWheels;
	
	private Transform arrow;
	
	private Transform target;
	
	private bool isDying;
	
	private void Awake()
	{
		t = transform;
		// Registered in Awake so GasBrake can read it in Start.
		Level.instance.playerCar = this;
		
		// Forced to be a trigger so that touching Die, MovingCar and ParkingEnd colliders arrives
		// as trigger events.
		collider.isTrigger = true;
	}
	
	private void Start()
	{
		target = Level.instance.parkingSpot;
		arrow = GuiInstance.instance.arrow;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isDying)
			return;
		
		foreach(Transform frontWheel in frontWheels)
		{
			// The wheels turn half the steering angle, since angle/3*1.5 equals angle*0.5; an
			// angle of 80 gives 40 degrees.
			frontWheel.localRotation = Quaternion.AngleAxis(angle/3*1.5f, Vector3.down);
		}
			
		if(!Mathf.Approximately(0.0f, speed))
		{
			t.Translate(Vector3.forward * Time.deltaTime * speed);
			// Turning scales with speed/forwardSpeed, so a stopped car does not turn and reversing
			// turns the other way; at -5 against 7 it turns at -5/7 of angle per second.
			t.Rotate(Vector3.down, angle * Time.deltaTime * (speed/forwardSpeed));
		}
		
		CarMomentum();
		
		UpdateArrow();
		CheckBounds();
	}
	
	private void CheckBounds()
	{
		if(!Level.instance.cameraController.IsInBounds(t.position))
		{
			GameOver();
		}
	}
	
	private void UpdateArrow()
	{
		if(Vector3.Distance(t.position, target.position) > 2 )
		{
			Vector3 dir = target.position - t.localPosition;
			dir.y = 0;
			float angle = Vector3.Angle( dir, Vector3.forward);
			// Use difference in x or y to determine direction
			if(dir.x > 0)
			{
				// Vector3.Angle has no sign (0 to 180), so the side the target lies on sets the
				// sign.
				angle *= -1;	
			}
			arrow.transform.eulerAngles = new Vector3(0,0,angle);
			
		}
	}
	
	private void CarMomentum()
	{
		// Simulate some forward momentum
		float speedChange = 5.0f * Time.deltaTime;
		// We have a positive or negative speed that's higher than the slowdown, slow down
		if(Mathf.Abs(speedChange) > Mathf.Abs(speed))
		{
			speed = 0;
		}
		else
		{
			// Slow down, doesn't matter if slow down value below 0 or above
			if(speed > 0)
			{
				speed -= speedChange;
			}	
			else
			{
				speed += speedChange;
			}
		}
	}

	public void Forward()
	{
		// Gas adds 14 per second, capped at forwardSpeed; after momentum the net gain while held
		// is 9 per second.
		float speedChange = 14 * Time.deltaTime;
		// New speed has crossed the forward speed, adjust it
		if(speed+speedChange>forwardSpeed)
		{
			speed = forwardSpeed;	
		}
		else
		{
			speed+=speedChange;
		}
	}
	
	public void Backward()
	{
		float speedChange = 14 * Time.deltaTime;
		// If we are backwards, faster don't slow down as fast, otherwise slowdown
		if(speed + speedChange * 1.3f > 0)
		{
			speed -= speedChange * 1.3f;
		}
		// speed is not positive, we can increase backwards speed up until backward speed
		else if(speed - speedChange < backwardSpeed)
		{
			speed = backwardSpeed;
		}
		else
		{
			speed -= speedChange;
		}
	}
	
	// Have to do this because of rotation
	private void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Die"))
		{
			GameOver();
		}
		else if(other.CompareTag("MovingCar"))
		{
			GameOver();
			// Freezes the animation of the car that was hit.
			other.gameObject.GetComponentInParent<Animator>().speed = 0;
		}
	}
	
	private void GameOver()
	{
		if(isDying)
			return;
		SoundManager.instance.PlayFx("Crash");
		// Stops Update, so CheckBounds does not call GameOver again every frame during the fade.
		isDying = true;
		LevelManager.instance.lastGainedTime = GuiInstance.instance.currentTime;
		CameraFade.StartAlphaFade(Color.black, false, 0.5f, 1, DoGameOver);
	}
	
	private void DoGameOver()
	{
		Application.LoadLevel("Fail");
	}
}
