/*
 * Keeps this object needleFollowDistance to the left of the needle along x, but never left of
 * where it started.
 */
using System;
using UnityEngine;

[Serializable]
public class TimelineCombos : MonoBehaviour
{
    public Transform needle;
    public float needleFollowDistance = 1;
    private float initialX;
    private Transform transformC;

    public void Start()
    {
        transformC = transform;
        initialX = transformC.position.x;
    }

    public void Update()
    {
        float newX = needle.position.x - needleFollowDistance;
        // With a start x of 2, a distance of 1 and the needle at 2.5, newX is 1.5, and the max
        // holds it at 2.
        newX = Mathf.Max(newX, initialX);
        Vector3 newPosition = transformC.position;
        newPosition.x = newX;
        transformC.position = newPosition;
    }

    public void Main()
    {
    }
}
