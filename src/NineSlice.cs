/*
 * Builds a stretchable frame from nine child sprites. CreateSprites makes one child per slice at
 * the parent's position and records each one's measured size. UpdateSpriteSize stretches the
 * center in both axes and the edges along one axis to reach the target size. UpdateSpritePosition
 * then pushes the outer eight out around the center. These steps need that order after CleanUp,
 * which removes earlier pieces, and both Start and SetWidth run the full sequence.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NineSlice : MonoBehaviour
{
  public SlicedNineSprite	slices;               //Reference to the family of 9 slice sprites
  public float			    width			= 0;  //The targeted width of the sprite
  public float			    height		= 0;  //The targeted height of the sprite

  public bool showInHierarchy;
  public bool updateSprite;

  private float				    spriteWidth;		//The calculated width of the final sprite
  private float				    spriteHeight;		//The calculated height of the final sprite
  /// <summary>
  /// Slots run row by row, 0 top-left to 8 bottom-right, with 4 the center.
  /// </summary>
  private Sprite[]			    sprites			= new Sprite[9];	//Reference to each slice
  private GameObject[]		slice			= new GameObject[9];	//Reference to each slice gameObject
  /// <summary>
  /// World bounds read before any scaling, used as each slice's natural size.
  /// </summary>
  private Vector3[]			  sizes			= new Vector3[9];		//Reference to the size of each slice
  private Vector2			    centerSize	= new Vector2();	//The final size of the center

  void Start()
  {
    CleanUp();
    CreateSprites();
    UpdateSpriteSize();
    UpdateSpritePosition();
  }

  void CreateSprites()
  {
    sprites[0] = slices.SpriteTopLeft;
    sprites[1] = slices.SpriteTopMiddle;
    sprites[2] = slices.SpriteTopRight;
    sprites[3] = slices.SpriteCenterLeft;
    sprites[4] = slices.SpriteCenterMiddle;
    sprites[5] = slices.SpriteCenterRight;
    sprites[6] = slices.SpriteBottomLeft;
    sprites[7] = slices.SpriteBottomMiddle;
    sprites[8] = slices.SpriteBottomRight;

    for(int i = 0; i < 9; i++)
    {
      slice[i] = new GameObject("NineSlicePiece");
      slice[i].layer = LayerMask.NameToLayer("UI");
      if(!showInHierarchy)
        slice[i].hideFlags = HideFlags.HideInHierarchy;
      slice[i].transform.parent = transform;
      slice[i].transform.position = transform.position;
      SpriteRenderer sr = slice[i].AddComponent<SpriteRenderer>();
      sr.sprite = sprites[i];
      sizes[i] = sr.bounds.size;
    }
  }

  void UpdateSpriteSize()
  {
    // A width or height of 0 or less means fill the main camera view: orthographicSize 5 gives
    // height 10, and at 1920×1080 the width becomes 10 / 1080 × 1920 ≈ 17.8.
    spriteHeight = height <= 0 ? Camera.main.orthographicSize * 2f : height;
    spriteWidth = width <= 0 ? spriteHeight / Screen.height * Screen.width : width;

    //center
    centerSize.x = spriteWidth - sizes[3].x - sizes[5].x;
    // If the sides alone fill the width, it logs and returns before any piece is stretched.
    if(centerSize.x <= 0) { Debug.LogError("Make the width higher!"); return; }
    centerSize.y = spriteHeight - sizes[1].y - sizes[7].y;
    if(centerSize.y <= 0) { Debug.LogError("Make the height higher!"); return; }

    // Each new slice starts at scale 1, so dividing by the natural size and multiplying by the
    // wanted size sets it; e.g. width 10 with 1-wide sides leaves 8, and a 2-wide center gets
    // scale 4.
    Vector3 scale = slice[4].transform.localScale;
    scale.x = scale.x / sizes[4].x * centerSize.x;
    scale.y = scale.y / sizes[4].y * centerSize.y;
    slice[4].transform.localScale = scale;

    Vector3 newSize = Vector3.zero;
    Vector3 newScale = Vector3.zero;

    //top middle
    newScale = slice[1].transform.localScale;
    // The top and bottom edges span the width minus their own corners, so they meet those corners
    // even when the side pieces differ in width.
    newSize.x = spriteWidth - sizes[0].x - sizes[2].x;
    newScale.x = newScale.x / sizes[1].x * newSize.x;
    slice[1].transform.localScale = newScale;

    //bottom middle
    newScale = slice[7].transform.localScale;
    newSize.x = spriteWidth - sizes[6].x - sizes[8].x;
    newScale.x = newScale.x / sizes[7].x * newSize.x;
    slice[7].transform.localScale = newScale;

    //left
    newScale = slice[3].transform.localScale;
    // The side edges likewise span the height minus the corners above and below, and change only
    // in Y.
    newSize.y = spriteHeight - sizes[0].y - sizes[6].y;
    newScale.y = newScale.y / sizes[3].y * newSize.y;
    slice[3].transform.localScale = newScale;

    //right
    newScale = slice[5].transform.localScale;
    newSize.y = spriteHeight - sizes[2].y - sizes[8].y;
    newScale.y = newScale.y / sizes[5].y * newSize.y;
    slice[5].transform.localScale = newScale;

  }

  void UpdateSpritePosition()
  {
    Vector3 pos1 = slice[0].transform.localPosition;
    Vector3 pos2 = slice[1].transform.localPosition;
    Vector3 pos3 = slice[2].transform.localPosition;
    Vector3 pos4 = slice[3].transform.localPosition;
    Vector3 pos6 = slice[5].transform.localPosition;
    Vector3 pos7 = slice[6].transform.localPosition;
    Vector3 pos8 = slice[7].transform.localPosition;
    Vector3 pos9 = slice[8].transform.localPosition;

    // Each corner sits half the center plus half its own size from the origin, e.g. an 8-wide
    // center and a 1-wide corner put it at x = −4.5. The edges move only along their outward axis,
    // and slice 4 stays at the origin.
    pos1.x = pos1.x - centerSize.x / 2 - sizes[0].x / 2;
    pos1.y = pos1.y + centerSize.y / 2 + sizes[0].y / 2;

    pos2.y = pos2.y + centerSize.y / 2 + sizes[1].y / 2;

    pos3.x = pos3.x + centerSize.x / 2 + sizes[2].x / 2;
    pos3.y = pos3.y + centerSize.y / 2 + sizes[2].y / 2;

    pos4.x = pos4.x - centerSize.x / 2 - sizes[3].x / 2;

    pos6.x = pos6.x + centerSize.x / 2 + sizes[5].x / 2;

    pos7.x = pos7.x - centerSize.x / 2 - sizes[6].x / 2;
    pos7.y = pos7.y - centerSize.y / 2 - sizes[6].y / 2;

    pos8.y = pos8.y - centerSize.y / 2 - sizes[7].y / 2;

    pos9.x = pos9.x + centerSize.x / 2 + sizes[8].x / 2;
    pos9.y = pos9.y - centerSize.y / 2 - sizes[8].y / 2;

    slice[0].transform.localPosition = pos1;
    slice[1].transform.localPosition = pos2;
    slice[2].transform.localPosition = pos3;
    slice[3].transform.localPosition = pos4;
    slice[5].transform.localPosition = pos6;
    slice[6].transform.localPosition = pos7;
    slice[7].transform.localPosition = pos8;
    slice[8].transform.localPosition = pos9;

  }

  void CleanUp()
  {
    // The search includes this object itself, hence the check, and it finds pieces by name;
    // DestroyImmediate is used because the component also runs in edit mode.
    Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>();
    foreach(Transform t in trans)
    {
      if(t != this.transform && t.gameObject.name == "NineSlicePiece")
        DestroyImmediate(t.gameObject);
    }

    if(slice != null) { slice = new GameObject[9]; }
  }

  /// <summary>
  /// Any width change rebuilds every piece rather than rescaling the existing ones.
  /// </summary>
  public void SetWidth(float newVal)
  {
    width = newVal;
    CleanUp();
    CreateSprites();
    UpdateSpriteSize();
    UpdateSpritePosition();
  }

}
