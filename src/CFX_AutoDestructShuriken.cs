/*
 * Destroys its object once its particle system and child systems are no longer alive.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	void Update()
	{
		if(!GetComponent<ParticleSystem>().IsAlive(true))
		{
			Destroy(gameObject);
		}
	}
}
