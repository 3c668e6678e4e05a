/*
 * Stretches this sprite to cover basedOn's orthographic view, or the main camera's when unset,
 * scaling X and Y separately so the aspect can change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleToScreenSize : MonoBehaviour
{
  public Camera		basedOn;

  void Start()
  {
    if(basedOn == null)
    {
      basedOn = Camera.main;
    }
    ResizeSpriteToScreen();
  }

  void ResizeSpriteToScreen()
  {
    SpriteRenderer sr = GetComponent<SpriteRenderer>();

    if(sr == null) return;

    transform.localScale = new Vector3(1, 1, 1);

    float width = sr.sprite.bounds.size.x;
    float height = sr.sprite.bounds.size.y;

    float worldScreenHeight = basedOn.orthographicSize * 2;
    // E.g. orthographicSize 5 at 1920×1080 gives a view 17.8 wide and 10 high.
    float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

    transform.localScale = new Vector3(worldScreenWidth / width, worldScreenHeight / height, 1);
  }

}
