/*
 * Defines the option enums for a toon material's settings. Many members take their values straight
 * from Unity's rendering enums, so casting a member to int gives the number Unity's blend, cull,
 * compare or stencil state expects. The internal enums each repeat a subset of a public enum under
 * the same values, so a narrower choice casts to the wider enum without any translation.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
namespace CALNELIA.Toon
{
    public enum Artistic { Off, Drawn, Hatching, Sketch }
    public enum ArtisticProjection { TangentSpace, ScreenSpace }
    public enum Blend { Alpha, Premultiply, Additive, Multiply, Custom }
    /// <summary>
    /// Keeps only Alpha and Custom, under the same numbers they have in Blend (0 and 4), so a value
    /// cast to Blend keeps its meaning; the three other modes have no counterpart here.
    /// </summary>
    internal enum BlendOpaque { Default = Blend.Alpha, Custom = Blend.Custom }
    /// <summary>
    /// Each value equals the matching UnityEngine.Rendering.BlendMode member, so casting to int or
    /// to BlendMode gives Unity's own factor.
    /// </summary>
    public enum BlendFactor
    {
        Zero = UnityEngine.Rendering.BlendMode.Zero,
        One = UnityEngine.Rendering.BlendMode.One,
        SrcColor = UnityEngine.Rendering.BlendMode.SrcColor,
        SrcAlpha = UnityEngine.Rendering.BlendMode.SrcAlpha,
        DstColor = UnityEngine.Rendering.BlendMode.DstColor,
        DstAlpha = UnityEngine.Rendering.BlendMode.DstAlpha,
        OneMinusSrcColor = UnityEngine.Rendering.BlendMode.OneMinusSrcColor,
        OneMinusSrcAlpha = UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha,
        OneMinusDstColor = UnityEngine.Rendering.BlendMode.OneMinusDstColor,
        OneMinusDstAlpha = UnityEngine.Rendering.BlendMode.OneMinusDstAlpha,
        SrcAlphaSaturate = UnityEngine.Rendering.BlendMode.SrcAlphaSaturate
    }
    /// <summary>
    /// Mirrors UnityEngine.Rendering.BlendOp member for member by value, so a cast gives Unity's
    /// operation directly.
    /// </summary>
    public enum BlendOperation
    {
        Add = UnityEngine.Rendering.BlendOp.Add,
        Subtract = UnityEngine.Rendering.BlendOp.Subtract,
        ReverseSubtract = UnityEngine.Rendering.BlendOp.ReverseSubtract,
        Min = UnityEngine.Rendering.BlendOp.Min,
        Max = UnityEngine.Rendering.BlendOp.Max,
        LogicalClear = UnityEngine.Rendering.BlendOp.LogicalClear,
        LogicalSet = UnityEngine.Rendering.BlendOp.LogicalSet,
        LogicalCopy = UnityEngine.Rendering.BlendOp.LogicalCopy,
        LogicalCopyInverted = UnityEngine.Rendering.BlendOp.LogicalCopyInverted,
        LogicalNoop = UnityEngine.Rendering.BlendOp.LogicalNoop,
        LogicalInvert = UnityEngine.Rendering.BlendOp.LogicalInvert,
        LogicalAnd = UnityEngine.Rendering.BlendOp.LogicalAnd,
        LogicalNand = UnityEngine.Rendering.BlendOp.LogicalNand,
        LogicalOr = UnityEngine.Rendering.BlendOp.LogicalOr,
        LogicalNor = UnityEngine.Rendering.BlendOp.LogicalNor,
        LogicalXor = UnityEngine.Rendering.BlendOp.LogicalXor,
        LogicalEquivalence = UnityEngine.Rendering.BlendOp.LogicalEquivalence,
        LogicalAndReverse = UnityEngine.Rendering.BlendOp.LogicalAndReverse,
        LogicalAndInverted = UnityEngine.Rendering.BlendOp.LogicalAndInverted,
        LogicalOrReverse = UnityEngine.Rendering.BlendOp.LogicalOrReverse,
        LogicalOrInverted = UnityEngine.Rendering.BlendOp.LogicalOrInverted,
        Multiply = UnityEngine.Rendering.BlendOp.Multiply,
        Screen = UnityEngine.Rendering.BlendOp.Screen,
        Overlay = UnityEngine.Rendering.BlendOp.Overlay,
        Darken = UnityEngine.Rendering.BlendOp.Darken,
        Lighten = UnityEngine.Rendering.BlendOp.Lighten,
        ColorDodge = UnityEngine.Rendering.BlendOp.ColorDodge,
        ColorBurn = UnityEngine.Rendering.BlendOp.ColorBurn,
        HardLight = UnityEngine.Rendering.BlendOp.HardLight,
        SoftLight = UnityEngine.Rendering.BlendOp.SoftLight,
        Difference = UnityEngine.Rendering.BlendOp.Difference,
        Exclusion = UnityEngine.Rendering.BlendOp.Exclusion,
        HSLHue = UnityEngine.Rendering.BlendOp.HSLHue,
        HSLSaturation = UnityEngine.Rendering.BlendOp.HSLSaturation,
        HSLColor = UnityEngine.Rendering.BlendOp.HSLColor,
        HSLLuminosity = UnityEngine.Rendering.BlendOp.HSLLuminosity
    }
    /// <summary>
    /// Numbered explicitly from 0 to 5, so each mode's integer is fixed by this declaration and
    /// does not depend on member order.
    /// </summary>
    public enum ColorBlend
    {
        Multiply = 0,
        Additive = 1,
        Subtractive = 2,
        Overlay = 3,
        Color = 4,
        Difference = 5
    }
    public enum ColorGrading { Off, Albedo, FinalOutput }
    public enum DetailBlend { Mix, Add, Multiply }
    public enum Diffuse { Lambert, OrenNayar, Minnaert }
    public enum Dissolve
    {
        /// <summary>
        /// Dissolve is disable, this is default value.
        /// </summary>
        Off,
        Default,
        /// <summary>
        /// Border uses border color with hue shift and color boost.
        /// </summary>
        BorderColor,
        /// <summary>
        /// Border is based on a ramp texture.
        /// </summary>
        BorderRamp
    }
    public enum EnvironmentReflection { Off, Ambient, Advanced }
    /// <summary>
    /// Holds Off and Ambient with the same values they have in EnvironmentReflection, leaving out
    /// Advanced.
    /// </summary>
    internal enum EnvironmentReflectionSimple { Off = EnvironmentReflection.Off, Ambient = EnvironmentReflection.Ambient }
    public enum Iridescence { Off, On }
    public enum Light { Builtin, Cel, Banded, Ramp }
    public enum LightTransmission { Off, Translucent, SubSurfaceScattering }
    /// <summary>
    /// Starts at 1, so HullOrigin is 2 and HullClip is 3; the default value 0 of an Outline field
    /// names no member.
    /// </summary>
    public enum Outline { HullObject = 1, HullOrigin, HullClip }
    public enum OutlineData { Normal, Baked }
    /// <summary>
    /// Names the faces that stay visible, while each value is the CullMode that removes the others:
    /// Back uses CullMode.Front, which culls front faces and keeps back faces; Front uses
    /// CullMode.Back; DoubleSided uses CullMode.Off, which culls nothing.
    /// </summary>
    public enum RenderFace
    {
        DoubleSided = UnityEngine.Rendering.CullMode.Off,
        Back = UnityEngine.Rendering.CullMode.Front,
        Front = UnityEngine.Rendering.CullMode.Back
    }

    /// <summary>
    /// Values are Unity's render queue numbers, and lower queues draw first, so Geometry at 2000
    /// draws before AlphaTest at 2450 and Transparent at 3000.
    /// </summary>
    public enum RenderQueue
    {
        Background = 1000,
        Geometry = 2000,
        AlphaTest = 2450,
        GeometryLast = 2500,
        Transparent = 3000,
        Overlay = 4000
    }
    public enum Rim { Off, Default, Split }
    public enum Specular { Off, Isotropic, Anisotropic }
    /// <summary>
    /// Holds Off and Isotropic under Specular's values, leaving out Anisotropic.
    /// </summary>
    internal enum SpecularSimple { Off = Specular.Off, Isotropic = Specular.Isotropic }
    /// <summary>
    /// Starts at 1, so Custom is 2 and 0 names no member.
    /// </summary>
    public enum Stencil { Builtin = 1, Custom }
    /// <summary>
    /// Disabled is 0, the number Unity's CompareFunction uses for Disabled; the other members take
    /// CompareFunction values.
    /// </summary>
    public enum StencilComparison
    {
        Disabled = 0,
        Never = CompareFunction.Never,
        Less = CompareFunction.Less,
        Equal = CompareFunction.Equal,
        LessEqual = CompareFunction.LessEqual,
        Greater = CompareFunction.Greater,
        NotEqual = CompareFunction.NotEqual,
        GreaterEqual = CompareFunction.GreaterEqual,
        Always = CompareFunction.Always
    }
    public enum StencilOperation
    {
        Keep = UnityEngine.Rendering.StencilOp.Keep,
        Zero = UnityEngine.Rendering.StencilOp.Zero,
        Replace = UnityEngine.Rendering.StencilOp.Replace,
        IncrementSaturate = UnityEngine.Rendering.StencilOp.IncrementSaturate,
        DecrementSaturate = UnityEngine.Rendering.StencilOp.DecrementSaturate,
        Invert = UnityEngine.Rendering.StencilOp.Invert,
        IncrementWrap = UnityEngine.Rendering.StencilOp.IncrementWrap,
        DecrementWrap = UnityEngine.Rendering.StencilOp.DecrementWrap,
        Always = UnityEngine.Rendering.CompareFunction.Always
    }
    public enum Surface { Opaque, Transparent }
    /// <summary>
    /// Its one member, Opaque, is implicitly 0, the same as Surface.Opaque.
    /// </summary>
    internal enum SurfaceOutline
    {
        /// <summary>
        /// Geometry is opaque, this is default value
        /// </summary>
        Opaque
    }
    /// <summary>
    /// Its one member takes Surface.Transparent's value, 1.
    /// </summary>
    internal enum SurfaceRefraction
    {
        /// <summary>
        /// Geometry is transparent
        /// </summary>
        Transparent = Surface.Transparent
    }
    public enum VertexAnimation
    {
        /// <summary>
        /// Vertex Animation is disable, this is default value.
        /// </summary>
        Off,

        /// <summary>
        /// Vertex Animation uses sine.
        /// </summary>
        Sine,

        /// <summary>
        /// Vertex Animation uses pulse.
        /// </summary>
        Pulse,

        /// <summary>
        /// Vertex Animation uses perlin noise.
        /// </summary>
        Noise
    }
    public enum Workflow { Metallic, Specular, Roughness }
    /// <summary>
    /// Lists CompareFunction values in a custom order and leaves out Never and Disabled; each
    /// member keeps Unity's number whatever its position.
    /// </summary>
    public enum ZTest
    {
        Always = CompareFunction.Always,
        Equal = CompareFunction.Equal,
        GreaterEqual = CompareFunction.GreaterEqual,
        Greater = CompareFunction.Greater,
        LessEqual = CompareFunction.LessEqual,
        Less = CompareFunction.Less,
        NotEqual = CompareFunction.NotEqual
    }
    public enum ZWrite { Off, On }
}
