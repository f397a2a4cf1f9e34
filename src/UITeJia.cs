/*
 * Enables or disables three buttons from dates in PlayerPrefs: Btn1 to Btn3 read keys TeJiaBuy1 to
 * TeJiaBuy3, and a button stays disabled while its key holds today's date. Buyed writes today's
 * date under the key for the given number and reruns Init.
 */
using UnityEngine;
using System;

public class UITeJia : MonoBehaviour {

    public static UITeJia Instance;

	// Use this for initialization
    void Awake()
    {
        Instance = this;
    }


    public UIButton Btn1;
    public UIButton Btn2;
    public UIButton Btn3;

    public void Init()
    {
        // Local date at midnight, so the comparison is by calendar day.
        DateTime now = DateTime.Today;

        string key1 = PlayerPrefs.GetString("TeJiaBuy1", string.Empty);
        if (key1 != string.Empty)
        {
            DateTime buyTime;
            // When parsing fails, buyTime is DateTime.MinValue, which is never today, so the
            // button is enabled.
            DateTime.TryParse(key1, out buyTime);
            if (buyTime.Date == now.Date)
            {
                this.disableButton(Btn1);
            }
            else
            {
                this.enableButton(Btn1);
            }
        }
        else
        {
            this.enableButton(Btn1);
        }


        string key2 = PlayerPrefs.GetString("TeJiaBuy2", string.Empty);
        if (key2 != string.Empty)
        {
            DateTime buyTime;
            DateTime.TryParse(key2, out buyTime);
            if (buyTime.Date == now.Date)
            {
                this.disableButton(Btn2);
            }
            else
            {
                this.enableButton(Btn2);
            }
        }
        else
        {
            this.enableButton(Btn2);
        }


        string key3 = PlayerPrefs.GetString("TeJiaBuy3", string.Empty);
        if (key3 != string.Empty)
        {
            DateTime buyTime;
            DateTime.TryParse(key3, out buyTime);
            if (buyTime.Date == now.Date)
            {
                this.disableButton(Btn3);
            }
            else
            {
                this.enableButton(Btn3);
            }
        }
        else
        {
            this.enableButton(Btn3);
        }
    }
    private void disableButton(UIButton btn)
    {
        btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }
    private void enableButton(UIButton btn)
    {
        btn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }

    public void Buyed(int money)
    {
        // The key is "TeJiaBuy" plus the number, so 2 writes TeJiaBuy2 and disables Btn2; only 1,
        // 2 and 3 match keys that Init reads. Save writes the change to storage at once.
        PlayerPrefs.SetString("TeJiaBuy" + money.ToString(), System.DateTime.Today.ToShortDateString());
        PlayerPrefs.Save();
        // Rerunning Init disables the bought button right away.
        this.Init();
    }
}
