/*
 * Runs a tutorial on a small map as a state machine held in CurrentState. Init puts it in Prepare.
 * Once the game is in the Game state and waitingTime has run down, Update switches SystemControl
 * to GuideSmallMap and shows the first tip. Each touch release then steps through the castle and
 * rule tips, highlighting objects through Guide_BringFront; after the last tip the game returns to
 * Game and swipe hints begin. During the two swipe steps a gesture hint repeats every three
 * seconds, and each ChuBing event from a GestureFroms castle moves on, the second one ending the
 * guide.
 */
using UnityEngine;
using System.Collections.Generic;

public class Guide_SmallMap1 : MonoBehaviour
{
    public float waitingTime = 0;
    /// <summary>
    /// Seconds between repeats of the swipe gesture hint.
    /// </summary>
    private const float huapingTime = 3;

    public List<Guide_BringFront> WanJiaCastles;
    public List<Guide_BringFront> BingLiObjs;

    public TouchControl touchControl;
    public SystemControl systemControl;
    public UIGesture uigesture;

    public List<UI_GameCooridateChange> GestureFroms;
    public UI_GameCooridateChange GestureTo;

    private Guide_BringFront wuJiangCastle;
    private float currentTime = 0;

    private SmallMap1State CurrentState;
    private bool isStart = false;
    // Use this for initialization
    void Start()
    {        
        // Removing the handler before adding it keeps it registered only once.
        touchControl.event_TouchUp -= TouchUp;
        touchControl.event_TouchUp += TouchUp;

        int len = GestureFroms.Count;
        for (int i = 0; i != GestureFroms.Count; ++i)
        {
            Castle castle = GestureFroms[i].GetComponent<Castle>();
            castle.event_ChuBing -= HandleCastleevent_ChuBing;
            castle.event_ChuBing += HandleCastleevent_ChuBing;
        }
    }

    /// <summary>
    /// A ChuBing from any castle in GestureFroms counts; events in any other state are ignored.
    /// </summary>
    void HandleCastleevent_ChuBing(Castle castle)
    {
        if (isStart)
        {
            if (CurrentState == SmallMap1State.TipHuaPing1)
            {
                SetState(SmallMap1State.TipHuaPing2);
            }
            else if (CurrentState == SmallMap1State.TipHuaPing2)
            {
                isStart = false;
            }
        }
    }

    /// <summary>
    /// Touches count only after the guide has started, and in the swipe states they do nothing.
    /// </summary>
    void TouchUp(Vector2 position)
    {
        if (isStart)
        {
            if (CurrentState == SmallMap1State.TipTouchAnyWhere)
            {
                SetState(SmallMap1State.WanJiaCastle);
            }
            else if (CurrentState == SmallMap1State.WanJiaCastle)
            {
                SetState(SmallMap1State.WuJiangCastle);
            }
            else if (CurrentState == SmallMap1State.WuJiangCastle)
            {
                SetState(SmallMap1State.ZhangBingGuiZe);
            }
            else if (CurrentState == SmallMap1State.ZhangBingGuiZe)
            {
                // Returns to the Game state before the swipe step, since doHuaPing1 shows its
                // gesture only in Game.
                systemControl.SetGameStatus(GameState.Game);
                SetState(SmallMap1State.TipHuaPing1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // In Prepare, currentTime serves as the start delay and counts down only while the game
        // runs.
        if (CurrentState == SmallMap1State.Prepare)
        {
            if (systemControl.CurrentState == GameState.Game)
            {
                currentTime -= Time.deltaTime;
                if (currentTime <= 0)
                {
                    isStart = true;
                    systemControl.SetGameStatus(GameState.GuideSmallMap);
                    SetState(SmallMap1State.TipTouchAnyWhere);
                }
            }
        }

        if (isStart)
        {
            if (CurrentState == SmallMap1State.TipHuaPing2)
            {
                // Fog is hidden every frame during the swipe steps and shown every frame while the
                // game stays in GuideSmallMap.
                systemControl.HideGameFog();

                currentTime -= Time.deltaTime;
                // Repeats the gesture hint each time the three-second timer set by doHuaPing runs
                // out.
                if (currentTime < 0)
                {
                    doHuaPing2();
                }
            }
            else if (CurrentState == SmallMap1State.TipHuaPing1)
            {
                systemControl.HideGameFog();

                currentTime -= Time.deltaTime;
                if (currentTime < 0)
                {
                    doHuaPing1();
                }
            }
            else if (systemControl.CurrentState == GameState.GuideSmallMap)
            {
                systemControl.ShowGameFog();
            }
        }

    }

    void SetState(SmallMap1State state)
    {
        CurrentState = state;
        switch (state)
        {
            case SmallMap1State.TipTouchAnyWhere:
                // Sets up the fog once, before Update starts showing or hiding it.
                systemControl.InitGameFog();
                systemControl.ShowGuideInfo("新手引导", "欢迎进入新手引导关卡，点击屏幕的任何位置，可以继续下一条引导！");
                break;
            case SmallMap1State.WanJiaCastle:
                systemControl.ShowGuideInfo("玩家城堡", "黄色的城堡是玩家城堡，也就是您可以操作的城堡");

                int len = WanJiaCastles.Count;
                for (int i = 0;i != len;++i )
                {
                    WanJiaCastles[i].BringtoFront();
                    WanJiaCastles[i].DoFlash();
                }
                break;
            case SmallMap1State.WuJiangCastle:
                systemControl.ShowGuideInfo("武将城堡", "武将进入城堡后，将会提高城堡部队的作战能力。");

                // Needs at least one castle in WanJiaCastles with InitWuJiang set. The first such
                // castle is highlighted after all of them are reset.
                len = WanJiaCastles.Count;
                for (int i = 0; i != WanJiaCastles.Count; ++i)
                {
                    Castle castle = WanJiaCastles[i].GetComponent<Castle>();
                    if (castle.InitWuJiang != null)
                    {
                        wuJiangCastle = WanJiaCastles[i];
                        break;
                    }
                }

                len = WanJiaCastles.Count;
                for (int i = 0; i != len; ++i)
                {
                    WanJiaCastles[i].SendtoBack();
                    WanJiaCastles[i].NoFlash();
                }

                wuJiangCastle.BringtoFront();
                wuJiangCastle.DoFlash();

                break;
            case SmallMap1State.ZhangBingGuiZe:
                systemControl.ShowGuideInfo("城堡涨兵规则", "某个势力占领城堡后，城堡就会自动涨兵。城堡越大，涨兵速度越快。");

                len = WanJiaCastles.Count;
                for (int i = 0;i !=len;++i )
                {
                    WanJiaCastles[i].SendtoBack();
                    WanJiaCastles[i].NoFlash();
                }


                len = BingLiObjs.Count;
                for (int i = 0; i < len; ++i )
                {
                    BingLiObjs[i].BringtoFront();
                    BingLiObjs[i].DoFlash();
                }
                break;
            // Braces give this case its own scope, so its locals stay apart from the len and loop
            // variables of the other cases.
            case SmallMap1State.TipHuaPing1:
            {
                systemControl.HideGuideInfo();
                systemControl.HideGameFog();

                int count = BingLiObjs.Count;
                for (int i = 0; i < count; ++i)
                {
                    BingLiObjs[i].SendtoBack();
                    BingLiObjs[i].NoFlash();
                }
                doHuaPing1();
                break;
            }
            case SmallMap1State.TipHuaPing2:
                systemControl.HideGuideInfo();
                systemControl.HideGameFog();
                doHuaPing2();
                break;
            default:
                break;
        }
    }

    void doHuaPing1()
    {
        if (systemControl.CurrentState == GameState.Game)
        {
            // The gesture runs from the first GestureFroms castle to GestureTo, with the target
            // moved by +0.06 in x and -0.05 in y in UI coordinates.
            Vector3 fromPos = GestureFroms[0].GetUICoordinate_FromGameCo();
            Vector3 toPos = GestureTo.GetUICoordinate_FromGameCo();
            toPos.x += 0.06f;
            toPos.y -= 0.05f;

            this.uigesture.Init(fromPos, toPos, 0.5f, 1f, 1f, 1f, UIGestureWenZhiAnchor.Top, string.Empty, "滑动手指", "完成一次出兵", 1.0f);
        }

        // The timer resets even when no gesture is shown, so the hint is tried again three seconds
        // later.
        this.currentTime = huapingTime;
    }

    void doHuaPing2()
    {

        if (systemControl.CurrentState == GameState.Game)
        {
            // Works like doHuaPing1 but starts from the second GestureFroms castle, so
            // GestureFroms needs at least two entries.
            Vector3 fromPos = GestureFroms[1].GetUICoordinate_FromGameCo();
            Vector3 toPos = GestureTo.GetUICoordinate_FromGameCo();
            toPos.x += 0.06f;
            toPos.y -= 0.05f;

            this.uigesture.Init(fromPos, toPos, 0.5f, 1f, 1f, 1f, UIGestureWenZhiAnchor.Top, string.Empty, "滑动手指", "完成一次出兵", 1.0f);
        }

        this.currentTime = huapingTime;
    }

    public void Init()
    {
        // Starts the guide by setting Prepare and loading the start delay from waitingTime.
        CurrentState = SmallMap1State.Prepare;
        currentTime = waitingTime;
        isStart = false;
    }
}
