/*
 * Runs a pooled coin pickup as a state machine driven by CurrentState. Init puts it in Normal,
 * where the background pulses and spins during GameState.Game until AppConfig.CoinRemainTime runs
 * out; FadeOut then fades both sprites and returns the object to MyPool. Get credits the coins
 * once and switches to Zoom, which enlarges the coin to 1.8 and hands over to FlyOut. FlyOut moves
 * the coin toward the UI gold position while shrinking it back to 1, then frees it.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

    public tk2dSprite background, coin;

    /// <summary>
    /// Sign of the alpha change; doNormalUpdate flips it at 0 and at 1 so the background pulses.
    /// </summary>
    int pulseDirection = 1;
    float alphaSpeed = 1;
    float rotateSpeed = 10;

   
    public CoinState CurrentState;
    float currentLiveTime;
    bool isGet;
    bool tipClick;
    bool isFadeOut;

    float zoomSpeed;
    private const float zoomTime = 0.4f;// in sec

    private const float flyTime = 1.5f;//飞行时间
    private const float zoomAim = 1.8f;//达到目标
    /// <summary>
    /// Get sets this to 0.8 / flyTime, about 0.533 per second, so shrinking from 1.8 to 1 takes
    /// flyTime.
    /// </summary>
    float flyzoomspeed;
    private float currentZoom;
    UI_GameCooridateChange coChange;
	// Use this for initialization
    void Start()
    {
        pulseDirection = 1;
        Color c = background.color;
        c.a = 0;
        background.color = c;
        coChange = GetComponent<UI_GameCooridateChange>();
    }
	
	// Update is called once per frame
	void Update () {
        switch (CurrentState)
        {
            case CoinState.Normal:
                doNormalUpdate();
                break;
            case CoinState.FadeOut:
                doFadeOutUpdate();
                break;
            case CoinState.Zoom:
                doZoomUpdate();
                break;
            case CoinState.FlyOut:
                FlyOut();
                break;
        }
	}
    /// <summary>
    /// Fades out the background and grows the coin at zoomSpeed: (1.8 - 1) / 0.4 = 2 per second, so
    /// the coin reaches 1.8 after 0.4 s and FlyOut takes over.
    /// </summary>
    void doZoomUpdate()
    {
        Color c = background.color;
        c.a -= 3f * Time.deltaTime;
        if (c.a < 0.1F)
        {
            c.a = 0;
        }
        background.color = c;

        //coin
        currentZoom += zoomSpeed * Time.deltaTime;
        if (currentZoom > zoomAim)
        {
            currentZoom = zoomAim;
            CurrentState = CoinState.FlyOut;
        }
        coin.gameObject.transform.localScale = new Vector3(currentZoom, currentZoom, currentZoom);
    }
    void doNormalUpdate()
    {
        // Lifetime countdown and animation pause outside GameState.Game.
        if (SystemControl.Instance.CurrentState != GameState.Game)
        {
            return;
        }
        currentLiveTime -= Time.deltaTime;
        if (currentLiveTime < 0)
        {
            FadeOut();
        }
        else if (currentLiveTime < 3 && !tipClick)
        {
            // Setting tipClick before showing the gesture hint makes it appear only once per Init.
            tipClick = true;
            UIGesture gesture = SystemControl.Instance.GetGameGesture();
            // The coin's game position is converted to UI space and shifted by half the gesture's
            // scale, and the gesture animates from there toward a point slightly up and to the
            // right.
            Vector3 pos1 =coChange. GetUICoordinate_FromGameCo();
            pos1.x +=gesture.transform.localScale .x/ 2;
            pos1.y-=gesture.transform.localScale .y/ 2;

            Vector3 aim1 = pos1;
            aim1.x+=0.03f;
            aim1.y += 0.05f;
            gesture.Init(aim1, pos1, 0.3f, 1, 1, 1, UIGestureWenZhiAnchor.Top, string.Empty, string.Empty, "点击获取金币", 0.5f);
        }

       

        Color c = background.color;
        c.a += pulseDirection * alphaSpeed * Time.deltaTime;
        if (c.a > 1)
        {
            c.a = 1;
            pulseDirection = -1;
        }
        else if (c.a < 0)
        {
            c.a = 0;
            pulseDirection = 1;
        }
        background.color = c;


        Vector3 euler = background.transform.localEulerAngles;
        euler.y += rotateSpeed * Time.deltaTime;
        // Wraps the y angle back into the range 0 to 360.
        if (euler.y > 360)
        {
            euler.y = euler.y % 360;
        }
        background.transform.localEulerAngles = euler;
        
    }
    void doFadeOutUpdate()
    {
        Color c = background.color;
        c.a -= 3f * Time.deltaTime;
        if (c.a < 0.1F)
        {
            c.a = 0;
        }
        background.color = c;

        Color c2 = coin.color;
        c2.a -= 3f * Time.deltaTime;
        if (c2.a < 0.1F)
        {
            c2.a = 0;
        }
        coin.color = c2;
        // The object goes back to MyPool once both alphas are at or below 0.1.
        if (c.a <= 0.1f && c2.a <= 0.1f)
        {
            MyPool.GetInstance().FreeGameObject(gameObject);
        }
    }
    void FadeOut()
    {
        CurrentState = CoinState.FadeOut;
    }

    /// <summary>
    /// Moves at most 0.03 units per frame toward the UI gold position, held at the coin's own
    /// height; freeing depends on the zoom reaching 1, not on arrival.
    /// </summary>
    void FlyOut()
    {
        Vector3 s = transform.position;
        Vector3 aim = SystemControl.Instance.UIGoldCooridate.GetGameCoordinate();
        
        aim.y = transform.position.y;
        transform.position = Vector3.MoveTowards(s, aim, 0.03f);



        currentZoom -= flyzoomspeed * Time.deltaTime;
        coin.gameObject.transform.localScale = new Vector3(currentZoom, currentZoom, currentZoom);
        if (currentZoom <= 1)
        {
            MyPool.GetInstance().FreeGameObject(gameObject);
        }
    }
    /// <summary>
    /// isGet blocks a second credit; the coins are added immediately, before the zoom and flight
    /// play.
    /// </summary>
    public void Get()
    {
        if (!isGet)
        {
            isGet = true;
            CurrentState = CoinState.Zoom;
            SystemControl.Instance.AddCoinCount(AppConfig.OneItemGold_CoinCount);
            zoomSpeed = (zoomAim - 1)/zoomTime;
            flyzoomspeed =0.8f / flyTime;
        }
    }
    /// <summary>
    /// Must run each time the coin is taken from the pool, restoring lifetime, flags, coin alpha,
    /// scale and the Normal state; the background alpha is zeroed only once, by Start.
    /// </summary>
    public void Init()
    {
        currentLiveTime = AppConfig.CoinRemainTime;
        isGet = false;
        tipClick = false;
        isFadeOut = false;
        Color c = coin.color;
        c.a = 1;
        coin.color = c;
        currentZoom = 1;
        coin.gameObject.transform.localScale = new Vector3(1, 1, 1);
        CurrentState = CoinState.Normal;
    }
}
