/*
 * Shows one touchable achievement icon. Set gives it the sprite and a collider and decides whether
 * the achievement is reached. Deselect tints the icon by that state and Select tints it with the
 * pressed color. A touch-up reports its key to the controller, which selects this button and
 * deselects the others.
 */
using UnityEngine;

[RequireComponent(typeof (SpriteRenderer))]
public class AchievementButton : MonoBehaviour
{
  [HideInInspector]
  public  AchievementController controller;
  [HideInInspector]
  private string                key;
  [HideInInspector]
  public  SpriteRenderer        image;
  private bool                  succes = false;

  private Color noSuccesColor = Color.gray;
  private Color succesColor   = Color.white;
  private Color pressedColor  = Color.white;


  void Start()
  {
    image = GetComponent<SpriteRenderer>();
    gameObject.layer = LayerMask.NameToLayer("TouchInput");
  }

  public void SetColors(Color succesc, Color nosucces)
  {
    noSuccesColor = nosucces;
    pressedColor = succesc;
  }

  public void Set(Sprite img, string k, int targetAmount)
  {
    if(!image)
      image = GetComponent<SpriteRenderer>();
    image.sprite = img;
    gameObject.AddComponent<BoxCollider>();
    key = k;

    // An unset key reads as 0, so a targetAmount of 0 or less counts as reached.
    succes = (PlayerPrefs.GetInt(k) >= targetAmount);

    Deselect();
  }

  void OnTouchUp()
  {
    controller.Select(key);
  }

  public void Deselect()
  {
	if(succes)
    	image.color = succesColor;
    else
		image.color = noSuccesColor;
  }

  public void Select()
  {
    image.color = pressedColor;
  }
}
