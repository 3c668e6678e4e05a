using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the example's scenes with typed commands and keeps what the stand-in printed.
static class Play
{
  static StringWriter output;

  public static string Start(string scene, params string[] lines)
  {
    output = new StringWriter();
    Console.SetOut(output);
    Scenes.Start(scene);
    return Do(lines);
  }

  public static string Do(params string[] lines)
  {
    foreach (string line in lines)
      Scenes.Run(line);
    return output.ToString();
  }

  public static string Load(string scene)
  {
    Application.LoadLevel(scene);
    return Do("wait 0.1");
  }

  // The scene as the example builds it, then changed as a scene saved otherwise would hold it.
  public static void Change(string scene, Action change)
  {
    Action build = Engine.scenes[scene];
    Engine.scenes[scene] = () => { build(); change(); };
  }

  public static T Find<T>(string name = null) where T : Component =>
    UnityEngine.Object.FindObjectsOfType<T>().First(c => name == null || c.name == name);

  public static T[] All<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();
}
