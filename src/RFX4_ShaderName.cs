using UnityEngine;

/// <summary>
/// Names keep the leading underscore of shader property names. _Cutout also appears in
/// RFX4_ShaderProperties.
/// </summary>
public enum RFX4_TextureShaderProperties
{
    /// <summary>
    /// often contain a texture that is displayed by a single textured object's material.
    /// </summary>
    _MainTex,
    /// <summary>
    /// often contain a texture that is used for the Distortion effects.
    /// </summary>
    _DistortTex,
    /// <summary>
    /// If a shader with a mask is selected (_Mask), but there is no _Mask property, r - channel will be used as mask texture
    /// </summary>
    _Mask,
    _Cutout,
    _CutoutTex,
    _Bump,
    _BumpTex,
    _EmissionTex,

}

/// <summary>
/// Properties that are not textures, named as in the shader, underscore included.
/// </summary>
public enum RFX4_ShaderProperties
{
    _TintColor,
    _Cutoff,
    _Color,
    _EmissionColor,
    _MaskPow,
    _Cutout,
    /// <summary>
    /// Speed of main texture
    /// </summary>
    _Speed,
    _BumpAmt,

}
