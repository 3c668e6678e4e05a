// The start: does the Unity player's part. It builds each scene's objects in code, as Unity would load
// them from the game's scenes (art is blank placeholder sprites), runs frames and feeds the touches
// typed on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
  /// <summary>
  /// Touchable sets its mask to 1 &lt;&lt; 8 = 256, so TouchInput's raycasts hit only objects that
  /// OnTouchLayer moved onto layer 8.
  /// </summary>
  const int TouchLayer = 8;
  /// <summary>
  /// Fingers that are down now, by fingerId, with their last screen position; Step turns it into
  /// Engine.touches each frame, and "up" reads the lift position from it.
  /// </summary>
  static readonly Dictionary<int, Vector2> held = new Dictionary<int, Vector2>();

  public static void Main(string[] args)
  {
    // With no argument the run starts at the Menu scene.
    Start(args.Length > 0 ? args[0] : "Menu");
    string line;
    // Each input line is one command until the end of input; a bad line is reported by Run and the
    // loop goes on.
    while ((line = Console.ReadLine()) != null)
      Run(line);
  }

  // The whole world: the persistent LevelManager, the scene table, then the first scene.
  public static void Start(string scene)
  {
    // Reset comes first so a repeated Start begins with an empty world and no fingers still held.
    Engine.Reset();
    held.Clear();
    // The builders must be in the table before any load, because Engine.Load finds the scene by
    // name in it.
    Engine.scenes["Menu"] = Menu;
    Engine.scenes["LevelSelect"] = LevelSelect;
    Engine.scenes["Game"] = Game;
    Engine.scenes["Win"] = () => Result(true);
    Engine.scenes["Fail"] = () => Result(false);
    Engine.scenes["Achievements"] = Achievements;
    MakeLevels();
    Application.LoadLevel(scene);
    // Engine.Frame performs a pending load only at the end of a frame and calls Start on the next
    // one, so two frames run before the first command is read.
    Engine.Frame();
    Engine.Frame();
  }

  public static void Run(string line)
  {
    // Empty entries are dropped, so extra spaces are harmless; a blank line gives "", which falls
    // to default and is reported as bad.
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
      switch (w.Length == 0 ? "" : w[0])
      {
        // Down and up on finger 0 in two frames at one point, e.g. "tap 400 300"; a finger 0 held
        // by "down 0" is moved there and lifted too.
        case "tap":
          Step(0, TouchPhase.Began, Point(w, 1));
          Step(0, TouchPhase.Ended, Point(w, 1));
          break;
        case "down": Step(int.Parse(w[1]), TouchPhase.Began, Point(w, 2)); break;
        case "move": Step(int.Parse(w[1]), TouchPhase.Moved, Point(w, 2)); break;
        // A lift has no position of its own and reuses the held one; an unknown finger throws
        // KeyNotFoundException, which is reported below.
        case "up": Step(int.Parse(w[1]), TouchPhase.Ended, held[int.Parse(w[1])]); break;
        case "wait":
          // Thirty frames per second given, rounded, at least one: "wait 0.5" runs 15 frames and
          // "wait 0" runs 1; finger -1 leaves every held finger stationary.
          for (int i = Math.Max(1, (int)Math.Round(float.Parse(w[1]) * 30)); i > 0; i--)
            Step(-1, TouchPhase.Stationary, Vector2.zero);
          break;
        case "screen":
          // One frame runs first, so the printout shows the state after that frame's updates.
          Step(-1, TouchPhase.Stationary, Vector2.zero);
          PrintScreen();
          break;
        default: throw new FormatException();
      }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException)
    {
      Console.WriteLine("Bad line (tap X Y, down F X Y, move F X Y, up F, wait SECONDS, screen): " + line);
    }
  }

  /// <summary>
  /// Reads two floats starting at w[at]; a missing word throws IndexOutOfRangeException.
  /// </summary>
  static Vector2 Point(string[] w, int at) => new Vector2(float.Parse(w[at]), float.Parse(w[at + 1]));

  // One frame in which one finger changes and the other held fingers stay.
  static void Step(int finger, TouchPhase phase, Vector2 position)
  {
    // Finger -1 changes no position, so the frame only repeats the held touches.
    if (finger >= 0)
      held[finger] = position;
    // Every held finger is sent each frame, and only the finger that changed gets the new phase.
    Engine.touches = held.Select(h => new Touch { fingerId = h.Key, position = h.Value, phase = h.Key == finger ? phase : TouchPhase.Stationary }).ToArray();
    // The finger is removed after the array is built, so its Ended touch is still delivered in
    // this frame.
    if (phase == TouchPhase.Ended)
      held.Remove(finger);
    Engine.Frame();
  }

  static void PrintScreen()
  {
    Camera[] cameras = Object.FindObjectsOfType<Camera>();
    foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
    {
      TextMesh text = r.GetComponent<TextMesh>();
      // The cast to Vector3? lets FirstOrDefault give null when no camera sees the point; the
      // first camera with the point in front (z > 0) and inside the screen rectangle gives the
      // pixel.
      Vector3? pixel = cameras.Select(c => (Vector3?)c.WorldToScreenPoint(r.transform.position))
        .FirstOrDefault(p => p.Value.z > 0 && p.Value.x >= 0 && p.Value.y >= 0 && p.Value.x <= Screen.width && p.Value.y <= Screen.height);
      // Text renderers print their text with newlines shown as "|"; any other renderer is cast to
      // SpriteRenderer for its colour.
      Console.WriteLine(r.name + " at " + r.transform.position + (pixel.HasValue ? " pixel " + (Vector2)pixel.Value : " off screen") + " size " + r.bounds.size + " rotation " + r.transform.eulerAngles + " " +
        (text ? "text \"" + text.text.Replace("\n", "|") + "\"" : "colour " + ((SpriteRenderer)r).color));
    }
  }

  static GameObject Make(string name, float x, float y, float z = 0, Transform parent = null)
  {
    var g = new GameObject(name);
    // The parent is set before localPosition, so x, y and z are measured from the parent.
    g.transform.parent = parent;
    g.transform.localPosition = new Vector3(x, y, z);
    return g;
  }

  static GameObject Sprite(GameObject g, float width, float height)
  {
    g.AddComponent<SpriteRenderer>().sprite = new Sprite(width, height);
    return g;
  }

  static BoxCollider Box(GameObject g, float x, float y, float z)
  {
    var box = g.AddComponent<BoxCollider>();
    box.size = new Vector3(x, y, z);
    return box;
  }

  static Camera Camera(string name, float x, float y, float z, bool main = true)
  {
    var g = Make(name, x, y, z);
    // Only a main camera gets the MainCamera tag, so the Game scene's GUI camera is not
    // Camera.main.
    if (main)
      g.tag = "MainCamera";
    return g.AddComponent<Camera>();
  }

  static void Touchable(Camera camera) => camera.gameObject.AddComponent<TouchInput>().touchInputMask = 1 << TouchLayer;

  // On the layer that the touches raycast, with a collider fitted to its sprite unless it has one.
  static GameObject OnTouchLayer(GameObject g)
  {
    g.layer = TouchLayer;
    // A collider that is already there, with its own size, is kept, as with the 4 by 1 by 1 box of
    // the Play button.
    if (!g.GetComponent<Collider>())
      g.AddComponent<BoxCollider>();
    return g;
  }

  // A touchable control whose Button sends the message to the target.
  static GameObject Control(GameObject g, GameObject target, string message)
  {
    OnTouchLayer(g).AddComponent<Button>().callFunction = new SignalFunction { target = target, functionName = message };
    return g;
  }

  static TextController Label(string text, float x, float y, Transform parent = null, float width = 3, float height = 0)
  {
    // z of -0.1 sets the text just in front of its parent's sprite, toward the cameras at negative
    // z.
    GameObject g = Make("Text", x, y, -0.1f, parent);
    g.AddComponent<MeshRenderer>();
    g.AddComponent<TextMesh>().text = text;
    var label = g.AddComponent<TextController>();
    label.frameWidth = width;
    // Height 0 unless given; only the achievement description passes one (1.5).
    label.frameHeight = height;
    return label;
  }

  static void MakeLevels()
  {
    var manager = new GameObject("LevelManager").AddComponent<LevelManager>();
    // Level n goes in slot n - 1 and is a child of the LevelManager.
    manager.levels = new GameObject[12];
    for (int n = 1; n <= 12; n++)
    {
      GameObject root = Make("Level" + n, 0, 0, 0, manager.transform);
      // Inactive roots keep their behaviours asleep, since Engine.Wake skips inactive ones until
      // they are activated.
      root.SetActive(false);
      var level = root.AddComponent<Level>();
      GameObject car = Sprite(Make("Car", 0, 0, -4, root.transform), 1, 2);
      Box(car, 1, 1, 2);
      car.AddComponent<PlayerCar>().frontWheels = new[] { Make("Wheel", -0.5f, 0, 0.7f, car.transform).transform, Make("Wheel", 0.5f, 0, 0.7f, car.transform).transform };
      car.AddComponent<Target>();
      foreach (float x in new[] { -0.4f, 0.4f })
        foreach (float z in new[] { -0.9f, 0.9f })
          Box(Make("Corner", x, 0, z, car.transform), 0.2f, 0.2f, 0.2f).gameObject.AddComponent<ColliderCheck>();
      // Spot x is (n - 1) % 4 * 1.5: level 1 gives 0, level 4 gives 4.5, level 5 gives 0 again.
      GameObject spot = Sprite(Make("Spot", (n - 1) % 4 * 1.5f, 0, 3, root.transform), 2, 3);
      spot.tag = "ParkingEnd";
      // The spot is a trigger, so the car entering it raises trigger messages instead of a block.
      Box(spot, 2, 1, 3).isTrigger = true;
      level.parkingSpot = spot.transform;
      // The wall at x -4 and the traffic car at x 2 carry the tags Die and MovingCar that the
      // car's collision code can test.
      Box(Make("Wall", -4, 0, 0, root.transform), 1, 1, 6).gameObject.tag = "Die";
      GameObject traffic = Make("Traffic", 0, 0, 0, root.transform);
      traffic.AddComponent<Animator>();
      Box(Make("TrafficCar", 2, 0, 0, traffic.transform), 1, 1, 2).gameObject.tag = "MovingCar";
      manager.levels[n - 1] = root;
    }
  }

  static void Menu()
  {
    Camera camera = Camera("Main Camera", 0, 0, -10);
    Touchable(camera);
    var main = new GameObject("MainManager").AddComponent<MainManager>();
    main.loader = Sprite(Make("Loader", 0, 0, -1), 16, 10);
    Sprite(Make("Background", 0, 0, 1), 8, 5).AddComponent<ScaleToScreenSize>();
    GameObject header = Sprite(Make("Header", 0, 0), 8, 2);
    header.AddComponent<ScaleToScreenWidth>().orthoCamera = camera;
    var align = header.AddComponent<AlignToScreen>();
    align.alignCamera = camera;
    align.position = AlignToScreen.aligning.Top;
    align.offset = new Vector3(0, -1, 0);

    GameObject play = Make("Play", 0, 0);
    var slice = play.AddComponent<ThreeSlice>();
    slice.width = 4;
    slice.leftSprite = new Sprite(0.5f, 1);
    slice.centerSprite = new Sprite(1, 1);
    slice.rightSprite = new Sprite(0.5f, 1);
    // The box is 4 wide like the ThreeSlice, and since it exists OnTouchLayer keeps it.
    Box(play, 4, 1, 1);
    play.AddComponent<ChangeColorOnPress>().threeSlice = true;
    Control(play, main.gameObject, "GoLevelSelect");
    Label("Play", 0, 0, play.transform);

    GameObject more = Sprite(Make("More games", 0, 0), 2, 1);
    more.AddComponent<ChangeColorOnPress>();
    Control(more, main.gameObject, "MoreGames");
    align = more.AddComponent<AlignToScreen>();
    align.alignCamera = camera;
    align.position = AlignToScreen.aligning.BottomRight;
    align.offset = new Vector3(-1.2f, 0.7f, 0);

    GameObject sparkle = Sprite(Make("Sparkle", 0, 2), 0.5f, 0.5f);
    sparkle.GetComponent<SpriteRenderer>().sortingOrder = 3;
    GameObject particles = Make("Particles", 0, 0, 0, sparkle.transform);
    particles.AddComponent<ParticleSystem>();
    particles.AddComponent<ParticleSortingOrder>();
  }

  static void LevelSelect()
  {
    // The camera sits at z -50 and the arrows at local z 50, so the arrows lie at world z 0 with
    // the level buttons, 7.5 units left and right.
    Camera camera = Camera("Main Camera", 0, 1, -50);
    var handler = camera.gameObject.AddComponent<LevelFieldsHandler>();
    handler.touchInputMask = 1 << TouchLayer;
    handler.arrowLeft = Control(Sprite(Make("Arrow left", -7.5f, -1, 50, camera.transform), 0.886f, 1.5f), camera.gameObject, "GoToLeft");
    handler.arrowRight = Control(Sprite(Make("Arrow right", 7.5f, -1, 50, camera.transform), 0.886f, 1.5f), camera.gameObject, "GoToRight");

    GameObject button = Sprite(Make("LevelButton", 0, 0), 2.56f, 2.56f);
    // The button is a template kept inactive and handed to each field; it is on the touch layer
    // with an empty label.
    button.SetActive(false);
    OnTouchLayer(button);
    button.AddComponent<LevelButton>().lockIcon = Sprite(Make("Lock", 0.8f, -0.8f, -0.2f, button.transform), 0.8f, 0.8f);
    Label("", 0, 0, button.transform, 2);

    handler.fields = new GameObject[2];
    for (int i = 0; i < 2; i++)
    {
      // Fields are 16 units apart in x.
      handler.fields[i] = Make("Field" + (i + 1), i * 16, 0);
      var field = handler.fields[i].AddComponent<LevelField>();
      field.button = button;
      field.startValue = i * 10 + 1;
      // Field 0 covers levels 1 to 10 and field 1 covers 11 to 12, capped by the 12 levels
      // MakeLevels makes.
      field.endValue = Math.Min(i * 10 + 10, 12);
    }
  }

  static void Game()
  {
    new GameObject("LevelBuilder").AddComponent<LevelBuilder>();
    Camera camera = Camera("Main Camera", 0, 10, 0);
    // Turning 90 degrees about x makes forward (0, 0, 1) point to (0, -1, 0), so the camera at y
    // 10 looks down on the levels' x-z plane.
    camera.transform.rotation = Quaternion.Euler(90, 0, 0);
    camera.gameObject.AddComponent<CameraController>().usePixelSnap = true;
    // The GUI camera stands at x 100, away from the level, and only it takes touches; the pedals
    // at 104.5 and 106.5 and the wheel at 94 are placed around it.
    Camera gui = Camera("GUI Camera", 100, 0, -10, false);
    Touchable(gui);
    new GameObject("GuiInstance").AddComponent<GuiInstance>().arrow = Sprite(Make("Arrow", 100, 4), 0.5f, 1).transform;
    foreach (bool gas in new[] { true, false })
    {
      GameObject pedal = Sprite(Make(gas ? "Gas" : "Brake", gas ? 106.5f : 104.5f, -3), 1.5f, 2.5f);
      OnTouchLayer(pedal);
      pedal.AddComponent<GasBrake>().isGas = gas;
      pedal.AddComponent<ChangeColorOnPress>();
    }
    Sprite(Make("Wheel", 94, -2), 3, 3).AddComponent<WheelRotation>().guiCamera = gui;
    var sound = new GameObject("SoundManager");
    sound.AddComponent<AudioSource>();
    // The clip's name must be "Crash" for SoundManager.PlayFx to find it by that name.
    sound.AddComponent<SoundManager>().clips = new[] { new AudioClip { name = "Crash" } };
  }

  static void Result(bool win)
  {
    Camera camera = Camera("Main Camera", 0, 0, -10);
    Touchable(camera);
    var panel = Make("Panel", 0, 0, 1).AddComponent<NineSlice>();
    panel.width = 8;
    panel.height = 6;
    panel.slices = new SlicedNineSprite
    {
      SpriteTopLeft = new Sprite(1, 1), SpriteTopMiddle = new Sprite(1, 1), SpriteTopRight = new Sprite(1, 1),
      SpriteCenterLeft = new Sprite(1, 1), SpriteCenterMiddle = new Sprite(1, 1), SpriteCenterRight = new Sprite(1, 1),
      SpriteBottomLeft = new Sprite(1, 1), SpriteBottomMiddle = new Sprite(1, 1), SpriteBottomRight = new Sprite(1, 1),
    };
    var result = new GameObject("ResultManager").AddComponent<ResultManager>();
    result.isWin = win;
    // The time label starts empty and ResultManager.Start fills it.
    result.timeText = Label("", 0, 1);
    Label(win ? "Parked!" : "Crashed!", 0, 2.5f);
    if (win)
      Label("Next", 0, 0, Control(Sprite(Make("Next", 2, -1.5f), 3, 1), result.gameObject, "NextLevel").transform);
    Label("Retry", 0, 0, Control(Sprite(Make("Retry", win ? -2 : 0, -1.5f), 3, 1), result.gameObject, "RetryLevel").transform);
  }

  static void Achievements()
  {
    Camera camera = Camera("Main Camera", 0, 0, -10);
    Touchable(camera);
    var controller = new GameObject("AchievementController").AddComponent<AchievementController>();
    controller.useLocalization = true;
    controller.width = 6;
    controller.height = 6;
    controller.offset = new Vector2(0, 1);
    string[] keys = { "start", "park", "five", "all" };
    // Targets pair with keys by index: start 0, park 1, five 5, all 12; each description is the
    // text key "achievement_" plus the key.
    int[] targets = { 0, 1, 5, 12 };
    controller.achievements = keys.Select((k, i) => new Achievement { key = k, name = k, description = "achievement_" + k, icon = new Sprite(1, 1), targetAmount = targets[i] }).ToArray();
    controller.description = Label("", 0, -3, null, 10, 1.5f);
  }
}
