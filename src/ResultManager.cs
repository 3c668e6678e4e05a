/*
 * Runs the Win and Fail screens: on Start, a win marks the level complete in LevelManager before
 * the last time is shown, and the Next and Retry messages are passed on to LevelManager.
 */
using UnityEngine;

/* Script of the Win and Fail screens */
public class ResultManager : MonoBehaviour {
	
	public bool isWin;
	public TextController timeText;
	
	private void Start()
	{
		if(isWin)
		{
			LevelManager.instance.CompleteLevel();
		}
		timeText.text = LevelManager.instance.GetLastGainedTimeInFormat();
	}
	
	public void NextLevel()
	{
		LevelManager.instance.NextLevel();
	}
	
	public void RetryLevel()
	{
		LevelManager.instance.RetryLevel();
	}
}
