/*
 * Holds the in-game gold display and item buttons, reachable through the static Instance set in
 * Awake. Reset gives every item a base cost of 500 and redraws the gold.
 */
using UnityEngine;

public class UIGame : MonoBehaviour {

    public static UIGame Instance;

    public NumberShow GoldNumberShow;
    public UIGameItem[] Items;

    public void Awake()
    {
        UIGame.Instance = this;
    }

	void Start () {
	
	}

    public void Reset()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            Items[i].Reset(500);
        }

        this.ResetGoldCount();
    }

    public void ResetGoldCount()
    {
        GoldNumberShow.DrawNumbers_DefaultPos(SystemControl.Instance.GetCurrentCoinCount());
    }
}
