/*
 * One gold purchase option: Start draws its price and gold amount and hooks its button, and the
 * static CurrentSelectGold keeps at most one option bordered at a time.
 */
using UnityEngine;

public class UIShopBuyGold : MonoBehaviour 
{
	public static UIShopBuyGold CurrentSelectGold;
	public NumberShow RMBNumberShow;
    public NumberShow GoldNumberShow;
	public int Init_RMB;
	public int Init_GoldCount;
	public bool Init_Select;
	public GameObject GO_SelectBorder;
    private bool currentSelect;

    public UIButtonAdditionalInfo btnInfo;
    // Use this for initialization
    void Start()
    {
        // Formats the integer price with two decimals, so 6 draws as "6.00".
        string rmb = Init_RMB.ToString("0.00");
        RMBNumberShow.DrawStringNumber_DefaultPos(rmb);
        GoldNumberShow.DrawNumbers_DefaultPos(Init_GoldCount);

        btnInfo.event_UIButtonClick += new delegate_UIButtonClick(HandleBtnInfoevent_UIButtonClick);
        Reset();
    }

    void HandleBtnInfoevent_UIButtonClick(MyTag tag)
    {
        SystemControl.Instance.ShowJiFeiInfo(this);
        Select();
    }


	public void Select()
	{
        // Selecting the current option does nothing; otherwise the previous one loses its border
        // and its Init_Select flag, so a later Reset keeps only this one selected.
        if (CurrentSelectGold != this)
        {
            if (CurrentSelectGold != null)
            {
                CurrentSelectGold.UnSelect();
                CurrentSelectGold.Init_Select = false;
            }
            CurrentSelectGold = this;
            Init_Select = true;
            GO_SelectBorder.active = true;
        }
	}

	public void UnSelect()
	{
		GO_SelectBorder.active = false;
	}

	public void Reset()
	{
        if (this.Init_Select)
        {
            Select();
        }
        else
        {
            UnSelect();
        }
	}
}
