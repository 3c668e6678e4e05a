/*
 * Places the object at one of nine anchor points of its camera's pixel rectangle, turned into
 * world space at a set distance and then shifted by a world offset. Start calls SetPosition once,
 * which needs MakeSceenPoint to fill screenPoint before converting it. With ExecuteInEditMode it
 * also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AlignToScreen : MonoBehaviour {
	public enum aligning{
		Center = 0,
		TopLeft = 1,
		Top = 2,	
		TopRight = 3,		
		Left = 4,
		Right = 5,	
		BottomLeft = 6,
		Bottom = 7,	
		BottomRight = 8		
	}
	public Camera alignCamera;
	/// <summary>
	/// Becomes the z of screenPoint, which ScreenToWorldPoint reads as distance in front of the
	/// camera in world units.
	/// </summary>
	public float depth = 5;
	public aligning position;
	public bool updatePosition;
	public Vector3 offset = new Vector3();
	private float halfHeight;
	private float halfWidth;
	private float screenHeight;
	private float screenWidth;
	private Vector3 screenPoint;
	private Vector3 worldPoint;
	
	void Start () {
		SetPosition();
	}
	
	void SetPosition () {
		if (alignCamera) {
			MakeSceenPoint();
			worldPoint = alignCamera.ScreenToWorldPoint(screenPoint);
			transform.position = worldPoint + offset;
		} else if (Application.isPlaying) {
			Debug.LogWarning("Asign a camera to the AlignToScreen script in " + gameObject.name);
		}
	}
	
	public void MakeSceenPoint () {
		
		// Pixel coordinates start at the bottom-left, so screenHeight is the top edge and 0 the
		// bottom.
		screenWidth = alignCamera.pixelWidth;
		screenHeight = alignCamera.pixelHeight;
		
		halfWidth = screenWidth / 2; //horizontal middle
		halfHeight = screenHeight / 2; //vertical middle
		
		// For an 800 by 480 camera, Top gives (400, 480, depth) and BottomRight gives (800, 0,
		// depth).
		switch(position) {
		case aligning.Center:
			screenPoint = new Vector3(halfWidth, halfHeight, depth); //CENTER
			break;
		case aligning.TopLeft:
			screenPoint = new Vector3(0, screenHeight, depth); //TOP LEFT
			break;
		case aligning.Top:
			screenPoint = new Vector3(halfWidth, screenHeight, depth); //TOP
			break;
		case aligning.TopRight:
			screenPoint = new Vector3(screenWidth, screenHeight, depth); //TOP RIGHT
			break;
		case aligning.Left:
			screenPoint = new Vector3(0, halfHeight, depth); //LEFT
			break;
		case aligning.Right:
			screenPoint = new Vector3(screenWidth, halfHeight, depth); //RIGHT
			break;
		case aligning.BottomLeft:
			screenPoint = new Vector3(0, 0, depth); //BOTTOM LEFT
			break;
		case aligning.Bottom:
			screenPoint = new Vector3(halfWidth, 0, depth); //BOTTOM
			break;
		case aligning.BottomRight:
			screenPoint = new Vector3(screenWidth, 0, depth); //BOTTOM RIGHT
			break;
		}
	}
}
