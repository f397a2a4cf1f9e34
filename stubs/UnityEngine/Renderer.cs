// Stand-in for UnityEngine.Renderer, MeshRenderer, Material, Texture and Texture2D: state only, no drawing.
// A material keeps its named colours (_Color, _TintColor, ...) and its main texture.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[] { new Material() };
		bool on = true;
		[NonSerialized] bool own;

		public bool enabled
		{
			get { return on; }
			set { on = value; }
		}

		/// <summary>This renderer's own material: the first use copies the shared one, as the engine does.</summary>
		public Material material
		{
			get
			{
				if (!own)
				{
					mats[0] = new Material(mats[0]);
					own = true;
				}
				return mats[0];
			}
		}

		public Material[] materials
		{
			get { return mats; }
			set
			{
				mats = value;
				own = false;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Texture texture;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			texture = source.texture;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return texture; }
			set { texture = value; }
		}

		/// <summary>The named colour; one never set is white (no tint).</summary>
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}
}
