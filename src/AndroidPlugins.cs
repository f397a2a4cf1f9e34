/*
 * Connects the game to the Android activity that hosts Unity. Most methods get
 * UnityPlayer.currentActivity through AndroidJavaClass, call one named Java method on it, and
 * dispose both wrappers right away. MoneyPay starts a purchase. billingPointCB takes a result
 * string, logs a success or failure event through logEventData and, on success, tells
 * SystemControl.Instance which item was bought. MoneyPay and Update share MoneyPayInterval as a
 * one-second cooldown. Instance is assigned in Awake, so static access works only after this
 * component has awoken.
 */
using System;
using UnityEngine;

public class AndroidPlugins : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this field, so if several instances exist, the last one to wake is the
    /// one reached through Instance.
    /// </summary>
    public static AndroidPlugins Instance;

    /// <summary>
    /// billingPointCB compares the text before the final character of the result string against
    /// these IDs. Each is a distinct string, so at most one branch matches.
    /// </summary>
    public const string BuyGoldID_2 = "1";
    public const string BuyGoldID_4 = "3";
    public const string BuyGoldID_6 = "4";
    public const string ActiveGameID = "2";

    public const string BuyGoldID_2_TeJia = "5";
    public const string BuyGoldID_4_TeJia = "6";
    public const string BuyGoldID_6_TeJia = "7";

    public const int ReturnSucess = 1;
    
    /// <summary>
    /// Seconds left before MoneyPay accepts another request. MoneyPay sets it to 1 after each
    /// request it forwards, and Update counts it down.
    /// </summary>
    private float MoneyPayInterval;
    /// <summary>
    /// Added to the front of both the "PaySucess" and "PayFail" event IDs that billingPointCB logs.
    /// </summary>
    public string PaySucessPrefix=string.Empty;

    

    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
        // The countdown runs only while the value is positive, so it can end slightly below zero.
        // MoneyPay's <= 0 test treats that as ready.
        if (MoneyPayInterval > 0)
            MoneyPayInterval -= Time.deltaTime;
	}

    

    public void quit()
    {
        Application.Quit();
    }



    /// <summary>
    /// Opens new JNI wrappers on every call and releases them through using. Both strings go
    /// unchanged to the activity's logTalkingData method.
    /// </summary>
    public void logEventData(string eventid, string label)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("logTalkingData", eventid, label);
            }
        }
    }


    /// <summary>
    /// Requests are not queued. With calls at 0 s and 0.5 s, the second is dropped with no log or
    /// callback, and a call after about 1 s goes through again.
    /// </summary>
    public void MoneyPay(Int32 money, string daojutitle, string daojuID)
    {
        if (MoneyPayInterval <= 0)
        {
            Debug.Log("MoneyPay: " + money.ToString()+ "  daojuID:" + daojuID);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("billingPointUp", money, daojutitle, daojuID);
                }
            }

            MoneyPayInterval = 1;
        }
        else
        {
            //Do Nothing
        }
    }




    /// <summary>
    /// The last character is the success flag and everything before it is the item ID. For "31",
    /// daojuID is "3" (BuyGoldID_4) and success is 1, so it logs buyGold4 and calls
    /// BuyGoldSuccess(4, false). An empty string makes Substring throw, and a non-digit last
    /// character makes int.Parse throw.
    /// </summary>
    public void billingPointCB(string result)
    {
        Debug.Log("billingPointCB:"+result.ToString());
        string daojuID=result.Substring(0,result.Length-1);
        int success = int.Parse(result.Substring(result.Length-1));
        
        if (success==1)
        {
            if (daojuID == BuyGoldID_2)
            {
                logEventData(PaySucessPrefix+"PaySucess","buyGold2");
                SystemControl.Instance.BuyGoldSuccess(2, false);
            }
            else if (daojuID == BuyGoldID_4)
            {
                logEventData(PaySucessPrefix+"PaySucess", "buyGold4");
                SystemControl.Instance.BuyGoldSuccess(4, false);
            }
            else if (daojuID == BuyGoldID_6)
            {
                logEventData(PaySucessPrefix+"PaySucess", "buyGold6");
                SystemControl.Instance.BuyGoldSuccess(6, false);
            }
            else if (daojuID == ActiveGameID)
            {
                logEventData(PaySucessPrefix+"PaySucess", "ActiveGameSucess");
                SystemControl.Instance.ActiveGameSucess();
            }
            else if (daojuID == BuyGoldID_2_TeJia)
            {
                logEventData(PaySucessPrefix+"PaySucess", "BuyGoldID_2_TeJia");
                SystemControl.Instance.BuyGoldSuccess(1, true);
            }
            else if (daojuID == BuyGoldID_4_TeJia)
            {
                logEventData(PaySucessPrefix+"PaySucess", "BuyGoldID_4_TeJia");
                SystemControl.Instance.BuyGoldSuccess(2, true);
            }
            else if (daojuID == BuyGoldID_6_TeJia)
            {
                logEventData(PaySucessPrefix+"PaySucess", "BuyGoldID_6_TeJia");
                SystemControl.Instance.BuyGoldSuccess(3, true);
            }
                      
        }
        else
        {
            // On failure only the IDs "1", "3", "4" and "2" log a PayFail event. A failed "5", "6"
            // or "7" logs nothing.
            if (daojuID == BuyGoldID_2)
            {
                logEventData(PaySucessPrefix+"PayFail", "buyGold2_Fail");
            }

            if (daojuID == BuyGoldID_4)
            {
                logEventData(PaySucessPrefix + "PayFail", "buyGold4_Fail");
            }

            if (daojuID == BuyGoldID_6)
            {
                logEventData(PaySucessPrefix + "PayFail", "buyGold6_Fail");
            }
            else if (daojuID == ActiveGameID)
            {
                logEventData(PaySucessPrefix + "PayFail", "ActiveGameSucess_Fail");
            }
        }

    }

    

    /// <summary>
    /// Returns whatever string the activity's getMNO method returns, with no checking.
    /// </summary>
    public string GetOperators()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string result = jo.Call<string>("getMNO");

                return result;
            }
        }

    }

    /// <summary>
    /// Passes the back action straight to SystemControl.Instance.DoBack.
    /// </summary>
    public void doBack()
    {
        SystemControl.Instance.DoBack();
    }

    /// <summary>
    /// Unlike quit, which closes the app from Unity with Application.Quit, QueryExit and QuitGame
    /// pass the request to the activity's queryQuitGame and quitGame methods.
    /// </summary>
    public void QueryExit()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("queryQuitGame");
            }
        }

    }

    public void SendWeiBo(string fileName,string message)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("syncMicBlog", fileName, message);
            }
        }
    }
    public void SendMsg(string number,string msg)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("sendSMS", number,msg);
            }
        }
    }

    public void QuitGame()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
              jo.Call("quitGame");
            }
        }
    }

    /// <summary>
    /// The Java method name is capitalised as IsMusicEnable, unlike the other calls.
    /// </summary>
    public bool isMusicEnable()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<bool>("IsMusicEnable");
            }
        }
    }

    public string GetSign()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return jo.Call<string>("getSignature");
            }
        }
    }

    
}
