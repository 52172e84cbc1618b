/*
 * Static helpers for GUI layout, range mapping, hashing, text and transforms.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Helpers
{
  public static Rect RectCentered(float width, float height)
  {
    // A 400 by 400 rect on an 800 by 600 screen starts at (200, 100).
    return new Rect((Screen.width - width) / 2, (Screen.height - height) / 2, width, height);
  }

  public static float PercentInRange(float value, float from, float to)
  {
    // Equal bounds act as a step, giving 1 at or above them and 0 below, which avoids dividing by
    // zero.
    if (from == to) return value >= to ? 1 : 0;
    // With a range of 0 to 10, 5 maps to 0.5 and 15 maps to 1.
    return Mathf.Clamp01((value - from) / (to - from));
  }

  public static float RemapRange(float value, float fromA, float fromB, float toA, float toB)
  {
    // RemapRange(5, 0, 10, 100, 200) gives 150; results stay between toA and toB.
    return toA + (toB - toA) * PercentInRange(value, fromA, fromB);
  }

  public static string Md5Sum(string text)
  {
    byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
    StringBuilder sb = new StringBuilder();
    // The result is 32 lowercase hex digits.
    foreach (byte b in hash) sb.Append(b.ToString("x2"));
    return sb.ToString();
  }

  public static string GenericToString(object value)
  {
    return Convert.ToString(value, CultureInfo.InvariantCulture);
  }

  public static string Capitalize(string text)
  {
    if (string.IsNullOrEmpty(text)) return text;
    return char.ToUpperInvariant(text[0]) + text.Substring(1);
  }

  public static void SetParentAndPosition(Transform child, Transform parent)
  {
    child.parent = parent;
    child.localPosition = Vector3.zero;
  }

  public static float DistanceRayPlane(Ray ray, Vector3 planeNormal, float planeHeight)
  {
    // A ray parallel to the plane divides by zero, giving infinity or NaN.
    return (planeHeight - Vector3.Dot(planeNormal, ray.origin)) / Vector3.Dot(planeNormal, ray.direction);
  }

  public static float ClampAngle(float angle, float min, float max)
  {
    // The angle wraps only once: -370 becomes -10 before the clamp.
    if (angle < -360) angle += 360;
    if (angle > 360) angle -= 360;
    return Mathf.Clamp(angle, min, max);
  }

  public static string FormatTime(float seconds)
  {
    int total = (int)Math.Max(0, seconds);
    // 125.7 gives 2:05, and negative values give 0:00.
    return (total / 60) + ":" + (total % 60).ToString("00", CultureInfo.InvariantCulture);
  }
}
