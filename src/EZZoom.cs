/*
 * Makes the object pulse three ways at once each frame: alpha bounces between 0 and 1, scale
 * bounces between 0.8 and 1.2 times the scale it had at Start, and it spins about z at 50 degrees
 * per second.
 */
using UnityEngine;

public class EZZoom : MonoBehaviour
{
    Vector3 startZoom = Vector3.zero;
    float currentAlpha;
    float currentMultiple = 1;

    float currentZoom = 1;
    int zoomMultiple = 1;
    
    // Use this for initialization
    void Start()
    {
        startZoom = gameObject.transform.localScale;
        // A random starting alpha keeps several copies out of step with each other.
        currentAlpha = Random.Range(0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        currentAlpha += Time.deltaTime * currentMultiple;

        if (currentAlpha > 1)
        {
            currentMultiple = -1;
            currentAlpha = 1;
        }
        else if (currentAlpha < 0)
        {

            currentMultiple = 1;
            currentAlpha = 0;
        }

        CommonFuns.SetGameObjectAlpha(gameObject, currentAlpha);

        // At 0.1 per second one sweep from 0.8 to 1.2 takes 4 seconds, while alpha at 1 per second
        // turns round every second.
        currentZoom += Time.deltaTime * 0.1f * zoomMultiple;

        if (currentZoom > 1.2f)
        {
            currentZoom = 1.2f;
            zoomMultiple = -1;

        }
        else if (currentZoom < 0.8f)
        {
            currentZoom = 0.8f;
            zoomMultiple = 1;
        }

        transform.localScale = currentZoom * startZoom;

        Vector3 localRot = transform.localEulerAngles;
        localRot.z += 50 * Time.deltaTime;

        if (localRot.z > 360)
            localRot.z %= 360;

        transform.localEulerAngles = localRot;
    }
}
