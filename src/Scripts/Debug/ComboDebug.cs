/*
 * When debug is on, pressing T spawns a copy of the taco transform at this object's position and
 * local rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class ComboDebug : MonoBehaviour
{
  public bool debug;
  public Transform taco;
  public ComboDebug()
  {
  }

  public virtual void Update()
  {
    if (debug && Input.GetKeyDown("t"))
      UnityEngine.Object.Instantiate(this.taco, this.transform.position, this.transform.localRotation);
  }

  public virtual void Main()
  {
  }
}
