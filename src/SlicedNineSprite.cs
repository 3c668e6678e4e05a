/*
 * Nine Inspector-assigned slice sprites; NineSlice copies them row by row, top-left first, into
 * its slots 0 to 8.
 */
using UnityEngine;

[System.Serializable]
public class SlicedNineSprite
{
  public Sprite SpriteTopLeft;
  public Sprite SpriteTopMiddle;
  public Sprite SpriteTopRight;
  public Sprite SpriteCenterLeft;
  public Sprite SpriteCenterMiddle;
  public Sprite SpriteCenterRight;
  public Sprite SpriteBottomLeft;
  public Sprite SpriteBottomMiddle;
  public Sprite SpriteBottomRight;
}
