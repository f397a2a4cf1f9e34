/*
 * Handlers for UI buttons: each forwards to a SystemControl.Instance operation, and most then play
 * a click sound through MusicManager.Instance. The OA next and start handlers also raise
 * event_btnClick, so listeners learn of the click after SystemControl has acted. Purchase handlers
 * pass an amount and a flag to BuyGold, and ShowBuyGoldInfo uses the gold item currently selected
 * in UIShopBuyGold.
 */
using UnityEngine;

/// <summary>
/// 所有按钮事件处理
/// </summary>
public class btnClicks : MonoBehaviour 
{
    #region 公共方法   
    /// <summary>
    /// 重新玩游戏
    /// </summary>
    public void RestartGame()
    {
        SystemControl.Instance.RestartGame();
        
         ///播放音效				
        MusicManager.Instance.PlayYingXiao_btnNextQueDing();	
    }
    /// <summary>
    /// 暂停游戏
    /// </summary>
    public void PauseGame()
    {
        SystemControl.Instance.PauseGame();
        MusicManager.Instance.PlayYingXiao_btnNextQueDing();	
    }
    /// <summary>
    /// 继续游戏
    /// </summary>
    public void ContinueGame()
    {
        SystemControl.Instance.ContinueGame();
        MusicManager.Instance.PlayYingXiao_btnNextQueDing();	
    }
	public void GoNextGuanKa()
	{
        
		// This handler logs before and after the call and plays no sound.
		Debug.Log ("GoNextGuanKa Begin");
		SystemControl.Instance.GoNextGuanKa();
		Debug.Log ("GoNextGuanKa End");
        
	}
	
	public void LoadBigMap()
	{
		SystemControl.Instance.OpenUIMap();
		
		MusicManager.Instance.PlayYingXiao_btnNextQueDing();	
	}
	
	public void CloseStore()
	{
		SystemControl.Instance.CloseStore();
		
		MusicManager.Instance.PlayYingXiao_btnClose();
        
        // Closing the store also hides the JiFei info tip, after the close sound has started.
        CloseJiFeiTip();
	}
	
	public void OpenStore()
	{
		SystemControl.Instance.OpenStore();
		
		MusicManager.Instance.PlayYingXiao_btnNextQueDing();
	}
	
	public void OpenBigMapWuJiangXuanZhe()
	{
		SystemControl.Instance.OpenWuJiangXuanZhe();
		MusicManager.Instance.PlayYingXiao_btnNextQueDing();
	}
	
	public void CloseBigMapWuJiangXuanZhe()
	{
		SystemControl.Instance.CloseWuJiangXuanZhe();
		MusicManager.Instance.PlayYingXiao_btnClose();	
	}
	
	public void ShopRecruitWuJiang()
	{
		SystemControl.Instance.RecruitWuJiang();
		MusicManager.Instance.PlayYingXiao_btnClose();	
	}
	
	public void OAControl_GoNext()
	{		
		SystemControl.Instance.OAControl_GoNext();
		
		// Subscribers are notified after SystemControl advances and before the sound plays; with
		// no subscribers the raise is skipped.
		if (event_btnClick != null)
		{
			event_btnClick(BtnClickEnum.OABtnNextClick);
		}
		
		MusicManager.Instance.PlayYingXiao_btnNextQueDing();
	}
	public void OAControl_GoPrevious()
	{
		SystemControl.Instance.OAControl_GoPrevious();
		
		MusicManager.Instance.PlayYingXiao_btnPrevious();
	}
	
	public void OAControl_StartGame()
	{
		SystemControl.Instance.OAControl_StartGame();	
		
		if (event_btnClick != null)
		{
			event_btnClick(BtnClickEnum.OABtnStartGameClick);
		}
				
		MusicManager.Instance.PlayYingXiao_StartGame();
	}
	
	public void CloseBigMapGuangKaiInfo()
	{
		SystemControl.Instance.HideBigmapGuankaiInfo();
		MusicManager.Instance.PlayYingXiao_btnClose();
	}
	
	public void CloseGuideInfo()
	{
		SystemControl.Instance.HideGuideInfo();
		MusicManager.Instance.PlayYingXiao_btnClose();
		
	}
    
    public void CloseJiFeiTip()
    {
        // CloseStore calls this too, so changes here affect both buttons.
        SystemControl.Instance.HideJiFeiInfo();
    }
	
	#region 买金币
    /// <summary>
    /// 基础 2元 优惠
    /// </summary>
	public void BuyGold2()
	{
		// Regular packs pass the base amount with the flag set to false.
		SystemControl.Instance.BuyGold(2,false);
	}
    /// <summary>
    /// 基础 4元 优惠
    /// </summary>
    public void BuyGold4()
	{
		SystemControl.Instance.BuyGold(4,false);
	}
    /// <summary>
    /// 基础 6元 优惠
    /// </summary>
    public void BuyGold6()
	{
		SystemControl.Instance.BuyGold(6,false);
	}
    /// <summary>
    /// 特价礼包 6元优惠
    /// </summary>
	public void BuyGold2_TeJia()
	{
		// Special packs pass 1, 2 and 3 with the flag set to true, rather than the amounts in the
		// method names.
		SystemControl.Instance.BuyGold(1,true);
	}
    /// <summary>
    /// 特价礼包 12元优惠
    /// </summary>
    public void BuyGold4_TeJia()
	{
		SystemControl.Instance.BuyGold(2,true);
	}
    /// <summary>
    /// 特价礼包 20元优惠
    /// </summary>
    public void BuyGold6_TeJia()
	{
		SystemControl.Instance.BuyGold(3,true);
	}
    #endregion
    
	#region QuickVersion使用的多让点击直接弹出支付提示的方法
	
	public void ShowBuyGoldInfo()
	{
		// Uses whichever gold item UIShopBuyGold currently holds as its static selection.
		UIShopBuyGold uiGold = UIShopBuyGold.CurrentSelectGold;
		SystemControl.Instance.ShowJiFeiInfo(uiGold);
	}
	
	#endregion
	
	
	public void ShowKaiTongGuanKai()
	{
		// ShowKaiTongGuanKa, KaiTongGuanKa and CloseKaiTongGuanKa are wired to separate buttons
		// and play no sound.
		SystemControl.Instance.ShowKaiTongGuanKa();
	}
	
	public void KaiTongGuangKa()
	{
		
		SystemControl.Instance.KaiTongGuanKa();
	}
	
	public void CloseKaiTongGuanKa()
	{
		SystemControl.Instance.CloseKaiTongGuanKa();
	}
	
	public void StartGameDirect()
	{
		SystemControl.Instance.OpenSelectMap();
	}	
	
	#region 帮助，关于信息
	public void ShowHelp()
	{
		SystemControl.Instance.ShowHelp();
	}
	
	public void ShowAbout()
	{
		SystemControl.Instance.ShowAbout();
	}
	public void CloseHelp()
	{
		SystemControl.Instance.CloseHelp();
	}
	
	public void CloseAbout()
	{
		SystemControl.Instance.CloseAbout();
	}
	#endregion
	
	public void CloseEnd()
	{
		SystemControl.Instance.CloseEnd();
	}
	
	public void NoExitGame()
	{
		SystemControl.Instance.NoExitGame();
	}	
	
	public void ExitGame()
	{
		SystemControl.Instance.DoExit();
	}
	
	public void MoreGame()
	{
		// Hands a fixed web address to the platform through Application.OpenURL.
		Application.OpenURL("http://wapgame.189.cn");
	}
    
    
	public void ShowTeJia()
	{
		SystemControl.Instance.ShowTeJia();
	}
	
	public void CloseTeJia()
	{
		SystemControl.Instance.CloseTeJia();
	}
    #region Test
    public void Test()
    {
        Debug.Log("Test");
    }
    #endregion

    #endregion

    #region 事件定义   
    /// <summary>
    /// Raised by the OA next and start handlers with the BtnClickEnum value of the button pressed.
    /// </summary>
    public event delegate_ButtonClick event_btnClick;

    #endregion
}
