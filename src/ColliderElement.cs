/*
 * Holds two GameObjects and an integer ColliderType, with no logic.
 */
using UnityEngine;

public class ColliderElement
{
    public GameObject goCollider1;
    public GameObject goCollider2;
    public int ColliderType;
}
