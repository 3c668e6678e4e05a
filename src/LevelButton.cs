/*
 * Shows its level number. When that number is at most one past the stored max level, it hides the
 * lock icon and starts the level on touch-up.
 */
using UnityEngine;

/* Level button in the level choice menu */

public class LevelButton : MonoBehaviour {
	
	public int thisLevel;
	public GameObject lockIcon;
	
	
	private void Start()
	{
		GetComponentInChildren<TextController>().text = thisLevel.ToString();
		
		if(thisLevel <= LevelManager.instance.GetMaxLevel()+1 )
		{
			lockIcon.SetActive(false);
		}
	}
	
	private void OnTouchUp()
	{
		if( thisLevel <= LevelManager.instance.GetMaxLevel()+1 )
		{
			LevelManager.instance.PlayLevel(thisLevel);
		}
	}
}
