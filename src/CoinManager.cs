using UnityEngine;

public class CoinManager : MonoBehaviour {

    /// <summary>
    /// Holds a coin count; nothing in this class changes it.
    /// </summary>
    public int CurrentCoin;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
