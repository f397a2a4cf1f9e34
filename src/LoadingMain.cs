/*
 * Starts loading the main_mapOpt scene asynchronously as soon as Start runs.
 */
using UnityEngine;

public class LoadingMain : MonoBehaviour
{
    public LoadingMain()
    {
    }

    private void Start()
    {
        Application.LoadLevelAsync("main_mapOpt");
    }



    private void Update()
    {
    }
}
