using UnityEngine;

/* Attach to object you want to focus on */
public class Target : MonoBehaviour {
	
	private void Start()
	{
		// This is done in Start because CameraController only registers itself with Level in its
		// Awake.
		Level.instance.cameraController.target = transform;
	}
}
