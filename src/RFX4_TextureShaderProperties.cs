/// <summary>
/// Enumerates texture property names, each member spelled like its underscore-prefixed shader
/// property.
/// </summary>
public enum RFX4_TextureShaderProperties {
    _MainTex,
    _DistortTex,
    _Mask,
    _Cutout,
    _CutoutTex,
    _Bump,
    _BumpTex,
    _EmissionTex
};
