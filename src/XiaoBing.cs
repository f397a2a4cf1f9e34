/*
 * Controls one XiaoBing sprite. InitShiLi stores its config and type, records its local position
 * and picks a random jitter direction. SetMovement chooses the animation and facing, and Update
 * nudges the sprite back and forth around the recorded position. SetMoveAim places it in the
 * world, and Die returns it to MyPool.
 */
using UnityEngine;

public class XiaoBing : MonoBehaviour {
	public XiaoBingMoveState MoveState;
    public ShiLiConfig ShiLiConfig;
    public BinType binType;
	
	private tk2dAnimatedSprite AnimatedSprite;
    private XiaoBingMoveState CurrentLeftRightMoveState;
	private XiaoBingMoveState CurrentUpDownMoveState;
	private Vector3 MovetoAim;
    public const string Anim_Qiangbin ="Qiaobing";
    public const string Anim_Dunbin ="Dunbin";
    /// <summary>
    /// One jitter cycle of eight steps, symmetric about 0, so the offset swings one way, back, the
    /// other way and back again.
    /// </summary>
    private float[] flags = new float[]{1, 0.5f, 0, -0.5f, -1, -0.5f, 0, 0.5f };
    /// <summary>
    /// Jitter steps every 0.05 s, so a full flags cycle takes 0.4 s.
    /// </summary>
    private const float updateTimeConst = 0.05f;
    private float updateTime = updateTimeConst;

    private Vector3 LocalPos;
    private XiaoBingMoveState RandomMoveState;
    private float DustTime;
    private int currentIndex = 0;

	// Use this for initialization
	void Start () {
        AnimatedSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
	}
	
	// Update is called once per frame
	void Update () {
        doPositionUpdate();
	}

    void DoHuiCen()
    {
        DustTime -= Time.deltaTime;
        if (DustTime < 0)
        {
            DustTime = AppConfig.XiaoBingHuiCenInterval + UnityEngine.Random.Range(-0.1f, 0.1f);

            var dust = SystemControl.Instance.GetGO_Effect();
            var pos = gameObject.transform.position;
            pos.y = 0.09f;
            dust.gameObject.transform.position = pos;

            Anim tmpAnim = dust.GetComponent<Anim>();
            tmpAnim.Play("Run_Dust", false, false);
        }
    }

    void doPositionUpdate()
    {
        updateTime -= Time.deltaTime;
        if (updateTime < 0)
        {
            updateTime = updateTimeConst;

            if (RandomMoveState == XiaoBingMoveState.None)
            {
                //do nothing
            }
            else
            {
                var binOffset = 0.003f;
                // Offsets come from LocalPos, not the current position, so the sprite never
                // drifts, and while a direction is set each step replaces any localPosition set
                // elsewhere since InitShiLi. Example: Left at index 1 gives x = LocalPos.x + 0.5 ×
                // 0.003 = LocalPos.x + 0.0015.
                var pos = LocalPos;
                if (RandomMoveState == XiaoBingMoveState.Left)
                {
                    pos.x += flags[currentIndex] * binOffset;
                }
                else if (RandomMoveState == XiaoBingMoveState.Right)
                {
                    // Right and Down use the same flags with the sign reversed, so they start
                    // toward the opposite side.
                    pos.x -= flags[currentIndex] * binOffset;
                }
                else if (RandomMoveState == XiaoBingMoveState.Up)
                {
                    pos.z += flags[currentIndex] * binOffset;
                }
                else if (RandomMoveState == XiaoBingMoveState.Down)
                {
                    pos.z -= flags[currentIndex] * binOffset;
                }
                transform.localPosition = pos;

                currentIndex++;
                if (currentIndex >= flags.Length)
                {
                    currentIndex = 0;
                }
            }
        }
    }

    public void InitShiLi(ShiLiConfig shili, BinType bintype)
    {
        if (shili == null)
        {
            Debug.Log("shili == null");
            return;
        }
        // Resetting to None makes the next SetMovement with any direction replay its animation,
        // even if it matches the state left from earlier use.
        CurrentLeftRightMoveState = XiaoBingMoveState.None;
        CurrentUpDownMoveState = XiaoBingMoveState.None;
        binType = bintype;
        if (AnimatedSprite == null)
        {
            // InitShiLi can run before Start, so the sprite is fetched here too.
            AnimatedSprite = gameObject.GetComponent<tk2dAnimatedSprite>();
        }

        this.ShiLiConfig = shili;
        LocalPos = transform.localPosition;

        // Range(0, 10) yields 0 to 9, so each of the four directions has a 1 in 10 chance and 6 in
        // 10 stay still.
        int random = UnityEngine.Random.Range(0, 10);
        if (random == 0)
        {
            RandomMoveState = XiaoBingMoveState.Down;
        }
        else if (random == 1)
        {
            RandomMoveState = XiaoBingMoveState.Left;
        }
        else if (random == 2)
        {
            RandomMoveState = XiaoBingMoveState.Right;
        }
        else if (random == 3)
        {
            RandomMoveState = XiaoBingMoveState.Up;
        }
        else
        {
            RandomMoveState = XiaoBingMoveState.None;
        }
        DustTime = AppConfig.XiaoBingHuiCenInterval;
    }



	public void SetMovement(XiaoBingMoveState leftRightMoveState, XiaoBingMoveState upDownMoveState)
	{
        // Acts only when either state changes, so calling this each frame with the same states
        // does not restart the animation.
        if (CurrentLeftRightMoveState != leftRightMoveState ||
				CurrentUpDownMoveState != upDownMoveState)
		{
            CurrentLeftRightMoveState = leftRightMoveState;
			CurrentUpDownMoveState = upDownMoveState;

			string animeInfoName = GetCurrentAnimedName(leftRightMoveState, upDownMoveState);

			CommonFuns.Playtk2dAnim_ByName(AnimatedSprite, animeInfoName);

            // Rotation follows the left-right state alone: Left gets (270, 180, 0), Up, Down and
            // Right get (90, 0, 0), and None leaves it unchanged.
            switch (CurrentLeftRightMoveState)
            {
                case XiaoBingMoveState.Down:
                    gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
                    break;
                case XiaoBingMoveState.Up:
                    gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
                    break;
                case XiaoBingMoveState.Right:
                    gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
                    break;
                case XiaoBingMoveState.Left:
                    gameObject.transform.localEulerAngles = new Vector3(270, 180, 0);
                    break;
            }
		}
	}


	public void SetMoveAim(Vector3 aim)
	{
		MovetoAim = aim;
		// Jumps straight to the aim in world space; no movement over time happens here.
		transform.position = MovetoAim;
	
	}


	public void Die()
	{
		MyPool.GetInstance().FreeGameObject(this.transform.gameObject);
    }

    /// <summary>
    /// 根据左右和上下的运动状态组合出表示当前士兵的姿势应该叫什么
    /// </summary>
    /// <param name="leftRightMoveState"></param>
    /// <param name="upDownMoveState"></param>
    /// <returns></returns>
    string GetCurrentAnimedName(XiaoBingMoveState leftRightMoveState, XiaoBingMoveState upDownMoveState)
    {
        // Only CheBin with the up-down state Up asks ShiLiConfig for the true variant; every other
        // case gets false, and the left-right state is never consulted.
        if (binType == BinType.CheBin)
        {
            if (upDownMoveState == XiaoBingMoveState.Up)
            {
                return ShiLiConfig.GetShiBin(binType, true);
            }
        }

        {
            return ShiLiConfig.GetShiBin(binType, false);
        }
    }
}
