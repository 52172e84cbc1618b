/*
 * Keeps static named groups of watched values that Global draws when debug is on; Begin chooses
 * the group for the two-argument Add, and End returns it to Watch.
 */
using System;
using System.Collections.Generic;

public static class DebugWatch
{
  public static Dictionary<string, Dictionary<string, object>> groups = new Dictionary<string, Dictionary<string, object>>();
  private static string current = "Watch";

  public static void Begin(string group)
  {
    current = group;
  }

  public static void Add(string name, object value)
  {
    Add(current, name, value);
  }

  public static void Add(string group, string name, object value)
  {
    if (!groups.ContainsKey(group)) groups[group] = new Dictionary<string, object>();
    // A repeated name overwrites its value.
    groups[group][name] = value;
  }

  public static void End()
  {
    current = "Watch";
  }
}
