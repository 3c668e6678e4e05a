/*
 * Checks the UI scripts in the Menu, Fail and Achievements scenes: ads on later menu loads, the
 * play button, store links, press tinting, slice building, placement on screen, particle sorting,
 * text fitting and the achievement grid. The screen is 800 by 500 and the camera's orthographic
 * size is 5, so the view spans 16 by 10 world units; a screen point maps to (x/800 - 0.5) * 16 and
 * (y/500 - 0.5) * 10 from the camera. Checks on text use the output gathered since Play.Start, so
 * an earlier message still counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuAndUiTests
{
  [Fact]
  public void MenuStartShowsAnAdOnlyAfterTheFirst()
  {
    Assert.DoesNotContain("Ad:", Play.Start("Menu"));
    Assert.False(Play.Find<MainManager>().loader.activeSelf);
    // The text that Load returns includes the whole run, so this finds the ad that was printed
    // during the second load of Menu.
    Assert.Contains("Ad: interstitial shown", Play.Load("Menu"));
  }

  [Fact]
  public void PlayShowsTheLoaderAndLoadsLevelSelect()
  {
    Play.Start("Menu");
    GameObject loader = Play.Find<MainManager>().loader;
    Play.Do("down 0 400 250");
    // Pressing alone loads nothing; the release shows the loader and loads LevelSelect without any
    // wait.
    Assert.Equal("Menu", Application.loadedLevelName);
    Play.Do("up 0");
    Assert.True(loader.activeSelf);
    Assert.Equal("LevelSelect", Application.loadedLevelName);
  }

  [Fact]
  public void MoreGamesLogsAndOpensTheChosenStore()
  {
    string text = Play.Start("Menu", "tap 740 35");
    MainManager main = Play.Find<MainManager>();
    Assert.Contains("Analytics: More Games Clicked / To Google Play", text);
    Assert.Contains("Open URL: " + main.googlePlay, text);
    // The store flag is read at each tap, so changing it between taps switches the logged store
    // and the URL that is opened.
    main.useSlideMe = true;
    text = Play.Do("tap 740 35");
    Assert.Contains("Analytics: More Games Clicked / To SlideMe", text);
    Assert.Contains("Open URL: " + main.slideMe, text);
  }

  [Fact]
  public void PressTintsAndReleaseOrExitRestoresWhite()
  {
    Play.Start("Menu", "down 0 740 35");
    SpriteRenderer more = Play.Find<SpriteRenderer>("More games");
    Assert.Equal(new Color(0.7f, 0.7f, 0.7f), more.color);
    // Moving the pointer off the button drops the tint; a full press and release also ends white.
    Play.Do("move 0 400 100");
    Assert.Equal(Color.white, more.color);
    Play.Do("up 0", "down 0 740 35", "up 0");
    Assert.Equal(Color.white, more.color);
  }

  [Fact]
  public void ThreeSliceBuildsItsBarAndTintsOnlyItsPieces()
  {
    Play.Start("Menu", "down 0 400 250");
    SpriteRenderer[] pieces = Play.Find<ThreeSlice>().GetComponentsInChildren<SpriteRenderer>();
    // The press at 400, 250 lands on this bar. Only its three pieces carry SpriteRenderers; its
    // label is a TextMesh and is not tinted.
    Assert.Equal(new[] { -1.75f, 0, 1.75f }, pieces.Select(p => p.transform.position.x));
    Assert.Equal(3, pieces[1].bounds.size.x, 3);
    Assert.All(pieces, p => Assert.Equal(new Color(0.7f, 0.7f, 0.7f), p.color));
    Assert.Equal("Play", Play.Find<ThreeSlice>().GetComponentInChildren<TextController>().text);
  }

  [Fact]
  public void SpritesArePlacedAndStretchedToTheScreen()
  {
    Play.Start("Menu");
    // 16 by 10 is the whole view: the height is 2 times 5, and the width is 10 times the aspect of
    // 1.6.
    Assert.Equal(new Vector3(16, 10, 0.2f).ToString(), Play.Find<SpriteRenderer>("Background").bounds.size.ToString());
    Transform header = Play.Find<ScaleToScreenWidth>().transform;
    Assert.Equal("(2, 1, 1) (0, 4, -5)", header.localScale + " " + header.position);
    // The screen point 740, 35 gives viewport (0.925, 0.07), so the offset is (0.425 * 16, -0.43 *
    // 10) = (6.8, -4.3). This is the button that the taps at that point press.
    Assert.Equal("(6.8, -4.3, -5)", Play.Find<SpriteRenderer>("More games").transform.position.ToString());
  }

  [Fact]
  public void ParticlesTakeTheSpritesSorting()
  {
    Play.Start("Menu");
    ParticleSystem particles = Play.Find<ParticleSystem>();
    // The particles' renderer takes sorting order 3 and the sorting layer of the Sparkle sprite.
    Assert.Equal(3, particles.renderer.sortingOrder);
    Assert.Equal(Play.Find<SpriteRenderer>("Sparkle").sortingLayerID, particles.renderer.sortingLayerID);
  }

  [Fact]
  public void NineSliceBuildsItsPanelAndRebuildsOnSetWidth()
  {
    Play.Start("Menu");
    Play.Load("Fail");
    NineSlice panel = Play.Find<NineSlice>();
    // The corner pieces are one unit wide: a centre 6 wide with corners at ±3.5 means the panel is
    // 8 wide. SetWidth(10) gives a centre of 10 - 2 = 8 and corners at ±(10 - 1) / 2 = ±4.5.
    Assert.Equal("(-3.5, 2.5, 1) (3.5, -2.5, 1) (6, 4, 0.2)", Corners(panel));
    panel.SetWidth(10);
    Assert.Equal("(-4.5, 2.5, 1) (4.5, -2.5, 1) (8, 4, 0.2)", Corners(panel));
  }

  [Fact]
  public void SlicesReplaceThePiecesSavedWithTheScene()
  {
    Play.Start("Menu");
    Play.Change("Menu", () => new GameObject("slicedObject").transform.parent = Play.Find<ThreeSlice>().transform);
    Play.Change("Fail", () => new GameObject("NineSlicePiece").transform.parent = Play.Find<NineSlice>().transform);
    Play.Load("Menu");
    // A leftover piece saved with the scene is not kept beside the new ones, so there are exactly
    // 3 and 9 after the rebuild.
    Assert.Equal(3, Play.Find<ThreeSlice>().GetComponentsInChildren<Transform>().Count(p => p.name == "slicedObject"));
    Play.Load("Fail");
    Assert.Equal(9, Play.Find<NineSlice>().GetComponentsInChildren<Transform>().Count(p => p.name == "NineSlicePiece"));
  }

  /// <summary>
  /// Depends on child order: piece 0 is one corner, piece 8 the opposite corner and piece 4 the
  /// centre.
  /// </summary>
  static string Corners(NineSlice panel)
  {
    SpriteRenderer[] pieces = panel.GetComponentsInChildren<SpriteRenderer>();
    Assert.Equal(9, pieces.Length);
    return pieces[0].transform.position + " " + pieces[8].transform.position + " " + pieces[4].bounds.size;
  }

  [Fact]
  public void TextIsShrunkOnOneLineOrWrappedIntoItsFrame()
  {
    Play.Start("Menu");
    Play.Load("Fail");
    TextController crashed = Play.All<TextController>().First(t => t.text == "Crashed!");
    // "Crashed!" keeps font size 75 on a single line, while the description is wrapped onto two
    // lines at 75.
    Assert.Equal(75, crashed.GetComponent<TextMesh>().fontSize);
    Play.Start("Achievements", "tap 300 400");
    TextController description = Play.Find<AchievementController>().description;
    Assert.Equal("Start the engine for the|first time", description.text.Replace("\n", "|"));
    Assert.Equal(75, description.GetComponent<TextMesh>().fontSize);
    description.frameHeight = 0.001f;
    description.text = "No line fits";
    // Setting text refits at once. With no room even for one line, the size shrinks down to 1.
    Assert.Equal(1, description.GetComponent<TextMesh>().fontSize);
  }

  [Fact]
  public void AchievementIconsAreLaidOutInRowsOfThree()
  {
    Play.Start("Achievements");
    AchievementButton[] icons = Play.All<AchievementButton>();
    // Taps at x 300, 400 and 500 with y 400 map to (-2, 3), (0, 3) and (2, 3), the first three
    // icons. The fourth icon starts a new row 2 lower.
    Assert.Equal("(-2, 3, 0) (2, 3, 0) (-2, 1, 0)", icons[0].transform.position + " " + icons[2].transform.position + " " + icons[3].transform.position);
    // Each icon is scaled by 6 / 3.5, about 1.714.
    Assert.Equal(6 / 3.5f, icons[0].transform.localScale.x, 4);
    Assert.Equal(new[] { Color.white, Color.gray, Color.gray, Color.gray }, icons.Select(i => i.image.color));
  }

  [Fact]
  public void TappingAnIconSelectsItAndShowsItsDescription()
  {
    Play.Start("Achievements", "tap 300 400", "tap 400 400");
    AchievementController controller = Play.Find<AchievementController>();
    // The second tap makes the second icon yellow, and the first icon goes back to white.
    Assert.Equal(new[] { Color.white, Color.yellow, Color.gray, Color.gray }, Play.All<AchievementButton>().Select(i => i.image.color));
    Assert.Equal("Park your first car", controller.description.text);
    controller.useLocalization = false;
    Play.Do("tap 500 400");
    // With localization off, the third icon shows its raw key, because the flag is read at the
    // time of the tap.
    Assert.Equal("achievement_five", controller.description.text);
  }
}
