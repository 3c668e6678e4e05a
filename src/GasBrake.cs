/*
 * Each frame while the control is touched, between its touch-down and touch-up messages, it calls
 * Forward on the player car if isGas, else Backward.
 */
using UnityEngine;

public class GasBrake : MonoBehaviour {
	
	public bool isGas;
	public PlayerCar player;
	
	private bool isTouching;
	
	private void Start()
	{
		player = Level.instance.playerCar;
	}
	
	private void OnTouchDown()
	{
		isTouching = true;
	}
	
	private void OnTouchUp()
	{
		isTouching = false;
	}
	
	private void Update() {
		
		if(isTouching)
		{
			if(isGas)
			{
				player.Forward();
			}
			else
			{
				player.Backward();
			}
		}
	}
}
