/*
 * Runs one battle map. Open and Restart reset castles, AI configs, reinforcements, timers and the
 * lineup generals' starting castles. Play starts the battle. While the game state is Game, Update
 * counts the clock down, spawns coins and checks the outcome once per second. A win needs two
 * successful checks in a row before bonus gold and stars are computed; a loss is reported at once.
 * When the clock runs out, the map either sends reinforcements and restarts the clock or reports
 * the loss. Clean and Dispose release formations, effects and pooled objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DataModel;

////地图类
public class Map : MonoBehaviour,ISerializable
{
    /// <summary>
    /// Seconds between outcome checks; Update reloads CheckSuccessInterval from this after each
    /// check.
    /// </summary>
    public const float const_CheckSuccessInterval = 1f;
    // 胜利检测间隔
    public float CheckSuccessInterval;
    // 实例
    public static Map Instance;

    public GameObject go_Background;

    // 战斗类型
    public FightType Init_FightType;
    // 战斗时间
    public int Init_FightTime;
    // AI援兵出现时间
    public int Init_AIYB_AddTime;
    // 基础武将数量
    public int Init_MaxWuJiangCount;

    /// <summary>
    /// 金币
    /// </summary>
    public bool Init_CoinEnable;
    public int Init_CoinInterval;
    /// <summary>
    /// Countdown to the next coin. Init and Restart set it to Init_CoinInterval; after each coin it
    /// becomes Init_CoinInterval plus or minus up to one second.
    /// </summary>
    private float CurrentCoinInterval;

    // 解锁武将
    public List<WuJiang> UnlockWuJiangs;
    
    // 是否AI援兵
    public bool IsAIYB;
    /// <summary>
    /// When true, running out of time sends reinforcements and restarts the clock instead of losing
    /// the battle.
    /// </summary>
    public bool Init_AIYB_Enable = true; // 是否AI支援
    /// <summary>
    /// Seconds left on the battle clock. Init, Restart and Play set it to Init_FightTime; after
    /// each reinforcement wave it is set to Init_AIYB_AddTime.
    /// </summary>
    public float CurrentTime;

    public UIMapCastle UICastle;

    public List<Castle> Castles;
    public List<AIYuanBing> AIYuanBings;

    /// <summary>
    /// Castles where the lineup's generals may start; InitWuJiangStartRandomPosition picks among
    /// them.
    /// </summary>
    public List<Castle> PlayerInitCastles;
    /// <summary>
    /// Start and InitPlayerInitCastles tint these castles with AppConfig.CastleCoverColor.
    /// </summary>
    public List<Castle> OtherInitCastles;
    public int ID;

    public List<AIConfig> AIConfigs; // AI配置
    public List<TerrainEffect> TerrainEffects; // 地形
    public List<GameObject> Occupations; // 公共物体
    public bool IsDynamicCreated; // 是否为动态创建

    /// <summary>
    /// Bonus gold parts and star count, filled by CalculateBonusGold on victory. iTongJi is the sum
    /// of the three gold parts, and iStar ends between 1 and 3.
    /// </summary>
    public int iQiKaiDeSheng;
    public int iJiRiChengGong;
    public int iYiShaoShengDuo;
    public int iTongJi;
    public int iStar;

    public string Init_Title;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        Instance = this;
        CheckSuccessInterval = const_CheckSuccessInterval;

        for (int i = 0; i < OtherInitCastles.Count; i++)
        {
            Castle c = OtherInitCastles[i];
            c.Sprite.color = AppConfig.CastleCoverColor;
        }
        // checkTip first runs 30 seconds after Start and then every half second, whatever the game
        // state.
        InvokeRepeating("checkTip", 30.0f, 0.5f);
    }

    /// <summary>
    /// Each hint is shown at most once per battle. Once either flag is set, checkTip does nothing
    /// until Play clears both.
    /// </summary>
    private bool tipBingLi = false;
    private bool tipBingDong = false;
    void checkTip()
    {
        if (!tipBingLi && !tipBingDong)
        {
            int playerCount = 0;
            int playerBingCount = 0;

            int aiCount = 0;
            int aiBingCount = 0;

            SystemControl sc = SystemControl.Instance;
            // Sums troops in castles of the player's faction. Troops in castles of any faction
            // other than the player and the neutral one are summed separately.
            for (int i = 0; i < Castles.Count; i++)
            {
                if (Castles[i].Config == sc.CurrentPlayerShiLi)
                {
                    playerCount++;
                    playerBingCount += Castles[i].CurrentBingLiCount;
                }
                else if(Castles[i].Config!=sc.CurrentNoneShiLi)
                {
                    aiBingCount += Castles[i].CurrentBingLiCount;
                }
            }
            

            UIGesture ug = null;
            GameObject go = null;
            string text = string.Empty;
            // With no player castles no hint is shown. The troop hint fires when the player's
            // average per castle is 800 or less; for example, 2 castles holding 1500 give 750.
            // Otherwise the player total is above zero, so the second test never divides by zero.
            // With integer division, 2100 AI troops against 1000 player troops gives 2, which
            // triggers the freeze hint.
            if (playerCount == 0)
            {
                return;
            }
            else if (playerBingCount / playerCount <= 800)
            {
                tipBingLi = true;
                ug = sc.GetUIGesture();
                go = sc.GetGameUI_ItemBingLi();
                text = "增加兵力";
            }
            else if (aiBingCount / playerBingCount >= 2)
            {
                tipBingDong = true;
                ug = sc.GetUIGesture();
                go = sc.GetGameUI_ItemBingDong();
                text = "冰冻敌城";
            }

            if (ug != null && go != null)
            {
                // The hint sits at the item button, moved right and down by half the gesture's y
                // scale and 0.01 lower on z; the second point is a small further offset from the
                // first.
                Vector3 v = go.transform.position;
                v.x += ug.transform.localScale.y / 2;
                v.y -= ug.transform.localScale.y / 2;
                v.z -= 0.01f;

                Vector3 v2 = v;
                v2.x += 0.02f;
                v2.y += 0.05f;



                ug.Init(v2, v, 1, 1, 1, 1, UIGestureWenZhiAnchor.Top, string.Empty, string.Empty, text, 2f);
            }
        }
    }

    void doCoinUpdate()
    {
        // When the countdown reaches zero, a pooled coin is placed at a random point with x in
        // [-0.3, 0.3], z in [-0.5, 0.5] and y at 0.2. The next interval is Init_CoinInterval plus
        // a random value in [-1, 1], so a setting of 10 gives 9 to 11 seconds.
        CurrentCoinInterval -= Time.deltaTime;

        if (CurrentCoinInterval<=0)
        {
            GameObject go =SystemControl.Instance.GetGO_Coin();
            float x = UnityEngine.Random.Range(-0.3f,0.3f);
            float z = UnityEngine.Random.Range(-0.5f,0.5f);
            float y = 0.2f;
            go.transform.position = new Vector3(x,y,z);
            Coin coin = go.GetComponent<Coin>();
            coin.Init();
            CurrentCoinInterval = Init_CoinInterval + UnityEngine.Random.Range(-1.0f,1.0f);
        }
    }

    /// <summary>
    /// Seconds spent in the Game state since Play or Restart; compared with
    /// AppConfig.Star3LimitTime for the three-star award.
    /// </summary>
    private float TakeTime = 0;
    /// <summary>
    /// Stars start at 1. They gain one when no reinforcements were sent and one when AI losses
    /// exceed player losses by enough. Finishing within Star3LimitTime overrides the count to 3.
    /// </summary>
    void CalculateBonusGold()
    {
        iQiKaiDeSheng = AppConfig.BonusGold_QiKaiDeSheng;
        iStar = 1;

        if (IsAIYB)
        {
            iJiRiChengGong = 0;
        }
        else
        {
            iJiRiChengGong = AppConfig.BonusGold_JiRiChengGong;
            iStar++;
        }

        ColliderManager cm = ColliderManager.Instance;
        // Relative excess of AI losses: 300 AI deaths against 100 player deaths gives 3.0 - 1 =
        // 2.0, which is compared against YiShaoShengDuo_ExceedAIPercent. With no player deaths the
        // float division gives infinity, which passes the test. With no deaths on either side it
        // gives NaN, which fails it.
        float v = cm.AIBingLiDieCount * 1.0f / cm.PlayerBingLiDieCount;
        --v;
        if (v > AppConfig.YiShaoShengDuo_ExceedAIPercent)
        {
            this.iYiShaoShengDuo = AppConfig.BonusGold_YiShaoShengDuo;
            iStar++;
        }
        else
        {
            this.iYiShaoShengDuo = 0;
        }

        if (TakeTime <= AppConfig.Star3LimitTime)
        {
            iStar = 3;
        }
        Debug.Log("TakeTime: " +TakeTime.ToString()+ "  iStar:" + iStar.ToString());

        iTongJi = iYiShaoShengDuo + iJiRiChengGong + iQiKaiDeSheng;
    }

    float yuanbinTipTimeSpan = 0.0f;
    // Update is called once per frame
    void Update()
    {
        // Outside the Game state nothing advances, including the clock, the coins and TakeTime.
        if (SystemControl.Instance.CurrentState != GameState.Game)
        {
            return;
        }
        TakeTime += Time.deltaTime;
        // 计算检查成功的时间间隔
        CheckSuccessInterval -= Time.deltaTime;

        // The outcome is checked once per const_CheckSuccessInterval rather than every frame.
        if (CheckSuccessInterval < 0)
        {
            // 检查战斗结果
            FightResult fr = CheckResult();
            if (fr == FightResult.Sucess)
            {
                sucessCount++;
                // A win needs two success results in a row. A None result resets the streak, while
                // Fail reports the loss immediately.
                if (sucessCount >= 2)
                {
                    CalculateBonusGold();
                    SystemControl.Instance.GameSucess(this);
                }
            }
            else if (fr == FightResult.Fail)
            {
                SystemControl.Instance.GameFail(this);
            }
            else
            {
                sucessCount = 0;
            }

            CheckSuccessInterval = const_CheckSuccessInterval;
        }

        // 时间为最后检查

        // 刷新时间
        doTimeUpdate();
        if (Init_CoinEnable)
        {
            doCoinUpdate();
        }

    }

    private int sucessCount = 0;
    // 时间更新
    void doTimeUpdate()
    {
        // Throttle for the reinforcement warning, so it repeats at most every 5 seconds.
        if (yuanbinTipTimeSpan >0)
        {
            yuanbinTipTimeSpan -= Time.deltaTime;
        }

        CurrentTime -= Time.deltaTime;

        // On time-out with reinforcements enabled, IsAIYB is set, the clock restarts at
        // Init_AIYB_AddTime and every AIYuanBing sends troops; this repeats each time the clock
        // runs out again. Without reinforcements the battle is lost.
        if (CurrentTime < 0)
        {
            if (this.Init_AIYB_Enable)
            {
                this.IsAIYB = true;
                CurrentTime = Init_AIYB_AddTime;
                ChuYuanBing();
            }
            else
            {
                SystemControl.Instance.GameFail(this);
            }
        }


        // The clock is shown rounded up, so 65.3 seconds shows as 01:06 and -0.2 as 00:00.
        int seconds = Mathf.CeilToInt(CurrentTime);
        int min = seconds / 60;
        int second = seconds % 60;
        string text = min.ToString("00") + ":" + second.ToString("00");

        // Warns in the last five displayed seconds. This also happens during reinforcement
        // countdowns, because Init_AIYB_Enable stays set.
        if (Init_AIYB_Enable && min == 0 && second <= 5 && yuanbinTipTimeSpan<=0)
        {
            SystemControl.Instance.ShowYuanBinTip();
            yuanbinTipTimeSpan = 5.0f;
        }

        // Red marks the reinforcement phase.
        if (IsAIYB)
        {
            MapTimeShow.Instance.DrawTime(text,Color.red);
        }
        else
        {
            MapTimeShow.Instance.DrawTime(text, Color.white);
        }
    }

    // 出援兵
    private void ChuYuanBing()
    {
        for (int i = 0; i < AIYuanBings.Count; i++)
        {
            AIYuanBing yb = AIYuanBings[i];
            yb.ChuBing();
        }
    }

    // 检查战斗结果
    FightResult CheckResult()
    {
        // Success means no castle belongs to a faction other than the player and the neutral one.
        // Failure means the player owns no castle. A living player formation cancels failure, and
        // a living AI formation turns success into None. Success is tested first, so a map with
        // only neutral castles and no formations on either side counts as a win.
        SystemControl sc = SystemControl.Instance;

        Boolean sucess = true;
        Boolean fail = true;
        // 检查AI城是否已经被全部占领
        for (int i = 0; i < Castles.Count; i++)
        {
            Castle c = Castles[i];
            if (c.Config != sc.CurrentPlayerShiLi && c.Config != sc.CurrentNoneShiLi)
            {
                sucess = false;
            }
            else if(c.Config==sc.CurrentPlayerShiLi)
            {
                fail = false;
            }
        }
        if (fail &&  FangZheng.ValidFangZhengs_Player.Count>0)
        {
            fail = false;
        }
        

        if (sucess)
        {
            if (FangZheng.ValidFangZhengs_AI.Count != 0)
            {
                return FightResult.None;
            }
            else
            {
                return FightResult.Sucess;
            }
        }
        else if (fail)
        {
            return FightResult.Fail;
        }
        else
        {
            return FightResult.None;
        }
    }

    /// <summary>
    /// Full reset used by Open. It clears runtime objects with Clean, does the same work as Init,
    /// and also resets TakeTime and re-places the lineup generals.
    /// </summary>
    public void Restart()
    {
        TakeTime = 0;
        Clean();

        for (int i = 0; i < Castles.Count; i++)
        {
            Castle c = Castles[i];
            c.Init(false);
            c.Reset(false);
        }

        InitAIConfig();
        InitYuanBingConfig();
        if (Init_CoinEnable)
        {
            CurrentCoinInterval = Init_CoinInterval;
        }
        this.CurrentTime = this.Init_FightTime;
        sucessCount = 0;

        InitPlayerInitCastles();
        InitWuJiangStartRandomPosition();
    }

    /// <summary>
    /// Resets castles, AI configs, reinforcements, the coin timer, the clock and the victory
    /// streak. It neither clears runtime objects nor places generals; InitWuJiangSetting does the
    /// placement separately.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < Castles.Count; i++)
        {
            Castle c = Castles[i];
            c.Init(false);
            c.Reset(false);
        }

        InitAIConfig();
        InitYuanBingConfig();
        if (Init_CoinEnable)
        {
            CurrentCoinInterval = Init_CoinInterval;
        }
        this.CurrentTime = this.Init_FightTime;
        sucessCount = 0;
    }

    public void InitWuJiangSetting()
    {
        InitPlayerInitCastles();
        InitWuJiangStartRandomPosition();
    }

    /// <summary>
    /// Hides troop type and count on all starting castles and re-tints the non-player ones; Play
    /// shows the numbers again.
    /// </summary>
    private void InitPlayerInitCastles()
    {
        SystemControl sc = SystemControl.Instance;

        for (int i = 0; i < PlayerInitCastles.Count; i++)
        {
            Castle c = PlayerInitCastles[i];
            c.HideBingTypeAndNumber();
        }

        for (int i = 0; i < OtherInitCastles.Count; i++)
        {
            Castle c = OtherInitCastles[i];
            c.Sprite.color = AppConfig.CastleCoverColor;
            c.HideBingTypeAndNumber();
        }
    }

    /// <summary>
    /// Clears generals from every player starting castle, then assigns the lineup generals, in
    /// lineup order, to distinct random castles. The count is the smaller of the lineup size and
    /// Init_MaxWuJiangCount. It must not exceed PlayerInitCastles.Count, since each pick removes
    /// one index from the pool.
    /// </summary>
    public void InitWuJiangStartRandomPosition()
    {
        List<WuJiang> chuZhengWuJiangs = WuJiangManager.Instance.GetCurrentChuZhengWuJiang();

        for (int i = 0; i < PlayerInitCastles.Count; i++)
        {
            Castle c = PlayerInitCastles[i];
            c.InitWuJiang = null;
            c.Init(false);
            c.Reset(false);
        }

        int count = Mathf.Min(chuZhengWuJiangs.Count, Init_MaxWuJiangCount);
        castleIndexs.Clear();
        for (int i = 0; i < PlayerInitCastles.Count; i++)
        {
            castleIndexs.Add(i);
        }

        // Sampling without replacement: with castles [0,1,2] and two generals, picking position 1
        // takes castle 1 and leaves [0,2]; picking position 0 then takes castle 0.
        int[] noWJIndexs = new int[count];
        for (int i = 0; i < noWJIndexs.Length; i++)
        {
            int listIndex = UnityEngine.Random.Range(0, castleIndexs.Count);
            noWJIndexs[i] = castleIndexs[listIndex];
            castleIndexs.RemoveAt(listIndex);
        }

        for (int i = 0; i < count; i++)
        {
            int castleIndex = noWJIndexs[i];
            Castle c = PlayerInitCastles[castleIndex];
            c.InitWuJiang = chuZhengWuJiangs[i].gameObject;
            c.Init(false);
            c.Reset(false);
        }
    }

    public void SetPlayerCastleLightOn()
    {
        // Selection lights are turned on only while generals are being placed.
        if (SystemControl.Instance.CurrentState == GameState.Game_WuJiangSetting)
        {
            for (int i = 0; i < PlayerInitCastles.Count; i++)
            {
                Castle c = PlayerInitCastles[i];
                c.GO_SelectLight.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Reused scratch pool of castle indexes for random placement.
    /// </summary>
    List<int> castleIndexs = new List<int>();

    void InitAIConfig()
    {
        if (AIConfigs != null)
        {
            for (int i = 0; i < AIConfigs.Count; i++)
            {
                AIConfigs[i].Init();
            }
        }
    }

    void InitYuanBingConfig()
    {
        if (AIYuanBings != null)
        {
            for (int i = 0; i < AIYuanBings.Count; i++)
            {
                AIYuanBings[i].Reset();
            }
        }
    }

    /// <summary>
    /// Formations are disposed before the static valid-formation lists are cleared, so the next
    /// battle's CheckResult starts with no formations on either side. Each effect is stopped
    /// through its first ParticleControl before it goes back to the pool.
    /// </summary>
    public void Clean()
    {
        MyPool mp = MyPool.GetInstance();
        // 移除箭头
        PlayerGestureControl.Instance.ClearArrows();

        // 清空寻路请求
        SystemControl.Instance.PathManager.CleanRequests();

        // 释放方阵物体
        GameObject[] fzs = GameObject.FindGameObjectsWithTag("FANGZHENG");
        for (int i = 0; i < fzs.Length; i++)
        {
            FangZheng fz = fzs[i].GetComponent<FangZheng>();
            fz.Dispose();
        }

        // 移除特效
        GameObject[] effectGOs = GameObject.FindGameObjectsWithTag("EFFECT");
        for (int i = 0; i < effectGOs.Length; i++)
        {
            ParticleControl[] pcs = effectGOs[i].GetComponents<ParticleControl>();
            if (pcs != null && pcs.Length > 0)
            {
                pcs[0].Stop();
            }

            mp.FreeGameObject(effectGOs[i]);
        }

        FangZheng.ValidFangZhengs_AI.Clear();
        FangZheng.ValidFangZhengs_Player.Clear();

        MyPool.GetInstance().Clean();
        // 垃圾回收
        GC.Collect();
    }

    public void Dispose()
    {
        Clean();
        ClearDynamicCreated();
    }

    /// <summary>
    /// Acts only on maps with IsDynamicCreated. Their castles, AI configs, occupation objects,
    /// terrain effects and reinforcement objects return to the pool, while the starting-castle and
    /// unlock lists are only emptied. The background texture is dropped, and the map's own object
    /// is freed last.
    /// </summary>
    private void ClearDynamicCreated()
    {
        if (IsDynamicCreated)
        {
            MyPool mp = MyPool.GetInstance();

            if (Castles != null)
            {
                for (int i = 0, iLen = Castles.Count; i < iLen; i++)
                {
                    mp.FreeGameObject(Castles[i].gameObject);
                }

                Castles.Clear();
            }

            if (AIConfigs != null)
            {
                for (int i = 0, iLen = AIConfigs.Count; i < iLen; i++)
                {
                    mp.FreeGameObject(AIConfigs[i].gameObject);
                }

                AIConfigs.Clear();
            }

            if (Occupations != null)
            {
                for (int i = 0, iLen = Occupations.Count; i < iLen; i++)
                {
                    mp.FreeGameObject(Occupations[i]);
                }

                Occupations.Clear();
            }

            if (TerrainEffects != null)
            {
                for (int i = 0, iLen = TerrainEffects.Count; i < iLen; i++)
                {
                    mp.FreeGameObject(TerrainEffects[i].gameObject);
                }

                TerrainEffects.Clear();
            }

            if (AIYuanBings != null)
            {
                for (int i = 0, iLen = AIYuanBings.Count; i < iLen; i++)
                {
                    mp.FreeGameObject(AIYuanBings[i].gameObject);
                }

                AIYuanBings.Clear();
            }

            if (OtherInitCastles != null)
            {
                OtherInitCastles.Clear();
            }

            if (PlayerInitCastles != null)
            {
                PlayerInitCastles.Clear();
            }

            if (UnlockWuJiangs != null)
            {
                UnlockWuJiangs.Clear();
            }

            Material m = go_Background.renderer.material;
            m.mainTexture = null;

            mp.FreeGameObject(this.gameObject);
        }
    }

    /// <summary>
    /// Moves the map to x = 0, activates it and all its children, restarts it and makes it the
    /// current Instance.
    /// </summary>
    public void Open()
    {
        Vector3 v = gameObject.transform.position;
        v.x = 0;
        gameObject.transform.position = v;
        gameObject.SetActiveRecursively(true);

        Restart();
        Instance = this;
    }

    // 取得AI 配置
    public AIConfig GetAIConfig(ShiLiConfig config)
    {
        // Returns the first AI config whose Init_Config is the given faction config, or null if
        // none matches.
        for (int i = 0; i < AIConfigs.Count; i++)
        {
            if (AIConfigs[i].Init_Config == config)
            {
                return AIConfigs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Starts a battle on a prepared map. It shows castle troop numbers again and resets the clock,
    /// the reinforcement flag, the hint flags and TakeTime. It also resets ColliderManager, whose
    /// death counts CalculateBonusGold reads.
    /// </summary>
    public void Play()
    {
        sucessCount = 0;
        MusicManager.Instance.PlayBackground_Game();
        // 加载配置
        InitAIConfig();

        for (int i = 0; i < Castles.Count; i++)
        {
            Castles[i].Init(false);
            Castles[i].ShowBingTypeAndNumber();
        }

        PlayerGestureControl.Instance.ClearSelect();

        CurrentTime = Init_FightTime;
        IsAIYB = false;
        MapTimeShow.Instance.Init();
        tipBingLi = false;
        tipBingDong = false;
        TakeTime = 0;
        ColliderManager.Instance.Init();
    }

    /// <summary>
    /// Factory for ISerializable: builds a new GameObject named Map carrying a fresh Map component.
    /// </summary>
    public ISerializable New()
    {
        GameObject go = new GameObject("Map");

        go.AddComponent(typeof(Map));

        return go.GetComponent<Map>();
    }

    public void Serialize(Writer w)
    {
        // Only the game object's data goes into the writer.
        w.Write(CommonDataTransfer.GetOpt_GameObject(gameObject));
    }

    public void Deserialize(Reader r)
    {
        
    }
}
