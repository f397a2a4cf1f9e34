/*
 * Builds three display lines for a given amount of money: the game name, the fee with the number
 * of messages needed, and the price of each message.
 */
using UnityEngine;

public class OperatorsBillingTip
{
    const int YiDongPerDuanXingFeiYong = 2;
    const int LianTongPerDuanXingFeiYong = 2;
    const int DianXingPerDuanXingFeiYong = 2;
    /// <summary>
    /// One static list is cleared, refilled and returned on every call, so a list obtained earlier
    /// changes when GetTip runs again.
    /// </summary>
    static System.Collections.Generic.List<string> tips = new System.Collections.Generic.List<string>();
    public static System.Collections.Generic.List<string> GetTip(string gameName,Operators op, int money)
    {
        tips.Clear();
        var str = "游戏名称：{0:s}, ";
        var TempStr = string.Format(str, gameName);
        tips.Add(TempStr);

        int FeiYong = money;
        int CiShu = 1;
        int PerCiMoney = 1;
        // Message count is integer division by the per-message price; with every price at 2, money
        // 7 gives 3 messages. Values outside the listed cases keep 1 message at 1 each.
        switch (op)
        {
            case Operators.None:
            case Operators.ChinaMobile:
                PerCiMoney = YiDongPerDuanXingFeiYong;
                CiShu = FeiYong / PerCiMoney;
                break;
            case Operators.ChinaTelecom:
                PerCiMoney = LianTongPerDuanXingFeiYong;
                CiShu = FeiYong / PerCiMoney;
                break;
            case Operators.ChinaUnicom:
                PerCiMoney = DianXingPerDuanXingFeiYong;
                CiShu = FeiYong / PerCiMoney;
                break;
            default:
                break;
        }



        
        str = "需信息费 {0:d1} 元，需发送 {1:d1} 条";
        TempStr = string.Format(str, FeiYong, CiShu);

        tips.Add(TempStr);
        str =  "短信，{0:d1} 元每条（不含通信费）";
        TempStr = string.Format(str, PerCiMoney);
        tips.Add(TempStr);

        return tips;
    }
}
