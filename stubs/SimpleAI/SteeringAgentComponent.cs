// Stand-in for the path-finding plug-in's SteeringAgentComponent: each frame moves its object along its path
// on the X/Z plane (its height stays) at m_maxSpeed.
using UnityEngine;

public class SteeringAgentComponent : MonoBehaviour
{
	/// <summary>World units per second.</summary>
	public float m_maxSpeed = 1;
	Vector3[] m_path;
	int m_next;
	bool m_paused;

	/// <summary>The way-point it heads for; its own position when it has none left.</summary>
	public Vector3 NextDest
	{
		get { return m_path != null && m_next < m_path.Length ? m_path[m_next] : transform.position; }
	}

	/// <summary>Follows the path from its second point: the first is where the agent stood when it asked.</summary>
	internal void SteerAlongPath(Vector3[] path)
	{
		m_path = path;
		m_next = 1;
	}

	public void Pause()
	{
		m_paused = true;
	}

	public void Restart()
	{
		m_paused = false;
	}

	public void StopSteering()
	{
		m_path = null;
	}

	void Update()
	{
		float step = m_maxSpeed * Time.deltaTime;
		while (!m_paused && step > 0 && m_path != null && m_next < m_path.Length)
		{
			Vector3 p = transform.position;
			Vector3 d = new Vector3(m_path[m_next].x - p.x, 0, m_path[m_next].z - p.z);
			float dist = d.magnitude;
			float move = Mathf.Min(step, dist);
			transform.position = p + d.normalized * move;
			if (move == dist)
			{
				m_next++;
			}
			step -= move;
		}
	}
}
