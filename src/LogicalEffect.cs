/*
 * Shows a floating stat-change label (an icon, a plus or minus sign and a number) above another
 * object. Init picks the sprites, records the number and places the label at that object's x and z
 * at the fixed height Y. Init has to run before the first Update, since Update reads the object
 * every frame. Update follows the object and redraws at the current alpha. After TimeNoChange
 * seconds it drifts along z and fades out, then Dispose clears the numbers and returns the label
 * to MyPool.
 */
using UnityEngine;

public class LogicalEffect : MonoBehaviour {

    public const float MoveSpeed = 0.2f;
    public const float FadeAlphaSpeed = 2.5f;
    public const float Y = 0.2f;
    public const float TimeNoChange = 0.5f;

    LogicalEffect_IconType IconType;
    ADD_Minus AddMinus;
    GameObject RelativeGO;

    public tk2dSprite icon;
    public tk2dSprite symbol;
    public NumberShow numberShow;

    float disZ;
    float alpha;

    int showNumber;

    float currentTime;

    public void Init(GameObject relativeGO, LogicalEffect_IconType icontype, ADD_Minus am,int number)
    {
        disZ = 0;
        alpha = 1;
        showNumber = number;

        RelativeGO = relativeGO;
        IconType = icontype;
        AddMinus = am;

        // An IconType not listed here leaves the icon's sprite id as it was.
        switch (IconType)
        {
            case LogicalEffect_IconType.Attack:
                icon.spriteId = icon.GetSpriteIdByName("icon_attack");
                break;
            case LogicalEffect_IconType.Bing:
                icon.spriteId = icon.GetSpriteIdByName("icon_bing");
                break;
            case LogicalEffect_IconType.Speed:
                icon.spriteId = icon.GetSpriteIdByName("icon_speed");
                break;
        }

        switch (AddMinus)
        {
            case ADD_Minus.Add:
                symbol.spriteId = symbol.GetSpriteIdByName("icon_Jia");
                break;
            case ADD_Minus.Minus:
                symbol.spriteId = symbol.GetSpriteIdByName("icon_jian");
                break;
        }

        Vector3 pos = RelativeGO.transform.position;
        pos.y = Y;
        transform.position = pos;

        currentTime = TimeNoChange;
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 pos = RelativeGO.transform.position;
        pos.y = Y;
        // disZ is added on top of the followed object's z, so the drift stays relative while that
        // object moves.
        pos.z += disZ;
        transform.position = pos;
        Draw(alpha);
        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
        }
        else
        {
            switch (AddMinus)
            {
                case ADD_Minus.Add:
                    disZ += MoveSpeed * Time.deltaTime;
                    break;
                case ADD_Minus.Minus:
                    disZ += MoveSpeed * Time.deltaTime;
                    break;
            }
            // At 2.5 per second alpha goes from 1 to 0 in 0.4 seconds, so the label lives about
            // 0.9 seconds after Init.
            alpha -= FadeAlphaSpeed*Time.deltaTime;
            if (alpha <= 0)
            {
                Dispose();
            }
        }
	}

    private void Draw(float a)
    {
        CommonFuns.SetTk2dSpriteColor(icon,a);
        CommonFuns.SetTk2dSpriteColor(symbol, a);
        numberShow.DrawNumbers_DefaultPos_A(showNumber, a);
    }

    private void Dispose()
    {
        numberShow.Dispose();
        MyPool.GetInstance().FreeGameObject(gameObject);
    }
}
