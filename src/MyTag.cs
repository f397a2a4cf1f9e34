/*
 * Attaches a free int, string and GameObject value to a scene object.
 */
using UnityEngine;

public class MyTag : MonoBehaviour
{
    public int Tag_Int;
    public string Tag_String;
    public GameObject Tag_GameObject;
}
