/*
 * Bit flags: PassedAll is zero and each failure has its own bit, so failures combine with OR.
 */
using System;

[Serializable]
public enum GraphicsTestResults
{
    PassedAll = 0,
    FailedShaderModel = 1 << 0,
    FailedVideoMemory = 1 << 1,
    FailedPostProcessing = 1 << 2,
    FailedDepthRenderTextures = 1 << 3,
    FailedShadows = 1 << 4
}
