using UnityEngine;

/// <summary>
/// Holds story objects and the current step; no behaviour of its own.
/// </summary>
public class UIJuQing : MonoBehaviour
{
    public GameObject[] JuQings;
    public int CurrentStep;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
