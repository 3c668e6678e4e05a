/*
 * Fades the scene in and spawns the prefab at LevelManager's currentLevel index.
 */
using UnityEngine;

public class LevelBuilder : MonoBehaviour
{
	private void Awake()
	{
		CameraFade.StartAlphaFade( Color.black, true, 0.4f );
		GameObject.Instantiate(LevelManager.instance.levels[LevelManager.instance.currentLevel] );
	}
}
