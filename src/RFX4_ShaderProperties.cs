/// <summary>
/// Enumerates shader property names, each member spelled like its underscore-prefixed property.
/// </summary>
public enum RFX4_ShaderProperties {
    _TintColor,
    _Cutoff,
    _Color,
    _EmissionColor,
    _MaskPow,
    _Cutout,
    _Speed,
    _BumpAmt
};
