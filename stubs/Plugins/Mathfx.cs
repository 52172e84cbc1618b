// Plain stand-in for the community plugin script Mathfx that the game calls; own code written from its callers, not the original.
using UnityEngine;

public static class Mathfx
{
    public static float Bounce(float x)
    {
        x = Mathf.Clamp01(x);
        return Mathf.Abs(Mathf.Cos(2.5f * Mathf.PI * x)) * (1 - x);
    }

    public static float Berp(float x)
    {
        x = Mathf.Clamp01(x);
        return 1 - (1 - x) * (1 - x) * Mathf.Cos(2.5f * Mathf.PI * x);
    }
}
