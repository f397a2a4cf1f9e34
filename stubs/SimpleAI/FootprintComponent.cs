// Stand-in for the path-finding plug-in's FootprintComponent: marks its object as an obstacle that
// ObstacleGridComponent.Rasterize blocks on the grid.
using UnityEngine;

public class FootprintComponent : MonoBehaviour
{
	/// <summary>The obstacle's box in the object's own space, centred on it; the transform scales and turns it.</summary>
	public Vector3 m_size = Vector3.one;
}
