using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraController : MonoBehaviour
{
	public Transform target;
	[HideInInspector]
	public float xMin = -10;
	[HideInInspector]
	public float zMin = -10;
	[HideInInspector]
	public float xMax = 10;
	[HideInInspector]
	public float zMax = 10;
	public float dampTime = 0.3f;
	private Vector3 velocity = Vector3.zero;
	public bool usePixelSnap;
	private Vector3 tr;
	private Vector3 bl;
	
	private Transform t;
	private Vector3 unitsPerPixelRatio;
	
	private void Awake()
	{
		// Level.instance must already be set when this runs, so Level's Awake has to run before
		// this one.
		Level.instance.cameraController = this;
		
		t = transform;
		
		// This must run before SetPosition in Start, because it moves the camera to x 0, z 0 so
		// that tr and bl hold screen-corner offsets relative to the camera.
		GetScreenIntersection();
		GetPixelRatio();
	}
	
	private void GetPixelRatio()
	{
		// We have to calc this because in ortho camera the ppu (for us) is not a good measurement of our world size
		Vector3 centerPos = new Vector3( Screen.width / 2, Screen.height/2, t.position.y );
		Vector3 p1 = Camera.main.ScreenToWorldPoint(centerPos);
		Vector3 p2 = Camera.main.ScreenToWorldPoint(centerPos + Vector3.left + Vector3.down);
		// This is the world distance covered by one screen pixel on each axis, and the pixel snap
		// in Update rounds to it.
		unitsPerPixelRatio = p1-p2;
	}
	
	private void Start()
	{
		SetPosition();
	}
	
	private void SetPosition()
	{
		// Change position to player position, also keep y
		Vector3 tempPos = target.position;
		tempPos.y = t.position.y;
		
		t.position = tempPos;
	}
	
	private void GetScreenIntersection()
	{
		// Get world coords for screen first (set to 0,0)
		Vector3 tempPos = Vector3.zero;
		tempPos.y = t.position.y;
		t.position = tempPos;
		
		// The depth equals the camera height, so the corners are taken on the ground plane.
		tr = camera.ViewportToWorldPoint(new Vector3(1,1,t.position.y));
		bl = camera.ViewportToWorldPoint(new Vector3(0,0,t.position.y));
	}
	
	private void KeepInBorders()
	{
		Vector3 position = t.position;
		// Set world limits
		if(position.x + tr.x > xMax)
			position.x = xMax - tr.x;
		if(position.x + bl.x < xMin)
			position.x = xMin - bl.x;
		if(position.z + tr.z > zMax)
			position.z = zMax - tr.z;
		if(position.z + bl.z < zMin)
			position.z = zMin - bl.z;
		
		t.position = position;
	}
	
	private void Update()
	{
		if(target == null)
			return;
		
		Vector3 tempPos = target.position;
		tempPos.y = t.position.y;

		if(usePixelSnap)
		{
			// Damp the difference in pixels units 
			Vector3 dampedPos = Vector3.SmoothDamp(t.position, tempPos, ref velocity, dampTime);
	
			// Snap on pixel unit widths for crisp sprites (also can help to avoid seams, but there are other ways to avoid that too like blown up sprite)
			float pixelX = Mathf.Round(dampedPos.x / unitsPerPixelRatio.x);
			tempPos.x = pixelX * unitsPerPixelRatio.x;
			float pixelZ = Mathf.Round(dampedPos.z / unitsPerPixelRatio.z);
			tempPos.z = pixelZ * unitsPerPixelRatio.z;
		}

		// Without pixel snap the camera jumps straight onto the target with no damping.
		t.position = tempPos;
		
		KeepInBorders();
	}
	
	public bool IsInBounds(Vector3 _position)
	{
		bool result = true;
		
		// There is a 3-unit margin inside the limits; with xMax 10, any x above 7 counts as out of
		// bounds.
		if(_position.x > xMax - 3)
		{
			result = false;
		}
		else if(_position.x < xMin + 3)
		{
			result = false;
		}
		
		if(_position.z > zMax - 3)
		{
			result = false;
		}
		else if(_position.z < zMin + 3)
		{
			result = false;
		}
		
		return result;
	}

}
