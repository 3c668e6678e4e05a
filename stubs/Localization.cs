// Small replacement for the outside localization script: reads the game's key=text table,
// Localization.txt beside the build; an unknown key comes back as itself.
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
  static Dictionary<string, string> table;

  public static string GetText(string key)
  {
    if (table == null)
    {
      table = new Dictionary<string, string>();
      foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt")))
        if (line.Contains('='))
          table[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
    }
    return table.TryGetValue(key, out string text) ? text : key;
  }
}
