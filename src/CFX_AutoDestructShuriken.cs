/*
 * Destroys the game object once its particle system and all child systems have no live particles.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Update()
    {
		if (!particleSystem.IsAlive(true))
			Destroy(gameObject);
	}
}
