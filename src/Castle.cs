/*
 * Runs one castle: Start calls Init and then Reset, and after that refreshes the BingLi segment
 * bar every half second. Init copies the Init* inspector values into live state and spawns the
 * WuJiang from MyPool. It then derives growth speed, BingLiLimit, binType and the size-specific
 * sprites, and active WuJiang skills can change each of these. Update tints the sprite by game
 * state, grows CurrentBingLiCount toward BingLiLimit, applies Fire damage and expires attached
 * effects. ChuBing spends BingLi to launch a FangZheng at another castle and raises event_ChuBing,
 * while Select raises event_CastleSelect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Castle : MonoBehaviour {

    public int ID;

    /// <summary>
    /// Init* fields are starting values; Init copies them into the live fields below, so changing
    /// them takes effect on the next Init call.
    /// </summary>
    public BinType InitBingType;
    public int InitBingLiCount;
    /// <summary>
    /// Zero means unset: Init, outside editor mode, writes the AppConfig speed for castleSize back
    /// into this field, so later Init calls keep that value.
    /// </summary>
    public float InitBingLiSpeed;
    public GameObject InitWuJiang;
    public ShiLiConfig InitConfig;
    public string InitCastleName;
    public CastleSize InitCastleSize;
    /// <summary>
    /// Current Fire or Ice status; AttachedEffectToCastle sets it and Update counts
    /// AttachedEffectTime down, returning it to None once the time drops below zero.
    /// </summary>
    public AttachedEffect attachedEffect;
    public float AttachedEffectDamage;
    public float AttachedEffectTime;
    /// <summary>
    /// Particle instance of the current attached effect; Update stops it when the effect expires,
    /// so AttachedEffectToCastle must have set it before any effect runs.
    /// </summary>
    public ParticleControl particleControl;

    public GameObject GO_SelectLight;
    public GameObject GO_WuJiang;
    public GameObject GO_BingTypeAndNumber;

    public static Castle CurrentSelectCastle;

    /// <summary>
    /// Live type handed to each FangZheng; equals InitBingType unless the WuJiang's
    /// ChangeCastleAttr skill is active, in which case it is the skill's aim type.
    /// </summary>
    public BinType binType;
    public ShiLiConfig Config;
    /// <summary>
    /// Update caps growth at BingLiLimit and floors the count at 0 on every frame that reaches the
    /// gameplay logic.
    /// </summary>
    public int CurrentBingLiCount;
    /// <summary>
    /// Amount added once per AppConfig.BingLiSpeed_TimeSpan interval; Update truncates it to int
    /// when adding.
    /// </summary>
    public float CurrentBingLiSpeed;
    public NumberShow CurrentNumberShow;
    public CastleSize castleSize;

    public bool IsSelected;
    /// <summary>
    /// Seconds accumulated toward the next growth step; Reset zeroes it, and each step subtracts
    /// one interval so leftover time carries into the next step.
    /// </summary>
    private float TimeSpan;
    /// <summary>
    /// Holds the fractional remainder of Fire damage between frames.
    /// </summary>
    private float fireDamage;

    public BingTypeControl bingtypeCtrl;
    public tk2dSprite Sprite;
    public WuJiang wuJiang;
    public tk2dTextMesh txtCastleName;

    /// <summary>
    /// The spawned WuJiang is placed at this transform's position but parented to this transform's
    /// parent.
    /// </summary>
    public Transform WuJiangPosition;
    //-----------Pao Shang Xian
    public List<tk2dSprite> BingLiPercentsSprites;
    /// <summary>
    /// BingLiPercentColor tints empty bar segments and BingLiPercentColor_Half the current partial
    /// one; full segments are set to white.
    /// </summary>
    public Color BingLiPercentColor, BingLiPercentColor_Half;
    private int previousPercentIndex;

    public tk2dTextMesh WuJiangName;

    //-----------Other Stuff
    public int BingLiLimit;
    public GameObject GO_bingLi;
    /// <summary>
    /// Six bar frames indexed by size: 0 and 1 for small, 2 and 3 for middle, 4 and 5 for big; the
    /// even one is the base frame and the odd one is added with the raised limit.
    /// </summary>
    public GameObject[] sprites_BingLis;
    /// <summary>
    /// Segment sprites for each size; InitBingLiPercent indexes 2, 4 or 6 entries, or twice that
    /// with the raised limit, so the arrays must be at least that long.
    /// </summary>
    public tk2dSprite[] sprites_smallBingLi;
    public tk2dSprite[] sprites_middleBingLi;
    public tk2dSprite[] sprites_bigBingLi;

    /// <summary>
    /// Local positions of GO_bingLi that Init picks for each castle size.
    /// </summary>
    Vector3 bintypePos_BigCastle = new Vector3(-0.022f, 0.068f, -0.2f);
    Vector3 bintypePos_MiddleCastle = new Vector3(-0.013f, 0.058f, -0.2f);
    Vector3 bintypePos_SmallCastle = new Vector3(0.021f, 0.042f, -0.2f);

    public GameObject CastleRingPosition;
    /// <summary>
    /// Pooled animation parented to this castle while a WuJiang is present; FreeWuJiangSkillAnims
    /// returns it to MyPool.
    /// </summary>
    GameObject WuJiangCastleGuangXiao;
    /// <summary>
    /// Extra pooled skill animations added by doAnim, returned to MyPool and cleared together.
    /// </summary>
    private List<GameObject> WuJiangCastle_OtherAnims=new List<GameObject>();
    private bool showPoShangXian;
    private float PoShangXianTime;
    private int PoShangXianIndex;
    /// <summary>
    /// Cooldown between the player's ChuBing calls; Update counts it down and ChuBing refuses to
    /// launch while it is positive.
    /// </summary>
    private float chubingDelay;

    /// <summary>
    /// Raised after a FangZheng is launched, with this castle as the argument.
    /// </summary>
    public event delegate_ChuBing event_ChuBing;
    // Use this for initialization
    void Start() {
        CurrentNumberShow = gameObject.GetComponent<NumberShow>();
        // Init must run before Reset, because Reset reads Config and Init copies Config from
        // InitConfig.
        Init(false);
        Reset(false);

        // CurrentBingLiCount changes every frame without refreshing the bar, so this poll keeps
        // the segments current twice a second.
        InvokeRepeating("InitBingLiPercent", 0.5f, 0.5f);
    }
    /// <summary>
    /// Restores visual state: clears the growth timer, picks the castle sprite for Config and
    /// castleSize, shows the select light only in editor mode and clears any attached effect.
    /// </summary>
    public void Reset( bool editor)
    {
        TimeSpan = 0;
        Sprite = gameObject.GetComponent<tk2dSprite>();
        // Without a tk2dSprite, the rest of Reset is skipped, so the select light and attached
        // effect keep their previous state.
        if (Sprite == null)
        {
            Debug.Log("Sprite == null");
            return;
        }
        if (Config != null)
        {
            // Config supplies the sprite name for the current castleSize, and the id is looked up
            // by that name in the sprite's collection.
            string name = Config.GetCastleName(castleSize);
            Sprite.spriteId = Sprite.GetSpriteIdByName(name);
        }
        Sprite.color = Config.ChengBaoColor;
        if (editor)
        {
            GO_SelectLight.SetActiveRecursively(true);
        }
        else
        {
            GO_SelectLight.SetActiveRecursively(false);
        }
      
        if (attachedEffect != AttachedEffect.None)
        {
            attachedEffect = AttachedEffect.None;
        }
    }
    /// <summary>
    /// Rebuilds the castle from its Init* values. The WuJiang is resolved first because its skill
    /// flags change the speed, BingLiLimit and binType computed after it. castleSize is assigned
    /// before any of the size switches read it.
    /// </summary>
    public void  Init(bool editor)
    {
        Config = InitConfig;
        CurrentBingLiCount = InitBingLiCount;
        castleSize = InitCastleSize;

        // Editor mode only takes the WuJiang component from the InitWuJiang prefab and hides
        // GO_WuJiang; nothing is spawned.
        if (editor)
        {
            GO_WuJiang.SetActiveRecursively(false);
            if (InitWuJiang != null)
            {
                wuJiang = InitWuJiang.GetComponent<WuJiang>();
            }
            else
            {
                wuJiang = null;
            }
        }
        else
        {
            // A previously spawned WuJiang is unparented and destroyed before a new one is made,
            // so repeated Init calls don't stack instances.
            if (wuJiang != null)
            {
                wuJiang.transform.parent = null;
                Destroy(wuJiang.gameObject);
                wuJiang = null;
            }

            // Skill animations from the last Init go back to the pool even when no new WuJiang
            // follows.
            FreeWuJiangSkillAnims();

            if (InitWuJiang != null)
            {
                GO_WuJiang.SetActiveRecursively(true);
                // The pool key is a fixed prefix joined with the prefab name, and the prefab is
                // passed in as well.
                GameObject goWuJiang = MyPool.GetInstance().GetGameObject("WUJIANG" + InitWuJiang.name, InitWuJiang);
                goWuJiang.transform.position = WuJiangPosition.position;
                goWuJiang.transform.parent = WuJiangPosition.transform.parent;
                WuJiang wujiang = goWuJiang.GetComponent<WuJiang>();
                this.wuJiang = wujiang;

                this.WuJiangName.text = wujiang.Init_WuJiangName;
                this.WuJiangName.ForceBuild();

                InitWuJiangSkillAnims();
            }
            else
            {
                GO_WuJiang.SetActiveRecursively(false);
                wuJiang = null;
            }
        }

        // Speed defaults are filled only outside editor mode; in editor mode a zero
        // InitBingLiSpeed stays zero.
        if (!editor)
        {
            //set bingli speed
            if (InitBingLiSpeed == 0)
            {
                switch (castleSize)
                {
                    case CastleSize.Big:
                        InitBingLiSpeed = AppConfig.BingLiSpeed_BigCastle;
                        break;
                    case CastleSize.Middle:
                        InitBingLiSpeed = AppConfig.BingLiSpeed_MiddelCastle;
                        break;
                    case CastleSize.Small:
                        InitBingLiSpeed = AppConfig.BingLiSpeed_SmallCastle;
                        break;
                }
            }
        }
        //wujiang caocheng bingli increase speed
        if (wuJiang != null && wuJiang.CastleBingLiIncrease_Active)
        {
            // With the growth skill the speed is scaled and truncated: InitBingLiSpeed 10 and a
            // percent of 0.25 give (int)(10 * 1.25) = 12.
            CurrentBingLiSpeed = (int)(InitBingLiSpeed * (1 + wuJiang.CastleBingLiIncrease_Percent));
        }
        else
        {
            CurrentBingLiSpeed = InitBingLiSpeed;
        }
        // Shows the one base frame for the size (index 4, 2 or 0) and hides all the others; the
        // limit branch below may then add the matching extension frame.
        switch (castleSize)
        {
            case CastleSize.Big:
                GO_bingLi.transform.localPosition = bintypePos_BigCastle;
                sprites_BingLis[0].SetActiveRecursively(false);
                sprites_BingLis[1].SetActiveRecursively(false);
                sprites_BingLis[2].SetActiveRecursively(false);
                sprites_BingLis[3].SetActiveRecursively(false);
                sprites_BingLis[4].SetActiveRecursively(true);
                sprites_BingLis[5].SetActiveRecursively(false);
                break;
            case CastleSize.Middle:
                GO_bingLi.transform.localPosition = bintypePos_MiddleCastle;
                sprites_BingLis[0].SetActiveRecursively(false);
                sprites_BingLis[1].SetActiveRecursively(false);
                sprites_BingLis[2].SetActiveRecursively(true);
                sprites_BingLis[3].SetActiveRecursively(false);
                sprites_BingLis[4].SetActiveRecursively(false);
                sprites_BingLis[5].SetActiveRecursively(false);
                break;
            case CastleSize.Small:
                GO_bingLi.transform.localPosition = bintypePos_SmallCastle;
                sprites_BingLis[0].SetActiveRecursively(true);
                sprites_BingLis[1].SetActiveRecursively(false);
                sprites_BingLis[2].SetActiveRecursively(false);
                sprites_BingLis[3].SetActiveRecursively(false);
                sprites_BingLis[4].SetActiveRecursively(false);
                sprites_BingLis[5].SetActiveRecursively(false);
                break;
        }


        // With the limit skill, BingLiLimit is twice the size's AppConfig maximum: a maximum of
        // 3000 gives (int)(3000 * (1 + 1)) = 6000.
        if (wuJiang != null && wuJiang.CastleBingLiLimit_Active)
        {
            float rate = wuJiang.CastleBingLiLimit_Percent;
            rate = 1f;
            switch (castleSize)
            {
                case CastleSize.Big:
                    BingLiLimit = (int)(AppConfig.MaxBingLiCount_BigCastle *( 1+ rate));
                    sprites_BingLis[5].SetActiveRecursively(true);
                    break;
                case CastleSize.Middle:
                    BingLiLimit = (int)(AppConfig.MaxBingLiCount_MiddleCastle* (1+ rate));
                    sprites_BingLis[3].SetActiveRecursively(true);
                    break;
                case CastleSize.Small:
                    BingLiLimit = (int)(AppConfig.MaxBingLiCount_SmallCastle* (1+ rate));
                    sprites_BingLis[1].SetActiveRecursively(true);
                    break;
            }
        }
        else
        {
            switch (castleSize)
            {
                case CastleSize.Big:
                    BingLiLimit = AppConfig.MaxBingLiCount_BigCastle;
                    break;
                case CastleSize.Middle:
                    BingLiLimit = AppConfig.MaxBingLiCount_MiddleCastle;
                    break;
                case CastleSize.Small:
                    BingLiLimit = AppConfig.MaxBingLiCount_SmallCastle;
                    break;
            }
        }

        // When change is set, bingtypeCtrl is told to show a switch from InitBingType to the
        // skill's type instead of a plain reset.
        bool change = false;
        if (wuJiang != null && wuJiang.ChangeCastleAttr_Active)
        {
            binType = wuJiang.ChangeCastleAttr_AimBintype;
            change = true;
        }
        else
        {
            binType = InitBingType;
        }

        if (bingtypeCtrl != null)
        {
            if (change)
            {
                bingtypeCtrl.ResetBinType_DoChange(InitBingType, wuJiang.ChangeCastleAttr_AimBintype);
            }
            else
            {
                bingtypeCtrl.ResetBintype(binType);
            }
        }


        //reset attached
        if (attachedEffect != AttachedEffect.None)
        {
            attachedEffect = AttachedEffect.None;
        }

        // Only big and middle castles show InitCastleName; small castles get empty text, and
        // Commit is called in both cases so the text mesh updates.
        if (castleSize == CastleSize.Big || castleSize == CastleSize.Middle)
        {
            if (txtCastleName != null)
            {
                txtCastleName.text = InitCastleName;
                txtCastleName.Commit();
            }
        }
        else
        {
            if (txtCastleName != null)
            {
                txtCastleName.text = string.Empty;
                txtCastleName.Commit();
            }
        }

        // The select light keeps one sprite object and swaps its image for each size.
        tk2dSprite sprite = GO_SelectLight.GetComponent<tk2dSprite>();
        switch (castleSize)
        {
            case CastleSize.Big:
                sprite.spriteId = sprite.GetSpriteIdByName("Castle_Common_xuanguang01");
                break;
            case CastleSize.Middle:
                sprite.spriteId = sprite.GetSpriteIdByName("Castle_Common_xuanguang02");
                break;
            case CastleSize.Small:
                sprite.spriteId = sprite.GetSpriteIdByName("Castle_Common_xuanguang03");
                break;
        }

        // Refreshes the bar immediately instead of waiting for the next half-second poll.
        InitBingLiPercent();
    }
    /// <summary>
    /// Attaches pooled skill animations as children of the castle: the WuJiang animation every
    /// time, and during GameState.Game one more for each active castle skill. It frees the previous
    /// set first, so repeated calls don't accumulate animations.
    /// </summary>
    private void InitWuJiangSkillAnims()
    {
        FreeWuJiangSkillAnims();

        #region wujiang silence zi

        GameObject temp = SystemControl.Instance.GetGO_WuJiangSkillAnim();
        temp.transform.parent = this.transform;
        temp.transform.localPosition = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_WuJiang);
        Anim anim = temp.GetComponent<Anim>();
        string animname = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_WuJiang);
        anim.Play(animname, false, true);
        WuJiangCastleGuangXiao = temp;
        #endregion

        if (SystemControl.Instance.CurrentState == GameState.Game)
        {
            bool loop = false;
            string animName2 = string.Empty;
            Vector3 localPos = Vector3.zero;
            // The defence and growth animations loop, while the limit and type-change animations
            // play once.
            if (wuJiang.CastleBingLiDefence_Active)
            {
                animName2 = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_FangYu);
                localPos = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_FangYu);
                loop = true;
                doAnim(animName2, loop, localPos);
            }

            if (wuJiang.CastleBingLiIncrease_Active)
            {
                animName2 = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_ZhangBingShuDu);
                localPos = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_ZhangBingShuDu);
                loop = true;
                doAnim(animName2, loop, localPos);
            }

            if (wuJiang.CastleBingLiLimit_Active)
            {
                animName2 = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_PoBingLiShangXian);
                localPos = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_PoBingLiShangXian);
                loop = false;
                showPoShangXian = true;
                PoShangXianTime = 1;
                PoShangXianIndex = 0;
                doAnim(animName2, loop, localPos);
            }

            if (wuJiang.ChangeCastleAttr_Active)
            {
                // The type-change animation depends on the castle's original type; for a type
                // outside these three cases, animName2 and localPos keep the values from the last
                // branch that ran above, or empty and zero.
                switch(InitBingType)
                {
                    case BinType.QiangBin:
                        animName2 = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_HuanBingZhong_Bu);
                        localPos = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_HuanBingZhong_Bu);
                        break;
                    case BinType.DunBin:
                        animName2 = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_HuanBingZhong_ShiTou);
                        localPos = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_HuanBingZhong_ShiTou);
                        break;
                    case BinType.GongBin:
                        animName2 = AppConfig.GetWuJiangSkillAnimName(WuJiangSkillType.Castle_HuanBingZhong_JianDao);
                        localPos = AppConfig.GetWuJiangSkillLocalPos(WuJiangSkillType.Castle_HuanBingZhong_JianDao);
                        break;
                }
                loop = false;
                doAnim(animName2, loop, localPos);
            }
        }
    }
    /// <summary>
    /// Takes a pooled animation, parents it to this castle at localPos, plays animName and records
    /// it so FreeWuJiangSkillAnims can return it later.
    /// </summary>
    private void doAnim(string animName, bool loop,Vector3 localPos)
    {
        GameObject temp = SystemControl.Instance.GetGO_WuJiangSkillAnim();
        temp.transform.parent = this.transform;
        temp.transform.localPosition = localPos;
        Anim anim = temp.GetComponent<Anim>();
        anim.Play(animName, false, loop);
        WuJiangCastle_OtherAnims.Add(temp);
    }
    /// <summary>
    /// Returns every tracked skill animation to MyPool and drops the references, so Init can call
    /// this again without freeing the same object twice.
    /// </summary>
    private void FreeWuJiangSkillAnims()
    {
        if(WuJiangCastleGuangXiao!=null)
        {
            MyPool.GetInstance().FreeGameObject(WuJiangCastleGuangXiao);
            WuJiangCastleGuangXiao = null;
        }
        if(WuJiangCastle_OtherAnims!=null&&WuJiangCastle_OtherAnims.Count>0)
        {
            foreach(GameObject go in WuJiangCastle_OtherAnims)
            {
                MyPool.GetInstance().FreeGameObject(go);
            }
            WuJiangCastle_OtherAnims.Clear();
        }

    }
    /// <summary>
    /// Plays the size-matched ring effect at CastleRingPosition, using PlayWithTime(1).
    /// </summary>
    public void InitGuangXiao()
    {
        GameObject go = getGuangXiao();
        go.transform.position = CastleRingPosition.transform.position;
        ParticleControl control = go.GetComponent<ParticleControl>();
        control.PlayWithTime(1);
    }
    /// <summary>
    /// Big and Middle get their own rings; any other size falls through to the small ring.
    /// </summary>
    private GameObject getGuangXiao()
    {
        if (castleSize == CastleSize.Big)
        {
            return SystemControl.Instance.GetGO_CastleRing_Big();
        }
        else if (castleSize == CastleSize.Middle)
        {
            return SystemControl.Instance.GetGO_CastleRing_Middle();
        }
        else
        {
            return SystemControl.Instance.GetGO_CastleRing_Small();
        }
    }
    /// <summary>
    /// Colors the segment bar, where each segment stands for 500 BingLi: segments below
    /// CurrentBingLiCount / 500 are white, the segment at that index gets the half color, and the
    /// rest get the empty color. For example, a middle castle holding 1200 gives index 2, so
    /// segments 0 and 1 are white, 2 is half and 3 is empty.
    /// </summary>
    private void InitBingLiPercent()
    {
        // Integer division, so any count from 0 to 499 gives index 0; a count at or above 500
        // times the segment count turns every segment white.
        int index = CurrentBingLiCount / 500;
        int totalcount=0;
        tk2dSprite[] sprites =null;
        switch (castleSize)
        {
            case CastleSize.Big:
                totalcount = 6;
                sprites = sprites_bigBingLi;
                break;
            case CastleSize.Middle:
                totalcount = 4;
                sprites = sprites_middleBingLi;
                break;
            case CastleSize.Small:
                totalcount = 2;
                sprites = sprites_smallBingLi;
                break;
        }
        //跑上线 curingli > larger than bingli
        if (wuJiang != null &&wuJiang.CastleBingLiLimit_Active)
        {
            // The raised limit doubles the number of segments colored, reaching into the second
            // half of the sprite array.
            totalcount *= 2;
        }
        for (var i = 0; i < totalcount; i++)
        {
            if (i < index)
            {
                sprites[i].color = Color.white;
            }
            else if (i == index)
            {
                sprites[i].color = BingLiPercentColor_Half;
            }
            else
            {
                sprites[i].color = BingLiPercentColor;
            }
        }

    }
    // Update is called once per frame
    void Update()
    {
        // The cooldown counts down before any state check, so it keeps running in every game
        // state.
        if (chubingDelay >= 0)
        {
            chubingDelay -= Time.deltaTime;
        }
        // During WuJiang setting, castles not owned by the current player fade toward a grey whose
        // level is CastleCoverColor's red channel, and none of the gameplay logic runs.
        if (SystemControl.Instance.CurrentState == GameState.Game_WuJiangSetting)
        {
            if (Config != SystemControl.Instance.CurrentPlayerShiLi)
            {
                if (Sprite.color.r > AppConfig.CastleCoverColor.r)
                {
                    Color c = Sprite.color;
                    c.r -= AppConfig.CastleCoverColorChangeSpeed * Time.deltaTime;
                    if (c.r < AppConfig.CastleCoverColor.r)
                    {
                        c.r = AppConfig.CastleCoverColor.r;
                    }
                    c.g = c.r;
                    c.b = c.r;
                    Sprite.color = c;
                }
            }
            return;
        }
        else if (SystemControl.Instance.CurrentState == GameState.Game || SystemControl.Instance.CurrentState == GameState.Game_Sucess)
        {
            // In Game and Game_Sucess the grey brightens back to white at the same rate before the
            // gameplay logic runs; any other state returns without growth or effects.
            if (Sprite.color.r < 1)
            {
                Color c = Sprite.color;
                c.r += AppConfig.CastleCoverColorChangeSpeed * Time.deltaTime;
                if (c.r > 1)
                {
                    c.r = 1;
                }
                c.g = c.r;
                c.b = c.r;
                Sprite.color = c;
            }
        }
        else
        {
            return;
        }
        #region Increase BingLi ==> if castle has been attacked by iceparticle,will stop for a while
        if (attachedEffect != AttachedEffect.Ice)
        {
            // Castles owned by CurrentNoneShiLi never grow.
            if (Config != SystemControl.Instance.CurrentNoneShiLi)
            {
                if (CurrentBingLiCount < BingLiLimit)
                {
                    TimeSpan += Time.deltaTime;
                    // Each elapsed interval adds the truncated speed once. For example, speed 12
                    // with limit 1000 takes a count of 995 to 1007, which is then clamped to 1000.
                    if (TimeSpan > AppConfig.BingLiSpeed_TimeSpan)
                    {
                        TimeSpan -= AppConfig.BingLiSpeed_TimeSpan;
                        CurrentBingLiCount = CurrentBingLiCount + (int)CurrentBingLiSpeed;
                        if (CurrentBingLiCount > BingLiLimit)
                        {
                            CurrentBingLiCount = BingLiLimit;
                        }
                    }
                }
            }           
        }
        if (attachedEffect == AttachedEffect.Fire)
        {
            // Fire damage is per second; the part of a troop a frame leaves carries to the next.
            fireDamage += AttachedEffectDamage * Time.deltaTime;
            // For example, 30 per second at 0.02 s per frame adds 0.6 and removes nothing; the
            // next such frame reaches 1.2, removes 1 and keeps 0.2.
            CurrentBingLiCount -= (int)fireDamage;
            fireDamage -= (int)fireDamage;
        }
        // Fire damage can push the count below zero, so it is floored here.
        if (CurrentBingLiCount < 0)
        {
            CurrentBingLiCount = 0;
        }
        #endregion
        // The duration runs down for whichever effect is attached, and on expiry the effect's
        // particles stop.
        if (attachedEffect != AttachedEffect.None)
        {
            AttachedEffectTime -= Time.deltaTime;
            if (AttachedEffectTime < 0)
            {
                attachedEffect = AttachedEffect.None;
                particleControl.Stop();
            }
        }
    }
    /// <summary>
    /// Launches a FangZheng from this castle at aimCastle. The MaxBingLiCount argument is
    /// overwritten: the castle sends 1000 when it holds at least 1500 and 500 otherwise. It refuses
    /// to launch below 500, while iced, during the player's cooldown, or when the target is itself
    /// or null.
    /// </summary>
    public void ChuBing(int MaxBingLiCount,Castle aimCastle)
    {
        if (this == aimCastle || aimCastle==null)
        {
            return;
        }
        if (attachedEffect == AttachedEffect.Ice)
        {
            return;
        }
        if(CurrentBingLiCount<500)
        {
            return;
        }
        if (chubingDelay > 0)
        {
            return;
        }
        // Only castles owned by the current player start the cooldown and play the departure
        // sound, with the horse variant for QiBin.
        if (Config == SystemControl.Instance.CurrentPlayerShiLi)
        {
            chubingDelay = AppConfig.ChuBingTimeDelay;
        }
        if (Config == SystemControl.Instance.CurrentPlayerShiLi)
        {
            if (binType == BinType.QiBin)
            {
                MusicManager.Instance.PlayYingXiao_ChuZheng_Horse();
            }
            else
            {
                MusicManager.Instance.PlayYingXiao_ChuZheng();
            }
        }
        // For example, 1600 sends 1000 and keeps 600, while 800 sends 500 and keeps 300.
        if (CurrentBingLiCount >= 1500)
        {
            MaxBingLiCount = 1000;
        }
        else
        {
            MaxBingLiCount = 500;
        }
        int aimBingliCount = 0;
        if (MaxBingLiCount <= CurrentBingLiCount)
        {
            aimBingliCount = MaxBingLiCount;
            CurrentBingLiCount -= MaxBingLiCount;
        }
        else
        {
            aimBingliCount = CurrentBingLiCount;
            CurrentBingLiCount = 0;
        }
        // Castles not owned by the player skip the launch when the amount is below
        // AppConfig.AI_MinBingLiCount.
        if (Config != SystemControl.Instance.CurrentPlayerShiLi )
        {
            if (aimBingliCount < AppConfig.AI_MinBingLiCount)
            {
                return;
            }
        }
        // The FangZheng starts just above the castle and receives the owner, WuJiang, amount, type
        // and target.
        GameObject goFangZheng = SystemControl.Instance.GetGO_FangZheng();
        FangZheng fangzheng = goFangZheng.GetComponent<FangZheng>();
        Vector3 pos = transform.position;
        pos.y += 0.01f;
        goFangZheng.transform.position = pos;
        fangzheng.Init(Config,wuJiang, aimBingliCount, binType, aimCastle);
        if (event_ChuBing != null)
        {
            event_ChuBing(this);
        }
    }
    public event delegate_CastleSelect event_CastleSelect;
    /// <summary>
    /// Marks the castle selected, shows the light and raises event_CastleSelect; UnSelect hides the
    /// light without raising any event.
    /// </summary>
    public void Select()
    {
        IsSelected = true;
        GO_SelectLight.active = true;
        if (event_CastleSelect != null)
        {
            event_CastleSelect(this);
        }
    }
    public void UnSelect()
    {
        IsSelected = false;
        GO_SelectLight.active = false;
    }

    /// <summary>
    /// A new effect replaces the current one and its remaining time. Fire or Ice particles are
    /// spawned at the castle's x and z with y fixed at 0.2, and they play for 4 seconds whatever
    /// time is passed in.
    /// </summary>
    public void AttachedEffectToCastle(AttachedEffect effect, int time, int damagePerSecond)
    {
        attachedEffect = effect;
        AttachedEffectTime = time;
        AttachedEffectDamage = damagePerSecond;

        GameObject newOne = null;
        switch (attachedEffect)
        {
            case AttachedEffect.Fire:
                newOne = SystemControl.Instance.GetGO_Fire();
                break;
            case AttachedEffect.Ice:
                newOne = SystemControl.Instance.GetGO_Ice();
                break;
        }
        Vector3 pos = transform.position;
        pos.y = 0.2f;
        newOne.transform.position = pos;
        particleControl = newOne.GetComponent<ParticleControl>();
        particleControl.PlayWithTime(4);
    }

    public void HideBingTypeAndNumber()
    {
    }
    public void ShowBingTypeAndNumber()
    {
    }
}
