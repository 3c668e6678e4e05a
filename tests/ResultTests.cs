/*
 * Drives the Win and Fail result scenes and the saved progress behind them. Result sets the level
 * index and the gained time on the LevelManager and then loads the scene, so the result screen
 * reads those values as it is built. The tests check that the time is shown as minutes and whole
 * seconds, that a win opens the next level, that only a lower time replaces the best one, and that
 * the encrypted prefs read a value written around them as 0.
 */
using UnityEngine;
using Xunit;

public class ResultTests
{
  static LevelManager Manager => LevelManager.instance;

  static void Result(string scene, int level, float time)
  {
    Manager.currentLevel = level;
    Manager.lastGainedTime = time;
    Play.Load(scene);
  }

  [Fact]
  public void WinKeepsTheTimeOpensTheNextLevelAndGoesOn()
  {
    Play.Start("Menu");
    Result("Win", 0, 65.5f);
    // 65.5 s shows as "1:05": one minute and 5 seconds, with the fraction dropped. In the Fail
    // case 7.9 shows as "0:07", so seconds are cut off, not rounded.
    Assert.Equal("1:05", Play.Find<ResultManager>().timeText.text);
    Assert.Equal(1, Manager.GetMaxLevel());
    // The best time is kept under a key for each level index, here 0.
    Assert.Equal(65.5f, EncryptedPlayerPrefs.GetFloat("BestTime0"));
    Play.Do("tap 500 175", "wait 1");
    Assert.Equal("Game", Application.loadedLevelName);
    // Index 0 is Level1, so the next level, index 1, is Level2. Replaying from index 1 loads
    // Level2 again.
    Assert.Equal("Level2(Clone)", Level.instance.name);
    Result("Win", 1, 9);
    Play.Do("tap 300 175", "wait 1");
    Assert.Equal("Level2(Clone)", Level.instance.name);
    Result("Win", 11, 9);
    Play.Do("tap 500 175", "wait 1");
    // After the last of the 12 levels, index 11, the next button returns to LevelSelect.
    Assert.Equal("LevelSelect", Application.loadedLevelName);
  }

  [Fact]
  public void FailShowsTheTimeAndRetriesTheLevel()
  {
    Play.Start("Menu");
    Result("Fail", 3, 7.9f);
    Assert.Equal("0:07", Play.Find<ResultManager>().timeText.text);
    Play.Do("tap 400 175", "wait 1");
    Assert.Equal("Level4(Clone)", Level.instance.name);
    // A failed level unlocks nothing, and retrying index 3 reloads Level4.
    Assert.Equal(0, Manager.GetMaxLevel());
  }

  [Fact]
  public void OnlyALowerTimeReplacesTheBestAndReplaysDoNotLowerTheUnlock()
  {
    Play.Start("Menu");
    foreach (float time in new[] { 20f, 12f, 30f })
    {
      Manager.lastGainedTime = time;
      Manager.CompleteLevel();
    }
    // Of 20, 12 and 30, only the lower times replace the best, so 12 is kept.
    Assert.Equal(12, EncryptedPlayerPrefs.GetFloat("BestTime0"));
    Manager.currentLevel = 2;
    Manager.CompleteLevel();
    Manager.currentLevel = 0;
    Manager.CompleteLevel();
    // Completing index 2 unlocks up to 3, and replaying index 0 afterwards leaves it at 3.
    Assert.Equal(3, Manager.GetMaxLevel());
    Assert.Equal(3, EncryptedPlayerPrefs.GetInt("maxlevel"));
  }

  [Fact]
  public void ATamperedPrefReadsAsZero()
  {
    Play.Start("Menu");
    EncryptedPlayerPrefs.SetInt("maxlevel", 3);
    PlayerPrefs.SetString("maxlevel", "12");
    // A plain string written under the same key is not read back as 12; the encrypted read gives
    // 0.
    Assert.Equal(0, EncryptedPlayerPrefs.GetInt("maxlevel"));
  }
}
