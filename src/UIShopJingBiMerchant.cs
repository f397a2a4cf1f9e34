using UnityEngine;

/// <summary>
/// Supplies the title, text and icon the detail panel shows on the gold tab.
/// </summary>
public class UIShopJingBiMerchant : MonoBehaviour {
	public string Init_Title;
	public string Init_Introduce;
	public GameObject Init_Icon;
    public UIButtonAdditionalInfo[] btns;
	// Use this for initialization
	void Start () {
	
	}

    void HandleBtnevent_UIButtonClick(MyTag tag)
    {
        UIShopBuyGold gold = tag.Tag_GameObject.GetComponent<UIShopBuyGold>();
        SystemControl.Instance.ShowJiFeiInfo(gold);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
