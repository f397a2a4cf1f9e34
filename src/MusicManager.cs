/*
 * Plays all game sounds from one scene object. Awake sets the static Instance and adds AudioCount
 * pooled AudioSources for short effects. It also creates two child objects with their own sources:
 * one loops at volume 0.3 for background music, the other plays the YingXiao_YuanBing clip. Effect
 * calls go through PlayYingXiao, which borrows an idle pooled source, while background calls share
 * the single main source, so a new background replaces the old one. Every play call checks
 * musicEnable first and needs the sources Awake created.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake with no check, so if several instances exist, callers reach the one whose Awake
    /// ran last.
    /// </summary>
    public static MusicManager Instance;
    /// <summary>
    /// Number of effect sources added in Awake; it caps how many effects can sound at once, and 0
    /// leaves PlayYingXiao nothing to play on.
    /// </summary>
    public int AudioCount;
    public AudioClip Background_Cover, Background_Game, Background_GameFail, Background_GameSucess;
    public AudioClip YingXiao_FightFZCastle, YingXiao_btnPrevious, YingXiao_btnNextQueDing;
    public AudioClip YingXiao_btnClose;
    public AudioClip YingXiao_ChuZheng;
    public AudioClip YingXiao_StartGame;
    public AudioClip YingXiao_Gold;
    public AudioClip YingXiao_ZhanLinQiTaCastle;
    public AudioClip YingXiao_CastleBeiZhanLin;
    public AudioClip YingXiao_Tip;
    public AudioClip YingXiao_YanHua;
    public AudioClip YingXiao_Horse;
    public AudioClip DaoJu_BingDong, DaoJu_JiaBing;
    public AudioClip YingXiao_YuanBing;
    public AudioClip YingXiao_MapGuanKaInfo;


    private AudioSource[] AudioSources;
    public SystemControl SystemControlIns;
    AudioSource mainMusicSource;
    AudioSource yuanbingMusicSource;

    public bool musicEnable = true;

    void Awake()
    {
        Instance = this;

        for (int i = 0; i < AudioCount; i++)
        {
            gameObject.AddComponent(typeof(AudioSource));
        }
        // GetComponents reads every AudioSource on this object, so a source already attached in
        // the editor joins the pool too; the two sources below sit on child objects and stay out
        // of it.
        AudioSources = gameObject.GetComponents<AudioSource>();


        GameObject mainMusicGameObject = new GameObject("MainMusic");
        mainMusicGameObject.transform.parent = transform;
        mainMusicSource = mainMusicGameObject.AddComponent<AudioSource>();
        mainMusicSource.loop = true;
        mainMusicSource.volume = 0.3f;

        GameObject yuanbingMusicSourceGameObject = new GameObject("YuanBingMusic");
        yuanbingMusicSourceGameObject.transform.parent = transform;
        yuanbingMusicSource = yuanbingMusicSourceGameObject.AddComponent<AudioSource>();


        yuanbingMusicSource.loop = false;

    }
    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Scans in array order and returns the first source not playing; when all are busy it returns
    /// null, and the caller drops the sound instead of cutting another one off.
    /// </summary>
    AudioSource GetFreeSource()
    {
        for (int i = 0; i < AudioSources.Length; i++)
        {
            var item = AudioSources[i];
            if (!item.isPlaying)
            {
                return item;
            }
        }

        return null;

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 播放背景音乐
    public void PlayBackground_Game()
    {
        PlayBackground(Background_Game, true);
    }

    public void PlayBackground_Cover()
    {
        PlayBackground(Background_Cover, true);
    }

    public void PlayBackground_GameFail()
    {
        PlayBackground(Background_GameFail, false);
    }

    public void PlayBackground_GameSucess()
    {
        PlayBackground(Background_GameSucess, false);
    }

    /// <summary>
    /// The clip stays assigned, and the next PlayBackground call with it starts from the beginning.
    /// </summary>
    public void PauseBackgroudMusic()
    {
        mainMusicSource.Stop();
    }
    #endregion

    #region 播放音效

    public void PlayYingXiao_Fighting()
    {
        PlayYingXiao(YingXiao_FightFZCastle);
    }

    public void PlayYingXiao_YangHua()
    {
        PlayYingXiao(YingXiao_YanHua);
    }

    public void PlayYingXiao_btnPrevious()
    {
        PlayYingXiao(YingXiao_btnPrevious);
    }

    public void PlayYingXiao_btnNextQueDing()
    {
        PlayYingXiao(YingXiao_btnNextQueDing);
    }

    public void PlayYingXiao_btnClose()
    {
        PlayYingXiao(YingXiao_btnClose);
    }


    public void PlayYingXiao_ChuZheng()
    {
        PlayYingXiao(YingXiao_ChuZheng);
    }

    public void PlayYingXiao_ChuZheng_Horse()
    {
        PlayYingXiao(YingXiao_Horse);
    }

    public void PlayYingXiao_StartGame()
    {
        PlayYingXiao(YingXiao_StartGame);
    }

    public void PlayYingXiao_Gold()
    {
        PlayYingXiao(YingXiao_Gold);
    }

    public void PlayYingXiao_Tip()
    {
        PlayYingXiao(YingXiao_Tip);
    }

    public void PlayYingXiao_ZhanLinQitaCastle()
    {
        PlayYingXiao(YingXiao_ZhanLinQiTaCastle);
    }


    public void PlayYingXiao_CastleBeiZhanLin()
    {
        PlayYingXiao(YingXiao_CastleBeiZhanLin);
    }

    public void PlayDaoJu_BingDong()
    {
        PlayYingXiao(DaoJu_BingDong);
    }

    public void PlayYingXiao_MapGuanKaInfo()
    {
        PlayYingXiao(YingXiao_MapGuanKaInfo);
    }


    public void PlayDaoJu_JiaBing()
    {
        PlayYingXiao(DaoJu_JiaBing);
    }

    /// <summary>
    /// Uses its own source and starts only when that source is idle, so calls made while the clip
    /// still plays are ignored instead of stacking copies.
    /// </summary>
    public void PlayYingXiao_YuanBing()
    {
        if (this.musicEnable)
        {
            if (!yuanbingMusicSource.isPlaying)
            {
                yuanbingMusicSource.clip = YingXiao_YuanBing;
                yuanbingMusicSource.Play();
            }
            
        }
    }

    #endregion

    void PlayYingXiao(AudioClip yingxiao)
    {
        if (this.musicEnable)
        {
            var source = GetFreeSource();
            if (source != null)
            {
                source.clip = yingxiao;
                // Reset on each use because every effect shares these pooled sources.
                source.loop = false;
                source.Play();
            }
        }

    }

    void PlayBackground(AudioClip back, bool loop)
    {
        if (this.musicEnable)
        {
            // loop and clip change only when a different clip is requested, but Play runs either
            // way and restarts the current clip. Example: calling PlayBackground_Game twice
            // restarts Background_Game, while PlayBackground_GameFail after it switches clip and
            // turns looping off.
            if (mainMusicSource.clip != back)
            {
                mainMusicSource.loop = loop;
                mainMusicSource.clip = back;
            }
            mainMusicSource.Play();
        }
    }

    /// <summary>
    /// Only changes the flag; sources already playing keep going, and the new value applies from
    /// the next play call.
    /// </summary>
    public void SetMusicEnable(bool enable)
    {
        if (this.musicEnable == enable)
        {
            return;
        }
        musicEnable = enable;
    }
}
