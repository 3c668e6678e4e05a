// Plain stand-in for the analytics service: nothing is sent, each event is printed.
using UnityEngine;

public class GoogleAnalyticsTurtle
{
  public static readonly GoogleAnalyticsTurtle instance = new GoogleAnalyticsTurtle();

  public void LogEvent(string category, string action, string label, long value) =>
    Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
}
