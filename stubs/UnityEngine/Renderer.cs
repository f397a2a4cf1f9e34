// Stand-in for UnityEngine.Renderer and Material: state only, no drawing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mats = new Material[] { new Material() };

		public Material material
		{
			get { return mats[0]; }
		}

		public Material[] materials
		{
			get { return mats; }
			set { mats = value; }
		}
	}

	public class Material : Object
	{
	}
}
