/*
 * Spawns one button per level from startValue to endValue and numbers each one. The buttons sit in
 * rows of five across the camera's world width, between two arrow margins.
 */
using UnityEngine;

// A level field is one full screen of all level choices
public class LevelField : MonoBehaviour {
	
	public GameObject button;
	public int startValue = 1;
	public int endValue = 10;
	
	float firstRowY = 2.75f;
	float secondRowY = -0.4f;

	float sideStep;
	float buttonSize = 2.557143f;
	float screenWidth;
	float arrowWidth = 0.8857141f;
	float extraOffset = 0.4f;

	int totalLevels;

	void Awake()
	{
		screenWidth = Camera.main.orthographicSize * 2 * Camera.main.aspect;

		// Splits the width left after two arrows, two offsets and five buttons into five gaps, so
		// there is half a gap at each edge and a full gap between buttons.
		sideStep = (screenWidth - arrowWidth * 2 - buttonSize * 5 - extraOffset * 2)/5;
		
		totalLevels = endValue - startValue + 1;
		GameObject tempButton;
		float yPos = firstRowY;
		float xPos = transform.position.x + (screenWidth/2) * -1 + arrowWidth + extraOffset + buttonSize/2 + sideStep/2;

		for(int i = 0; i< totalLevels; i++)
		{
			// The row wraps only once, so any levels past the tenth keep running right along the
			// second row.
			if(i == 5)
			{
				yPos = secondRowY;
				xPos = transform.position.x + (screenWidth/2) * -1 + arrowWidth + extraOffset + buttonSize/2 + sideStep/2;
			}
			
			tempButton = Instantiate(button) as GameObject;
			
			tempButton.name = "level" + (startValue + i).ToString();
			tempButton.GetComponent<LevelButton>().thisLevel = startValue + i;
			
			Vector3 newPos = Vector3.zero;
			
			newPos.x = xPos;
			newPos.y = yPos;
			
			tempButton.transform.position = newPos;
			
			xPos += buttonSize + sideStep;
			
		}			
		
	}
	


	// Use this for initialization
	void Start () {
	
	}
}
