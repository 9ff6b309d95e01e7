using System;
using UnityEngine;

namespace CALNELIA.Toon {
#if UNITY_EDITOR
	public abstract class Property<T> {
		protected string[] _keywords;
		protected Uniform _uniform;

		public Uniform uniform { get { return _uniform; } }
		
		protected void SetKeyword(Material material, bool b, int keywordIndex) {
			var enabled = material.IsKeywordEnabled(_keywords[keywordIndex]);
			if (b == enabled) return;

			if (b) material.EnableKeyword(_keywords[keywordIndex]);
			else material.DisableKeyword(_keywords[keywordIndex]);
		}

		public abstract T GetValue(Material material);
		public abstract void SetValue(Material material, T value);
	}

	public class BoolProperty : Property<bool> {
		override public bool GetValue(Material material) { return material.IsKeywordEnabled(_keywords[0]); }
		override public void SetValue(Material material, bool value) { SetKeyword(material, value,0);}
	}

	public class IntProperty : Property<int> {
		int _keywordDisabled;

		override public int GetValue(Material material) { return material.IsKeywordEnabled(_keywords[0]) ? 1 : _keywordDisabled; }
		override public void SetValue(Material material, int value) { SetKeyword(material, value == 1, 0);}
	}

	public class StepProperty : Property<int> {
		int _keywordDisabled,
			_minValue, _maxValue;

		override public int GetValue(Material material) {
			return material.IsKeywordEnabled(_keywords[1])
				? (int)material.GetFloat(_uniform.id)
				: material.IsKeywordEnabled(_keywords[0])
					? _minValue
					: _keywordDisabled;
		}
		override public void SetValue(Material material, int value) {
			var use = value != _keywordDisabled;
			SetKeyword(material, use, 0);
			SetKeyword(material, use && (value > _minValue), 1);
			if (use && (value > _minValue)) material.SetFloat(_uniform.id, value);
		}
	}

	public class FloatProperty : Property<float> {
		float _keywordDisabled;

		override public float GetValue(Material material) { return material.IsKeywordEnabled(_keywords[0]) ? 1 : _keywordDisabled; }
		override public void SetValue(Material material, float value) { SetKeyword(material, value == 1, 0); }
	}

	public class RangeProperty : Property<float> {
		float _keywordDisabled,
			_minValue, _maxValue;

		override public float GetValue(Material material) {
			return material.IsKeywordEnabled(_keywords[1])
				? material.GetFloat(_uniform.id)
				: material.IsKeywordEnabled(_keywords[0])
					? _minValue
					: _keywordDisabled;
		}
		override public void SetValue(Material material, float value) {
			var use = value != _keywordDisabled;
			SetKeyword(material, use, 0);
			SetKeyword(material, use && (value > _minValue), 1);
			if (use && (value > _minValue)) material.SetFloat(_uniform.id, value);
		}
	}

	public class Vector2Property : Property<Vector2> {
		override public Vector2 GetValue(Material material) { return material.GetVector(_uniform.id); }
		override public void SetValue(Material material, Vector2 value) { material.SetVector(_uniform.id, value); }
	}

	public class Vector3Property : Property<Vector3> {
		override public Vector3 GetValue(Material material) { return material.GetVector(_uniform.id); }
		override public void SetValue(Material material, Vector3 value) { material.SetVector(_uniform.id, value); }
	}

	public class Vector4Property : Property<Vector4> {
		override public Vector4 GetValue(Material material) { return material.GetVector(_uniform.id); }
		override public void SetValue(Material material, Vector4 value) { material.SetVector(_uniform.id, value); }
	}

	public class ColorProperty : Property<Color> {
		override public Color GetValue(Material material) { return material.GetColor(_uniform.id); }
		override public void SetValue(Material material, Color color) { material.SetColor(_uniform.id, color); }
	}

	public class TextureProperty : Property<Texture> {
		override public Texture GetValue(Material material) { return material.GetTexture(_uniform.id); }
		override public void SetValue(Material material, Texture texture) { material.SetTexture(_uniform.id, texture); }
	}

	public class EnumProperty<T> : Property<T> where T : Enum {
		override public T GetValue(Material material) { return (T)(object)(int)material.GetFloat(_uniform.id); }
		override public void SetValue(Material material, T value) { material.SetFloat(_uniform.id, (int)(object)value); }
	}

	public class TilingProperty : Property<Vector2> {
		override public Vector2 GetValue(Material material) { return material.GetTextureScale(_uniform.name); }
		override public void SetValue(Material material, Vector2 value) { material.SetTextureScale(_uniform.name, value); }
	}

	public class OffsetProperty : Property<Vector2> {
		override public Vector2 GetValue(Material material) { return material.GetTextureOffset(_uniform.name); }
		override public void SetValue(Material material, Vector2 value) { material.SetTextureOffset(_uniform.name, value); }
	}

	public class SpecularProperty : Property<Specular> {
		override public Specular GetValue(Material material) {
			return material.IsKeywordEnabled(_keywords[0])
				? Specular.Isotropic
				: material.IsKeywordEnabled(_keywords[1])
					? Specular.Anisotropic
					: Specular.Off;
		}
		override public void SetValue(Material material, Specular specular) {
			SetKeyword(material, specular == Specular.Isotropic, 0);
			SetKeyword(material, specular == Specular.Anisotropic, 1);
		}
	}

	public class EnvironmentReflectionProperty : Property<EnvironmentReflection> {
		override public EnvironmentReflection GetValue(Material material) {
			return material.IsKeywordEnabled(_keywords[0])
				? EnvironmentReflection.Ambient
				: EnvironmentReflection.Off;
		}
		override public void SetValue(Material material, EnvironmentReflection environmentReflection) { SetKeyword(material, environmentReflection != EnvironmentReflection.Off, 0);}
	}

	public class StencilModeProperty : Property<Stencil> {
		override public Stencil GetValue(Material material) {
			// Zero, no member of Stencil, stands for no stencil.
			return material.IsKeywordEnabled(_keywords[0])
				? Stencil.Builtin
				: material.IsKeywordEnabled(_keywords[1])
					? Stencil.Custom
					: default;
		}
		override public void SetValue(Material material, Stencil stencil) {
			SetKeyword(material, stencil == Stencil.Builtin, 0);
			SetKeyword(material, stencil == Stencil.Custom, 1);
		}
	}

	public class RenderPriorityProperty : Property<int, bool> {
		override public int GetValue(Material material) { return material.renderQueue; }
		override public void SetValue(Material material, int priority) { SetValue(material, priority, false);}
		override public void SetValue(Material material, int priority, bool alphaClipping) { material.renderQueue = priority;}
	}

	public class SurfaceProperty : Property<Surface, bool> {
		override public Surface GetValue(Material material) {
			return material.GetTag("RenderType", false) == "Transparent"
				? Surface.Transparent
				: Surface.Opaque;
		}
		override public void SetValue(Material material, Surface surface){SetValue(material, surface, false);}
		override public void SetValue(Material material, Surface surface, bool alphaClipping) {
			SetKeyword(material, alphaClipping, 0);
			material.SetOverrideTag("RenderType", surface == Surface.Opaque ? "Opaque" : "Transparent");
		}
	}

	public class BlendProperty : Property<Blend> {
		// Factors of Alpha, Premultiply, Additive and Multiply by Blend's order; Custom keeps the material's own.
		static readonly BlendFactor[] _srcFactors = { BlendFactor.SrcAlpha, BlendFactor.One, BlendFactor.SrcAlpha, BlendFactor.DstColor };
		static readonly BlendFactor[] _dstFactors = { BlendFactor.OneMinusSrcAlpha, BlendFactor.OneMinusSrcAlpha, BlendFactor.One, BlendFactor.Zero };

		override public Blend GetValue(Material material) {
			var src = (BlendFactor)(int)material.GetFloat("_SrcBlend");
			var dst = (BlendFactor)(int)material.GetFloat("_DstBlend");
			for (var i = 0; i < _srcFactors.Length; i++)
				if (_srcFactors[i] == src && _dstFactors[i] == dst) return (Blend)i;
			return Blend.Custom;
		}
		override public void SetValue(Material material, Blend blend) {
			var value = (int)blend;
			if (value >= _srcFactors.Length) return;
			material.SetInt("_SrcBlend", (int)_srcFactors[value]);
			material.SetInt("_DstBlend", (int)_dstFactors[value]);
		}
	}

	public class Uniform {
		protected string _name;
		protected int _id;

		public string name { get { return _name; } }
		public int id { get { return _id; } }
	}
#elif UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_WIN || UNITY_WEBGL
	public abstract class Property<T> {
		protected string[] _keywords;
		protected Uniform _uniform;

		public Uniform uniform { get { return _uniform; } }

		protected void SetKeyword(Material material, bool b, int keywordIndex) {
		}

		public abstract T GetValue(Material material);
		public abstract void SetValue(Material material, T value);
	}

	public class BoolProperty : Property<bool> {
		override public bool GetValue(Material material) { return false; }
		override public void SetValue(Material material, bool value) { }
	}

	public class IntProperty : Property<int> {
		int _keywordDisabled;

		override public int GetValue(Material material) { return 0; }
		override public void SetValue(Material material, int value) { }
	}

	public class StepProperty : Property<int> {
		int _keywordDisabled,
			_minValue, _maxValue;

		override public int GetValue(Material material) {
			return 0;
		}
		override public void SetValue(Material material, int value) {
		}
	}

	public class FloatProperty : Property<float> {
		float _keywordDisabled;

		override public float GetValue(Material material) { return 0; }
		override public void SetValue(Material material, float value) { }
	}

	public class RangeProperty : Property<float> {
		float _keywordDisabled,
			_minValue, _maxValue;

		override public float GetValue(Material material) {
			return 0;
		}
		override public void SetValue(Material material, float value) {
		}
	}

	public class Vector2Property : Property<Vector2> {
		override public Vector2 GetValue(Material material) { return new Vector2(0, 0); }
		override public void SetValue(Material material, Vector2 value) { }
	}

	public class Vector3Property : Property<Vector3> {
		override public Vector3 GetValue(Material material) { return new Vector3(0,0,0); }
		override public void SetValue(Material material, Vector3 value) { }
	}

	public class Vector4Property : Property<Vector4> {
		override public Vector4 GetValue(Material material) { return new Vector4(0,0,0,0); }
		override public void SetValue(Material material, Vector4 value) { }
	}

	public class ColorProperty : Property<Color> {
		override public Color GetValue(Material material) { return new Color(0,0,0); }
		override public void SetValue(Material material, Color color) { }
	}

	public class TextureProperty : Property<Texture> {
		override public Texture GetValue(Material material) { return null; }
		override public void SetValue(Material material, Texture texture) { }
	}

	public class EnumProperty<T> : Property<T> where  T : Enum {
		override public T GetValue(Material material) { return default; }
		override public void SetValue(Material material, T value) { }
	}

	public class TilingProperty : Property<Vector2> {
		override public Vector2 GetValue(Material material) { return new Vector2(0,0); }
		override public void SetValue(Material material, Vector2 value) { }
	}

	public class OffsetProperty : Property<Vector2> {
		override public Vector2 GetValue(Material material) { return new Vector2(0,0); }
		override public void SetValue(Material material, Vector2 value) { }
	}

	public class SpecularProperty : Property<Specular> {
		override public Specular GetValue(Material material) {
			return default;
		}
		override public void SetValue(Material material, Specular specular) {
		}
	}

	public class EnvironmentReflectionProperty : Property<EnvironmentReflection> {
		override public EnvironmentReflection GetValue(Material material) { return default; }
		override public void SetValue(Material material, EnvironmentReflection environmentReflection) { }
	}

	public class StencilModeProperty : Property<Stencil> {
		override public Stencil GetValue(Material material) {
			return default;
		}
		override public void SetValue(Material material, Stencil stencil) {
		}
	}

	public class RenderPriorityProperty : Property<int, bool> {
		override public int GetValue(Material material) { return material.renderQueue; }
		override public void SetValue(Material material, int priority) { SetValue(material, priority, false); }
		override public void SetValue(Material material, int priority, bool alphaClipping) { }
	}

	public class SurfaceProperty : Property<Surface, bool> {
		override public Surface GetValue(Material material) { return default; }
		override public void SetValue(Material material, Surface surface) { }
		override public void SetValue(Material material, Surface surface, bool alphaClipping) { }
	}

	public class BlendProperty : Property<Blend> {
		override public Blend GetValue(Material material) { return default; }
		override public void SetValue(Material material, Blend blend) { }
	}

	public class Uniform {
		protected string _name;
		protected int _id;

		public string name { get { return _name; } }
		public int id { get { return _id; } }
	}
#endif
}
