/*
 * Runs the LevelSelect scene and checks its button grid, the sliding between fields and the fading
 * into a chosen level. The position x of LevelFieldsHandler shows which field is in view: 0 for
 * the first and 16, one screen width, for the second. The test with a single field uses
 * Play.Change, which rewires how the scene is built, and then loads the scene again so that the
 * change applies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
  /// <summary>
  /// Read again on each use, because a slide moves the handler over time and a load builds a new
  /// one.
  /// </summary>
  static float X => Play.Find<LevelFieldsHandler>().transform.position.x;

  [Fact]
  public void FieldsLayOutNumberedButtonsFiveARowWithLocks()
  {
    Play.Start("LevelSelect");
    LevelButton[] buttons = Play.All<LevelButton>();
    Assert.Equal(12, buttons.Length);
    // There are five buttons to a row: the sixth drops from y 2.75 to -0.4, a row gap of 3.15, and
    // sits at the first button's x.
    Assert.Equal(new[] { 2.75f, 2.75f, 2.75f, 2.75f, 2.75f, -0.4f }, buttons.Take(6).Select(b => b.transform.position.y));
    Assert.Equal(buttons[0].transform.position.x, buttons[5].transform.position.x, 4);
    // Button 11 is the first on the next field, one field width of 16 along.
    Assert.Equal(16, buttons[10].transform.position.x - buttons[0].transform.position.x, 4);
    // Labels count from 1, so index 6 reads "7".
    Assert.Equal("7", buttons[6].GetComponentInChildren<TextController>().text);
    // Only the first level starts open; the next two show their lock.
    Assert.Equal(new[] { false, true, true }, buttons.Take(3).Select(b => b.lockIcon.activeSelf));
  }

  [Fact]
  public void SwipesAndArrowsSlideBetweenFieldsAndTheFieldIsSaved()
  {
    Play.Start("LevelSelect");
    LevelFieldsHandler handler = Play.Find<LevelFieldsHandler>();
    Assert.Equal("False True", handler.arrowLeft.activeSelf + " " + handler.arrowRight.activeSelf);
    // A drag of 150 pixels to the left moves to the second field, and the arrows swap.
    Play.Do("down 0 600 250", "move 0 450 250", "up 0", "wait 0.5");
    Assert.Equal(16, X, 3);
    Assert.Equal("True False", handler.arrowLeft.activeSelf + " " + handler.arrowRight.activeSelf);
    // A tap at x 25 slides back to the first field, and one at x 775 forward again.
    Play.Do("tap 25 200", "wait 0.5");
    Assert.Equal(0, X, 3);
    Play.Do("tap 775 200", "wait 0.5");
    // After a reload the view opens on the second field again, so the field was saved.
    Play.Load("LevelSelect");
    Assert.Equal(16, X, 3);
  }

  [Fact]
  public void FieldsDoNotSlidePastTheFirstOrTheLast()
  {
    Play.Start("LevelSelect", "down 0 300 250", "move 0 450 250", "up 0", "wait 0.5");
    // Dragging right on the first field stays at 0.
    Assert.Equal(0, X, 3);
    Play.Do("down 0 600 250", "move 0 450 250", "up 0", "wait 0.5", "down 0 600 250", "move 0 450 250", "up 0", "wait 0.5");
    // Two drags to the left stop at the second field, and the saved field index is 1 for it.
    Assert.Equal(16, X, 3);
    Assert.Equal(1, PlayerPrefs.GetInt("currentField"));
  }

  [Fact]
  public void TappingAnOpenLevelFadesOutAndPlaysIt()
  {
    Play.Start("LevelSelect", "tap 265 337", "wait 1");
    // The first tap loads nothing. The tap at 131 starts a fade and loads level 1 between 0.3 and
    // 0.8 s later.
    Assert.Equal("LevelSelect", Application.loadedLevelName);
    Play.Do("tap 131 337", "wait 0.3");
    Assert.Equal("LevelSelect", Application.loadedLevelName);
    Play.Do("wait 0.5");
    Assert.Equal("Game", Application.loadedLevelName);
    Assert.Equal("Level1(Clone)", Level.instance.name);
  }

  [Fact]
  public void WithASingleFieldTappingALevelStillPlaysIt()
  {
    Play.Start("Menu");
    // The fields are cut to one after the scene is built. The run starts in Menu so that the
    // changed build takes effect on the later load of LevelSelect.
    Play.Change("LevelSelect", () =>
    {
      LevelFieldsHandler handler = Play.Find<LevelFieldsHandler>();
      handler.fields = handler.fields.Take(1).ToArray();
    });
    Play.Load("LevelSelect");
    Play.Do("wait 1", "tap 131 337", "wait 1");
    Assert.Equal("Game", Application.loadedLevelName);
  }
}
