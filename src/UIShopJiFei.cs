/*
 * Holds the money and gold amount of a pending purchase, stored by Init and read back by GetMoney
 * and GetCurrentGold; Instance is set in Awake for callers.
 */
using UnityEngine;
public class UIShopJiFei : MonoBehaviour {
    public static UIShopJiFei Instance;
    public NumberShow numbershow;
    public SpriteText tip1;
    public SpriteText tip2;
    public SpriteText tip3;

    public GameObject gold_small;
    public GameObject gold_middle;
    public GameObject gold_big;
    

    private int buyGoldCount;
    private int money;
	// Use this for initialization
	void Awake () {
        Instance = this;
	}
	
    public void Init(JiFeiGoldType type, int initmoney, int goldCount)
    {
        this.money = initmoney;
        this.buyGoldCount = goldCount;
    }
    public int GetCurrentGold()
    {
        return this.buyGoldCount;
    }

    public int GetMoney()
    {
        return this.money;
    }
}
