/*
 * An in-game item button whose price doubles with each purchase. Reset sets the base Count and a
 * multiplier of 1. A click during GameState.Game pauses the game and shows a purchase prompt when
 * gold is short; otherwise it applies the item's effect, takes the gold, saves, doubles the
 * multiplier and redraws both the price and the gold.
 */
using UnityEngine;

public class UIGameItem : MonoBehaviour {

    public UIButton itemButton;
    public NumberShow numberShow;
    public ItemType itemType;

    private int Count;
    private int multiple;
	// Use this for initialization
	void Start () {
        itemButton.AddValueChangedDelegate(ButtonClick);
	}

    void ButtonClick(IUIObject obj)
    {
        if (SystemControl.Instance.CurrentState == GameState.Game)
        {
            SystemControl manager = SystemControl.Instance;

            int currentCoinCount = manager.GetCurrentCoinCount();

            if (currentCoinCount < this.Count * this.multiple)
            {
                manager.PauseGame();

                manager.ShowJiFeiInfo2(JiFeiGoldType.Small, 2, 8000);
            }
            else
            {
                if (this.itemType == ItemType.BingDong)
                {
                    manager.DaoJu_BingDong();
                }
                else if (this.itemType == ItemType.BingLi)
                {
                    manager.DaoJu_AddBingLi();
                }

                manager.AddCoinCount(-this.Count * this.multiple);
                manager.SaveDatas();
                // The multiplier goes 1, 2, 4, 8 and then stays at 8. With Count 500, successive
                // prices are 500, 1000, 2000, 4000, 4000.
                this.multiple *= 2;

                if (this.multiple >= 8)
                {
                    multiple = 8;
                }

                this.ResetNumbers();

                UIGame.Instance.ResetGoldCount();
            }
        }
    }

    public void Reset(int number)
    {
        this.Count = number;
        this.multiple = 1;
        this.ResetNumbers();
    }

    private void ResetNumbers()
    {
        // Clears the old digits before drawing the current price.
        this.numberShow.Dispose();
        this.numberShow.DrawNumbers_DefaultPos(this.Count * multiple);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
