/*
 * Builds a horizontally stretchable bar from left, center and right child sprites. CreateSprites
 * creates the three children at the parent's position and records their natural sizes.
 * UpdateSpritePosition then stretches the center so the whole bar spans width and lines the pieces
 * up by pivot. Start runs CleanUp first so that reruns don't stack pieces.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ThreeSlice : MonoBehaviour
{
  public Sprite leftSprite;
  public Sprite centerSprite;
  public Sprite rightSprite;
  public float width;
  private float centerWidth;

  private GameObject left;
  private GameObject center;
  private GameObject right;
  [HideInInspector]
  public SpriteRenderer leftRenderer;
  [HideInInspector]
  public SpriteRenderer centerRenderer;
  [HideInInspector]
  public SpriteRenderer rightRenderer;


  private Vector3 leftSize;
  private Vector3 centerSize;
  private Vector3 rightSize;

  public bool showInInspector;
  public bool updateSprite;

  public Pivot pivot = Pivot.Center;


  void Start()
  {
    CleanUp();
    CreateSprites();
    UpdateSpritePosition();
  }

  void CleanUp()
  {
    // Earlier pieces are found by their shared name; the search includes this object itself.
    Transform[] trans = this.gameObject.GetComponentsInChildren<Transform>();
    foreach(Transform t in trans)
    {
      if(t != this.transform && t.gameObject.name == "slicedObject")
        DestroyImmediate(t.gameObject);
    }
  }


  void CreateSprites()
  {
    left = new GameObject("slicedObject");
    left.layer = LayerMask.NameToLayer("UI");
    left.transform.parent = transform;
    left.transform.position = transform.position;

    leftRenderer = left.AddComponent<SpriteRenderer>();
    leftRenderer.sprite = leftSprite;
    // World bounds read before any stretching serve as each piece's natural size.
    leftSize = leftRenderer.bounds.size;

    center = new GameObject("slicedObject");
    center.layer = LayerMask.NameToLayer("UI");
    center.transform.parent = transform;
    center.transform.position = transform.position;

    centerRenderer = center.AddComponent<SpriteRenderer>();
    centerRenderer.sprite = centerSprite;
    centerSize = centerRenderer.bounds.size;

    right = new GameObject("slicedObject");
    right.layer = LayerMask.NameToLayer("UI");
    right.transform.parent = transform;
    right.transform.position = transform.position;

    rightRenderer = right.AddComponent<SpriteRenderer>();
    rightRenderer.sprite = rightSprite;
    rightSize = rightRenderer.bounds.size;

    if(!showInInspector)
    {
      left.hideFlags = HideFlags.HideInHierarchy;
      center.hideFlags = HideFlags.HideInHierarchy;
      right.hideFlags = HideFlags.HideInHierarchy;
    }
  }

  /// <summary>
  /// Finds the pieces by name among descendant renderers rather than through the private fields.
  /// </summary>
  public void ChangeColor(Color col)
  {
    SpriteRenderer[] sr = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
    foreach(SpriteRenderer theSR in sr)
    {
      if(theSR.gameObject.name == "slicedObject")
        theSR.color = col;
    }
  }



  void UpdateSpritePosition()
  {
    // If the caps alone fill width, it warns and returns, leaving all three pieces stacked at the
    // origin.
    centerWidth = width - leftSize.x - rightSize.x;
    if(centerWidth <= 0) { Debug.LogWarning("Make the width of the ThreeSlice higher! in " + gameObject.name); return; }

    Vector3 scale = center.transform.localScale;
    scale.x = scale.x / centerSize.x * centerWidth;
    center.transform.localScale = scale;
    // From here centerSize holds the stretched width, which the pivot cases use.
    centerSize.x = centerWidth;

    Vector3 pos1 = left.transform.localPosition;
    Vector3 pos2 = center.transform.localPosition;
    Vector3 pos3 = right.transform.localPosition;

    // E.g. width 6, 1-wide caps and a 2-wide center give centerWidth 4 and scale 2. Left puts the
    // pieces at 0.5, 3 and 5.5 so the bar starts at the origin, and Right mirrors that so it ends
    // there. Center keeps the center piece at 0 with the caps at ±2.5.
    switch(pivot)
    {
      case Pivot.Left:
        pos1.x += leftSize.x / 2;
        pos2.x = pos1.x + leftSize.x / 2 + centerSize.x / 2;
        pos3.x = pos1.x + leftSize.x / 2 + centerSize.x + rightSize.x / 2;
        break;
      case Pivot.Center:
        pos1.x = 0 - centerWidth / 2 - leftSize.x / 2;
        pos3.x = 0 + centerWidth / 2 + rightSize.x / 2;
        break;
      case Pivot.Right:
        pos3.x -= rightSize.x / 2;
        pos2.x = pos3.x - rightSize.x / 2 - centerSize.x / 2;
        pos1.x = pos3.x - rightSize.x / 2 - centerSize.x - leftSize.x / 2;
        break;
    }


    left.transform.localPosition = pos1;
    center.transform.localPosition = pos2;
    right.transform.localPosition = pos3;
  }

  public enum Pivot
  {
    Left, Center, Right
  }
}
