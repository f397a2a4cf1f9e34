using UnityEngine;

/// <summary>
/// Failure screen: plays one zoom-in lasting the given seconds.
/// </summary>
public class GameFail : MonoBehaviour
{
    public ZoomAnimFromZero zoomAnim;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init(float zoomtime)
    {
        zoomAnim.Init(zoomtime);
        zoomAnim.Play();
    }
}
