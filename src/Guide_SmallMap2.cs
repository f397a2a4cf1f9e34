/*
 * Runs a second two-step tutorial. After Init and a waitingTime delay that counts down only in the
 * Game state, Update switches SystemControl to GuideSmallMap and highlights KongBaiCastle with a
 * tip. The next touch release moves the highlight to the bingtypes objects. The release after that
 * removes the highlight, hides the tip and returns to Game. Fog is shown every frame while the
 * guide runs and hidden every frame otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

public class Guide_SmallMap2 : MonoBehaviour {
    public float waitingTime = 0;

    public SystemControl systemcontrolIns;
    public List<Guide_BringFront> bingtypes;
    public Guide_BringFront KongBaiCastle;   
    public TouchControl touchControl;

    private SmallMap2State currentState = SmallMap2State.Prepare;
    private float currentTime = 0;
    private bool isStart = false;

	// Use this for initialization
	void Start () {
		touchControl.event_TouchUp += TouchUp;
	}

    void TouchUp(Vector2 position)
    {
        if (isStart)
        {
            if (currentState == SmallMap2State.ShowKongCheng)
            {
                SetState(SmallMap2State.ShowBingZhongXiangKe);
            }
            else if (currentState == SmallMap2State.ShowBingZhongXiangKe)
            {
                // Clearing isStart ends the guide: Update then hides the fog every frame and later
                // touches are ignored.
                isStart = false;

                int len = bingtypes.Count;
                for (int i = 0; i != len; ++i)
                {
                    bingtypes[i].SendtoBack();
                    bingtypes[i].NoFlash();
                }

                systemcontrolIns.SetGameStatus(GameState.Game);
                systemcontrolIns.HideGuideInfo();
            }
        }
    }

	// Update is called once per frame
	void Update () {

        // currentState also starts as Prepare, but only Init loads the delay from waitingTime.
        if (currentState == SmallMap2State.Prepare)
        {
            if (systemcontrolIns.CurrentState == GameState.Game)
            {
                currentTime -= Time.deltaTime;
                if (currentTime <= 0)
                {
                    isStart = true;
                    systemcontrolIns.SetGameStatus(GameState.GuideSmallMap);
                    SetState(SmallMap2State.ShowKongCheng);                  
                }
            }
        }


        if (isStart)
        {
            systemcontrolIns.ShowGameFog();
        }
        else
        {
            systemcontrolIns.HideGameFog();
        }
    }

    void SetState(SmallMap2State state)
    {
        currentState = state;
        if (state == SmallMap2State.ShowKongCheng)
        {
            // Sets up the fog here, before Update starts showing it each frame.
            systemcontrolIns.InitGameFog();
            KongBaiCastle.BringtoFront();
            KongBaiCastle.DoFlash();
            systemcontrolIns.ShowGuideInfo("占领空城", "占领空城，可以为你增加更多的兵源。");

            MusicManager.Instance.PlayYingXiao_Tip();
        }
        else if (state == SmallMap2State.ShowBingZhongXiangKe)
        {
            systemcontrolIns.ShowGuideInfo("兵种相克", "剪刀兵克制布兵，布兵克石头兵，石头兵克制剪刀兵");
            KongBaiCastle.SendtoBack();
            KongBaiCastle.NoFlash();

            int len = bingtypes.Count;
            for (int i = 0; i != len; ++i)
            {
                bingtypes[i].BringtoFront();
                bingtypes[i].DoFlash();
            }

            MusicManager.Instance.PlayYingXiao_Tip();
        }
    }

    public void Init()
    {
        currentTime = waitingTime;
        currentState = SmallMap2State.Prepare;
        isStart = false;

        Debug.Log("Init IN SmallMap2");
    }
}
