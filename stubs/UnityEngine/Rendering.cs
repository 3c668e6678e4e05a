// Stand-in for Unity's rendering and cameras (Unity itself is not rebuilt): nothing is drawn; sizes,
// colours and the orthographic camera's maths are kept so that the scripts can place things.
using System;
using System.Linq;

namespace UnityEngine
{
  public static class Screen
  {
    /// <summary>
    /// Fixed and writable here; in Unity these values come from the real display.
    /// </summary>
    public static int width = 800, height = 500;
  }

  public class Camera : Component
  {
    public float orthographicSize = 5;
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
    public int pixelWidth => Screen.width;
    public int pixelHeight => Screen.height;
    public float aspect => (float)pixelWidth / pixelHeight;

    public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation *
      new Vector3((v.x - 0.5f) * 2 * orthographicSize * aspect, (v.y - 0.5f) * 2 * orthographicSize, v.z);

    public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z));

    public Vector3 WorldToScreenPoint(Vector3 p)
    {
      Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
      return new Vector3((v.x / (2 * orthographicSize * aspect) + 0.5f) * pixelWidth, (v.y / (2 * orthographicSize) + 0.5f) * pixelHeight, v.z);
    }

    public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward);
  }

  // A blank placeholder: only a size in world units.
  public class Sprite : Object
  {
    internal Vector3 size;
    /// <summary>
    /// Unity has no public Sprite constructor; sprites come from Sprite.Create or from assets.
    /// </summary>
    public Sprite(float width, float height) { size = new Vector3(width, height, 0.2f); }
    public Bounds bounds => new Bounds(Vector3.zero, size);
  }

  public class Renderer : Component
  {
    public int sortingLayerID, sortingOrder;
    public bool castShadows = true, receiveShadows = true;
    internal virtual Vector3 size => Vector3.zero;
    public Bounds bounds => Engine.Box(transform, size);
  }

  public class SpriteRenderer : Renderer
  {
    public Sprite sprite;
    public Color color = Color.white;
    internal override Vector3 size => sprite == null ? Vector3.zero : sprite.size;
  }

  public class MeshRenderer : Renderer
  {
    internal override Vector3 size
    {
      get
      {
        TextMesh mesh = GetComponent<TextMesh>();
        string[] lines = (mesh.text ?? "").Split('\n');
        float unit = mesh.fontSize * mesh.characterSize;
        // An estimate from the counts of characters and lines, where Unity measures the font's
        // glyphs.
        return new Vector3(lines.Max(l => l.Length) * 0.05f * unit, lines.Length * 0.1f * unit, 0);
      }
    }
  }

  public class TextMesh : Component
  {
    public string text;
    public int fontSize;
    public float characterSize = 1;
    public TextAlignment alignment;
    public TextAnchor anchor;
  }

  public enum TextAlignment { Left, Center, Right }
  public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight }

  public class ParticleSystem : Component
  {
    // The particles' own renderer, apart from the object's sprite.
    public new Renderer renderer { get; } = new Renderer();
  }

  // Editor drawing: nothing in a player.
  public static class Gizmos
  {
    public static Color color;
    public static void DrawLine(Vector3 from, Vector3 to) { }
  }
}
