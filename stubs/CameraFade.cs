// Small replacement for the outside screen-fade script: one overlay whose alpha runs over the
// duration after the delay, then calls the finish callback once; a new fade replaces a running one.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
  static CameraFade fade;
  SpriteRenderer overlay;
  Color color;
  bool fadeIn;
  float duration, delay, elapsed;
  Action onFinish;

  public static void StartAlphaFade(Color color, bool isFadeIn, float duration)
  {
    StartAlphaFade(color, isFadeIn, duration, 0, null);
  }

  public static void StartAlphaFade(Color color, bool isFadeIn, float duration, float delay, Action onFadeFinish)
  {
    if (fade == null)
    {
      fade = new GameObject("CameraFade").AddComponent<CameraFade>();
      fade.overlay = fade.gameObject.AddComponent<SpriteRenderer>();
    }
    fade.color = color;
    fade.fadeIn = isFadeIn;
    fade.duration = duration;
    fade.delay = delay;
    fade.elapsed = 0;
    fade.onFinish = onFadeFinish;
    fade.Show(0);
  }

  void Update()
  {
    elapsed += Time.deltaTime;
    float done = Math.Clamp((elapsed - delay) / duration, 0, 1);
    Show(done);
    if (done >= 1 && onFinish != null)
    {
      Action finish = onFinish;
      onFinish = null;
      finish();
    }
  }

  void Show(float done)
  {
    color.a = fadeIn ? 1 - done : done;
    overlay.color = color;
  }
}
