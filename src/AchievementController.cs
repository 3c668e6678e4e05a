/*
 * Builds one AchievementButton per Achievement and lays them out left to right in rows of three,
 * starting at the top-left cell of a width × height box centered on the position plus offset. The
 * buttons array shares its indices with achievements. Select relies on that to recolor the buttons
 * and to show the chosen description in the TextController.
 */
using UnityEngine;

public class AchievementController : MonoBehaviour
{
  public Vector2        offset;
  public bool			      useLocalization;
  public Achievement[]  achievements;

  private AchievementButton[] buttons;

  private float         iconSize;

  public TextController description;

  public float          width = 2;
  public float          height = 2;

  public Color          noSuccesColor = Color.gray;
  public Color          selectedColor = Color.yellow;

  void Start()
  {
    buttons = new AchievementButton[achievements.Length];
    // Icon width is the smaller box side over 3.5, e.g. width 2 and height 3 give 2 / 3.5 ≈ 0.57.
    iconSize = width > height ? height / 3.5f : width / 3.5f;

    float cellWidth = width / 3;
    float cellHeight = height / 3;

    float buttonPosX = transform.position.x - cellWidth + offset.x;
    float buttonPosY = transform.position.y + cellHeight + offset.y;

    for (int loop = 0; loop < achievements.Length; loop++)
    {
      GameObject go = new GameObject("Achievement_Button", typeof(SpriteRenderer), typeof(AchievementButton));
      go.transform.position = transform.position;
      go.transform.parent = transform;

      buttons[loop] = go.GetComponent<AchievementButton>();
      buttons[loop].SetColors(selectedColor, noSuccesColor);
	  buttons[loop].Set(achievements[loop].icon, achievements[loop].key, achievements[loop].targetAmount);
      buttons[loop].controller = this;

      // Scaling by target over rendered width also sets the height, so the sprite keeps its
      // aspect; a sprite 1.14 wide gets scale 0.5.
      float w = buttons[loop].image.bounds.size.x;
      float scale = iconSize / w;

      go.transform.localScale = new Vector3(scale, scale, scale);

      Vector3 pos = transform.position;
      pos.x = buttonPosX;
      pos.y = buttonPosY;

      go.transform.position = pos;

      buttonPosX += cellWidth;
      // The wrap test fires once X passes the third column. With cellWidth 1 the X offsets go −1,
      // 0, 1, then 2 resets to −1 one row lower. Rows past the third keep going down, outside the
      // drawn box.
      if(buttonPosX > transform.position.x - cellWidth + offset.x + cellWidth * 2)
      {
        buttonPosX = transform.position.x - cellWidth + offset.x;
        buttonPosY -= cellHeight;
      }
    }
  }

  public void Select(string k)
  {
    for (int loop = 0; loop < buttons.Length; loop++)
    {
      // With duplicate keys every match is selected, and the last match's description is the one
      // left showing.
      if(achievements[loop].key == k)
      {
        buttons[loop].Select();

		if(!useLocalization)
		{
			description.text = achievements[loop].description;
		}
		else
		{
			description.text = Localization.GetText( achievements[loop].description );
		}
      }
      else
      {
        buttons[loop].Deselect();
      }
    }
  }

  /// <summary>
  /// Draws the width × height box centered on position plus offset, the area the 3 × 3 grid
  /// divides.
  /// </summary>
  void OnDrawGizmos()
  {
    Gizmos.color = Color.cyan;

    Vector3 pos1 = transform.position;
    pos1.x += offset.x;
    pos1.y += offset.y;

    Vector3 pos2 = pos1;
    Vector3 pos3 = pos1;
    Vector3 pos4 = pos1;

    pos1.x -= width / 2;
    pos4.x -= width / 2;

    pos2.x += width / 2;
    pos3.x += width / 2;

    pos1.y += height / 2;
    pos2.y += height / 2;

    pos4.y -= height / 2;
    pos3.y -= height / 2;


    Gizmos.DrawLine(pos1, pos2);
    Gizmos.DrawLine(pos2, pos3);
    Gizmos.DrawLine(pos3, pos4);
    Gizmos.DrawLine(pos4, pos1);
  }
}
