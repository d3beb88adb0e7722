/*
 * Declares option enums for image effects: antialiasing, bloom blending, HDR bloom, lens flare
 * style, tweak level.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{	
	public enum AAMode {FXAA2, FXAA3Console, FXAA1PresetA, FXAA1PresetB, NFAA, SSAA, DLAA}
	public enum BloomScreenBlendMode {Screen = 0, Add = 1}
	public enum HDRBloomMode {Auto, On, Off}
	public enum LensflareStyle34 {Ghosting, Anamorphic, Combined}
	public enum TweakMode34 {Basic, Complex}
}
