/*
 * Drives the Game scene with scripted pedal presses, wheel drags and waits, then reads the state
 * that the scripts expose through their static instances. Each test opens with Play.Start, which
 * begins the named scene with a new output capture; Play.Do then continues that same run. The text
 * that Do returns holds everything printed since Start, which is what the crash test counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
  /// <summary>
  /// A property, so it reads Level.instance again on each use and so follows a level that PlayLevel
  /// or a scene load puts in place.
  /// </summary>
  static Transform Car => Level.instance.playerCar.transform;

  [Fact]
  public void TheChosenLevelIsBuiltFadedInTimedAndPointedAt()
  {
    Play.Start("Game");
    SpriteRenderer fade = Play.Find<SpriteRenderer>("CameraFade");
    // The fade starts at least half opaque and is fully clear one second later, when the timer
    // reads 1 to one decimal place.
    Assert.InRange(fade.color.a, 0.5f, 1);
    Play.Do("wait 1");
    Assert.Equal(0, fade.color.a);
    Assert.Equal(1, GuiInstance.instance.currentTime, 1);
    LevelManager.instance.PlayLevel(2);
    Play.Do("wait 1");
    // "(Clone)" is the suffix Unity gives an instantiated copy, so the level was built from a
    // prefab.
    Assert.Equal("Level2(Clone)", Level.instance.name);
    Assert.Equal("(1.5, 0, 3)", Level.instance.parkingSpot.position.ToString());
    // Written as 360 minus 12.09 because eulerAngles gives 0 to 360, so a small turn in the
    // negative direction reads just under 360.
    Assert.Equal(360 - 12.09f, GuiInstance.instance.arrow.eulerAngles.z, 1);
  }

  [Fact]
  public void PedalsDriveWithMomentumAndTintWhilePressed()
  {
    Play.Start("Game", "down 0 725 100", "wait 0.3");
    SpriteRenderer gas = Play.Find<SpriteRenderer>("Gas");
    // A held press at x 725 is the gas pedal: it is tinted 0.7 grey while pressed and back to
    // white once released.
    Assert.Equal(new Color(0.7f, 0.7f, 0.7f), gas.color);
    float z = Car.position.z;
    Assert.True(z > -4);
    Play.Do("up 0", "wait 0.2");
    Assert.Equal(Color.white, gas.color);
    // The car still gains z after the release, so it coasts on its momentum.
    Assert.True(Car.position.z > z);
    Play.Do("wait 1");
    z = Car.position.z;
    Play.Do("wait 0.5");
    // A second later the car has stopped and does not move over the next half second.
    Assert.Equal(z, Car.position.z);
    Play.Do("down 0 625 100", "wait 0.3", "up 0");
    // The press at x 625 drives the car backwards, behind the point where it stopped.
    Assert.True(Car.position.z < z);
  }

  [Fact]
  public void SpeedIsCappedForwardAndBackward()
  {
    Play.Start("Game", "down 0 725 100", "wait 1.2");
    float z = Car.position.z;
    Play.Do("wait 0.01");
    // After a long enough hold, one short wait moves the car by a fixed amount, so the speed has
    // reached its cap. The forward step is 7/30 and the backward step 5/30, so reverse is capped
    // lower. The second Play.Start begins a fresh run for the reverse case.
    Assert.Equal(7 / 30f, Car.position.z - z, 4);
    Play.Start("Game", "down 0 625 100", "wait 0.7");
    z = Car.position.z;
    Play.Do("wait 0.01");
    Assert.Equal(-5 / 30f, Car.position.z - z, 4);
  }

  [Fact]
  public void TheWheelSteersTheCarAndTurnsTheFrontWheels()
  {
    Play.Start("Game", "down 1 100 150", "move 1 200 150", "up 1", "wait 0.1");
    // Dragging touch 1 100 pixels to the right turns the wheel to 280, that is -80. The car's
    // angle is -40, half of that, and the front wheels yaw 20.
    Assert.Equal(280, Play.Find<WheelRotation>().transform.eulerAngles.z, 2);
    Assert.Equal(-40, Level.instance.playerCar.angle);
    Assert.Equal(20, Level.instance.playerCar.frontWheels[0].localRotation.eulerAngles.y, 2);
    Play.Do("down 0 725 100", "wait 0.5");
    // With that steering, driving forward turns the car's heading to between 0 and 90 and moves it
    // towards positive x.
    Assert.True(Car.eulerAngles.y > 0 && Car.eulerAngles.y < 90 && Car.position.x > 0);
  }

  [Fact]
  public void TheCameraFollowsTheCarInsideTheBorders()
  {
    Play.Start("Game", "down 0 725 100", "wait 0.5", "up 0", "wait 2");
    Transform camera = Play.Find<CameraController>().transform;
    // While the car drives inside the borders, the camera matches the car's z to one decimal
    // place.
    Assert.Equal(Car.position.z, camera.position.z, 1);
    Play.Do("down 0 625 100", "wait 1.8");
    Assert.True(Car.position.z < -5.5f);
    // Once the car passes z -5.5, the camera stops at the border at -5 and stays at height 10.
    Assert.Equal(-5, camera.position.z, 3);
    Assert.Equal(10, camera.position.y);
  }

  [Fact]
  public void ParkingForTimeOnSpotKeepsTheTimeAndLoadsWin()
  {
    Play.Start("Game", "down 0 725 100", "wait 0.7", "up 0", "wait 2");
    // Stopping on the spot puts all four colliders in the box, but the win only comes after a
    // further wait on the spot.
    Assert.Equal(4, Level.instance.colliderInBox);
    Assert.Equal("Game", Application.loadedLevelName);
    Play.Do("wait 3");
    Assert.Equal("Win", Application.loadedLevelName);
    Assert.InRange(LevelManager.instance.lastGainedTime, 3.5f, 4.5f);
  }

  [Fact]
  public void LeavingTheSpotCancelsTheWin()
  {
    Play.Start("Game", "down 0 725 100", "wait 0.9", "up 0", "wait 5");
    // The car is driven 0.9 s instead of 0.7 s, so it leaves the box with fewer than four
    // colliders inside, and no win follows even after 5 s.
    Assert.True(Level.instance.colliderInBox < 4);
    Assert.Equal("Game", Application.loadedLevelName);
  }

  [Theory]
  [InlineData("move 1 0 150", "725", false)]
  [InlineData("move 1 200 150", "725", true)]
  [InlineData("move 1 100 150", "625", false)]
  public void CrashingPlaysCrashAndLoadsFail(string steer, string pedal, bool hitsTraffic)
  {
    Play.Start("Game", "down 1 100 150", steer, "up 1");
    Animator traffic = Play.Find<Animator>();
    string text = Play.Do("down 0 " + pedal + " 100", "wait 2");
    Assert.Equal("Game", Application.loadedLevelName);
    // Each crash prints exactly one "Sound: Crash": splitting the whole output on it leaves one
    // piece after the first.
    Assert.Single(text.Split("Sound: Crash").Skip(1));
    // Traffic stops (speed 0) only when the car drives forward while steered right; in the other
    // crashes it keeps speed 1.
    Assert.Equal(hitsTraffic ? 0 : 1, traffic.speed);
    Play.Do("wait 1.5");
    // Fail loads between 2 and 3.5 s after the pedal is pressed.
    Assert.Equal("Fail", Application.loadedLevelName);
  }
}
