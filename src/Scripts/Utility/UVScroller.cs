/*
 * Scrolls the main texture offset of one material on a renderer every frame, by scrollVector per
 * second. Start must run first to resolve the material.
 */
using Boo.Lang.Runtime;
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class UVScroller : MonoBehaviour
{
  public Renderer targetRenderer;
  public int targetMaterialIndex;
  private Material targetMaterial;
  public Vector2 scrollVector;
  public UVScroller()
  {
  }

  public virtual void Start()
  {
    // With no renderer assigned, it uses the renderer on this GameObject.
    if (!targetRenderer)
      targetRenderer = this.renderer;
    // Boo index normalization lets a negative index count from the end, so -1 picks the last
    // material. Reading renderer.materials gives this renderer its own material instances, so
    // other objects sharing the material do not scroll.
    this.targetMaterial = this.targetRenderer.materials[RuntimeServices.NormalizeArrayIndex((Array) this.targetRenderer.materials, this.targetMaterialIndex)];
  }

  public virtual void Update()
  {
    // A scrollVector of (0.5, 0) moves the texture half its width per second.
    this.targetMaterial.mainTextureOffset = this.targetMaterial.mainTextureOffset + Time.deltaTime * this.scrollVector;
  }

  public virtual void Main()
  {
  }
}
