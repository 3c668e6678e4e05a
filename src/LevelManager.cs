/*
 * Survives scene loads as a lazily created singleton that tracks the unlocked max level, the
 * chosen level index and the last run time. PlayLevel, NextLevel and RetryLevel fade to black and
 * then load the Game scene. CompleteLevel stores a best time for each level and unlocks the next
 * one.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	private static LevelManager _instance;
	public static LevelManager instance
	{
		get
		{
			if(_instance == null)
			{
				// This need manual adding if it wasn't instantiated after launch, remove this code if so
				if(_instance == null)
					_instance = new GameObject("LevelManager").AddComponent<LevelManager>();
				
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	private int maxLevel = 1;
	public GameObject[] levels;
	[HideInInspector]
	public int currentLevel;
	[HideInInspector]
	public float lastGainedTime;
	
	void Awake()
	{
		// A second copy arriving with a later scene destroys itself, so the first copy's fields
		// carry over.
		if(_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(_instance.gameObject);
		}
		else if(this != _instance)
		{
			Destroy(gameObject);	
		}
		
		maxLevel = EncryptedPlayerPrefs.GetInt("maxlevel");
	}
	
	public int GetMaxLevel()
	{
		return maxLevel;
	}
	
	public void PlayLevel( int levelnr )
	{
		// Level numbers start at 1 and indexes start at 0, so level 3 plays levels[2].
		currentLevel = levelnr - 1;
		
		StartGame();
	}
	
	public void CompleteLevel()
	{
		// Update high score
		float oldBestTime = EncryptedPlayerPrefs.GetFloat("BestTime" + currentLevel.ToString());
		// A stored value of 0 is taken as no time yet, so that run is saved. After that, only a
		// smaller time replaces it.
		if(oldBestTime != 0)
		{
			if(oldBestTime > lastGainedTime)
			{
				EncryptedPlayerPrefs.SetFloat("BestTime" + currentLevel.ToString(), lastGainedTime);
			}
		}
		else
		{
			EncryptedPlayerPrefs.SetFloat("BestTime" + currentLevel.ToString(), lastGainedTime);
		}
		
		// Finishing index 0 with maxLevel 1 changes nothing; finishing index 1 raises it to 2, and
		// LevelButton then unlocks up to level 3.
		if(currentLevel >= maxLevel )
		{
			maxLevel = currentLevel + 1;
			EncryptedPlayerPrefs.SetInt("maxlevel", maxLevel);
		}
	}
	
	void LoadGame()
	{
		Application.LoadLevel("Game");
	}
	
	public void NextLevel()
	{
		if(currentLevel+1 == levels.Length)
		{
			CameraFade.StartAlphaFade( Color.black, false, 0.5f, 0, LevelSelect );	
		}
		else
		{
			currentLevel+=1;
			StartGame();	
		}
	}
	
	void LevelSelect()
	{
		Application.LoadLevel("LevelSelect");	
	}
	
	public void RetryLevel()
	{
		StartGame();
	}
	
	void StartGame()
	{
		CameraFade.StartAlphaFade( Color.black, false, 0.5f, 0, LoadGame );
	}

	public string GetLastGainedTimeInFormat()
	{
		// Convert to min/sec
		int minutes = 0;
		int seconds = 0;
		if(lastGainedTime >= 60)
		{
			minutes = Mathf.FloorToInt(lastGainedTime/60);
			// For example, 125.7 s gives 2 minutes and 5 seconds, formatted as 2:05.
			seconds = Mathf.FloorToInt(lastGainedTime - (minutes * 60));
		}
		else
		{
			seconds = Mathf.FloorToInt(lastGainedTime);
		}
		return string.Format("{0:0}:{1:00}", minutes, seconds);
	}
}
