using UnityEngine;

/* Holds the gui of the game scene: the arrow that points at the parking spot and the time played */
public class GuiInstance : MonoBehaviour {
	
	public static GuiInstance instance;
	
	public Transform arrow;
	[HideInInspector]
	public float currentTime;
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Update()
	{
		currentTime += Time.deltaTime;
	}
}
