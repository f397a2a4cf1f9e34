/*
 * One item option with a price and a toggle border; the static CurrentDaoJu is the single selected
 * item, and selecting a new one pushes it into the shop's detail panel.
 */
using UnityEngine;

public class UIShopDaoJu : MonoBehaviour 
{
	public static UIShopDaoJu CurrentDaoJu;
	public NumberShow PriceNumberShow;

	public UIShopDaoJuType ShopDaoJuType;

	public UIStateToggleBtn StateBorder;
	public GameObject SkillImage;
	public int Init_Price;
	public bool Init_Select;
	public string Init_Title;
	public string Init_Introduce;

	public UIButtonAdditionalInfo BtnInfo;

	// Use this for initialization
	void Start () 
	{
		BtnInfo.event_UIButtonClick += new delegate_UIButtonClick(HandleBtnInfoevent_UIButtonClick);
		Reset();
		PriceNumberShow.DrawNumbers_DefaultPos (Init_Price);
	}

	void HandleBtnInfoevent_UIButtonClick (MyTag tag)
	{
		if (CurrentDaoJu != this) {
			Select ();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void Select()
	{
		if (CurrentDaoJu != null) {
			CurrentDaoJu.UnSelect ();
		}
		StateBorder.SetToggleState ("Select");
		// ItemChange runs only when the selection moves to this item.
		if (CurrentDaoJu != this) {
			UIShop.Instance.ItemChange (ShopItemType.DaoJu, this.gameObject);
		}
		
		CurrentDaoJu = this;
		
	}
	
	public void UnSelect()
	{
		StateBorder.SetToggleState ("UnSelect");
	}

	public void Reset()
	{
		// Select skips ItemChange when this is already current, so Reset calls it directly to
		// redisplay this item.
		if (CurrentDaoJu == this) {
			Select ();
			UIShop.Instance.ItemChange (ShopItemType.DaoJu, this.gameObject);
		} 
		else if(Init_Select)
		{
			Select();
			UIShop.Instance.ItemChange (ShopItemType.DaoJu, this.gameObject);
		}
		else
		{
			UnSelect();
		}
	}

	

	
}
