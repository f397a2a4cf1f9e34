/*
 * Carries the key string MyPool uses to put a freed game object back on its list.
 */
using UnityEngine;

public class PoolType : MonoBehaviour{
	
	public string Type;
}
