/*
 * Plays one of five tk2d animations, chosen at random when Start calls Init.
 */
using UnityEngine;

public class LoadingAnim : MonoBehaviour
{
    private string[] anims = new string[] { "Bin_Qibing_Huang","Bin_Chebing_Huang","Bin_Gongbing_Huang",
    "Bin_Dunbing_Huang","Bin_Qiangbing_Huang"};

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        tk2dAnimatedSprite animSprite = this.GetComponent<tk2dAnimatedSprite>();
        // The int overload of Random.Range excludes its upper bound, so idx runs from 0 to 4,
        // matching the five names.
        int idx = UnityEngine.Random.Range(0, 5);
        CommonFuns.Playtk2dAnim_ByName(animSprite, anims[idx]);
    }
}
