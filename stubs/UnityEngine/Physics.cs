// Stand-in for Unity's physics (Unity itself is not rebuilt): axis-aligned boxes, raycasts and
// trigger messages, no forces.
using System;

namespace UnityEngine
{
  public class Collider : Component
  {
    public bool isTrigger;
    public virtual Bounds bounds => Engine.Box(transform, Vector3.zero);
  }

  public class BoxCollider : Collider
  {
    public Vector3 size = new Vector3(1, 1, 1);
    public override Bounds bounds => Engine.Box(transform, size);
  }

  public struct RaycastHit
  {
    public Transform transform;
    public Vector3 point;
  }

  public static class Physics
  {
    // The nearest active collider on a layer of the mask that the ray meets within the distance.
    public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
    {
      hit = new RaycastHit();
      float nearest = distance;
      foreach (Collider c in Object.FindObjectsOfType<Collider>())
      {
        if ((layerMask & 1 << c.gameObject.layer) == 0)
          continue;
        Bounds b = c.bounds;
        // near starts at 0, so a ray that starts inside a box hits it at the ray's origin, while
        // Unity does not detect colliders that contain the origin.
        float near = 0, far = nearest;
        for (int i = 0; i < 3; i++)
        {
          float t1 = (b.center[i] - b.size[i] / 2 - ray.origin[i]) / ray.direction[i];
          float t2 = (b.center[i] + b.size[i] / 2 - ray.origin[i]) / ray.direction[i];
          near = Math.Max(near, Math.Min(t1, t2));
          far = Math.Min(far, Math.Max(t1, t2));
        }
        if (near <= far)
        {
          nearest = near;
          hit.transform = c.transform;
          hit.point = ray.origin + ray.direction * near;
        }
      }
      return hit.transform != null;
    }
  }

  public struct LayerMask
  {
    public int value;
    static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "TouchInput" };
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
  }

  public class Animator : Component
  {
    public float speed = 1;
  }
}
