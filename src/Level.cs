/*
 * Holds the scene's single instance, reached by other scripts through the static field. It counts
 * trigger contacts reported by ColliderCheck and, once that count stays at 4 for timeOnSpot
 * seconds, records the current time and fades to the win scene.
 */
using UnityEngine;

/* Class to control everything in the scene */
public class Level : MonoBehaviour {
	
	public static Level instance;

	public PlayerCar playerCar;
	public CameraController cameraController;
	public float timeOnSpot = 2.5f;
	
	public Transform parkingSpot;
	
	private bool isParked;

	private int _colliderInBox;
	public int colliderInBox
	{
		get
		{
			return _colliderInBox;
		}
		set
		{
			_colliderInBox = value;
			
			// Player weggehaald
			if(isParked && _colliderInBox < 4)
			{
				isParked = false;
				CancelInvoke("LevelComplete");
			}
			// Player op positie
			else if(_colliderInBox == 4)
			{
				isParked = true;
				// If the count drops below 4 before this fires, the branch above cancels it.
				Invoke("LevelComplete", timeOnSpot);
			}
			
		}
	}
	
	private void Awake()
	{
		instance = this;
	}
	
	private void LevelComplete()
	{
		LevelManager.instance.lastGainedTime = GuiInstance.instance.currentTime;
		CameraFade.StartAlphaFade(Color.black, false, 0.5f, 0, GotoWinScene);
	}
	
	private void GotoWinScene()
	{
		Application.LoadLevel ("Win");
	}
}
