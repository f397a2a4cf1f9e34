/*
 * Drives the level-success statistics panel. Init stores four counts, subscribes ZoomEnd to every
 * ZoomAnimFromZero in ZoomAnims and plays only the first; each finished animation calls ZoomEnd,
 * which plays the next, skips some depending on Map.Instance.iStar, and at fixed step numbers
 * draws a count through its NumberShow or refreshes UnlockList. InitUnlockItems separately fills
 * UnlockList with one GameSucessUnlockItem per castle, replacing any from an earlier call, and
 * spreads up to three across the row.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSucessTongJi : MonoBehaviour
{
    public UIScrollList UnlockList;
    public GameObject UnlockParent;

    public NumberShow NS_Qikaidesheng;
    public NumberShow NS_Jirichenggong;
    public NumberShow NS_Yishaoshengduo;
    public NumberShow NS_Huodejingbi;

    public GameObject Go_WanMei;
    bool isWanMei;
    int wanmeiIndex;
    float wanmeiAlpha;

    public ZoomAnimFromZero[] ZoomAnims;
    int currentStep;

    int iQikaidesheng;
    int iJiRichenggong;
    int iYishaoshengduo;
    int iHuodejingbi;

    int zoomIndex;

    float yingzhangx;
    float yingzhangy;
    float yingzhangZoom;
    float yingzhangalpha;
    
    private float shakeFormCurrentTime = 0;
    private int shakeFormCount = 0;

    private List<UIMapCastle> listuicastles;
    private List<WuJiang> listwujiang;

    public Vector3 UnlockCastleWuJiangPos1 = new Vector3(0, -0.12f, -0.01f);
    public Vector3[] UnlockCastleWuJiangPos2 = new Vector3[2] { new Vector3(0.15f, -0.12f, -0.01f), new Vector3(-0.15f, -0.12f, -0.01f) };
    public Vector3[] UnlockCastleWuJiangPos3 = new Vector3[3] { new Vector3(0f, -0.12f, -0.01f), new Vector3(0.23f, -0.12f, -0.01f), new Vector3(-0.23f, -0.12f, -0.01f) };

    private List<GameObject> unlockItemObjects = new List<GameObject>();
    private GameObject preUnlockItem;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Works on the material's _TintColor property, so the shader must expose it; only the alpha
    /// channel changes.
    /// </summary>
    void SetAlpha(GameObject go, float alpha)
    {
        Color color = go.renderer.material.GetColor("_TintColor");
        color.a = alpha;
        go.renderer.material.SetColor("_TintColor", color);
    }

    public void Init(int qikaidesheng,
        int jirichenggong,
        int yishaoshengduo,
        int huodejingbi,
        UIMapCastle unlockCastle1,
        UIMapCastle unlockCastle2,
        WuJiang unlockWujiang)
    {
        currentStep = 0;
        zoomIndex = 0;

        iQikaidesheng = qikaidesheng;
        iJiRichenggong = jirichenggong;
        iYishaoshengduo = yishaoshengduo;
        iHuodejingbi = huodejingbi;

        if (ZoomAnims != null)
        {
            for (int i = 0, length = ZoomAnims.Length; i < length; i++)
            {
                ZoomAnimFromZero zoom = ZoomAnims[i];
                // Removing before adding keeps a single subscription however many times Init runs,
                // since removing an absent handler does nothing.
                zoom.event_ZoomAnimEnd -= new delegate_ZoomAnimEnd(ZoomEnd);
                zoom.event_ZoomAnimEnd += new delegate_ZoomAnimEnd(ZoomEnd);

                zoom.Init(0.25f);
            }

            // Needs at least one entry; every later entry is started only from ZoomEnd.
            ZoomAnims[0].Play();
        }
    }

    void ZoomEnd()
    {
        // Step 2 plays only when iStar is above 1 and step 3 only when it is 3 or more; a skipped
        // step just advances zoomIndex. With iStar 1, the end of step 1 jumps straight to step 4.
        zoomIndex++;

        if (zoomIndex < ZoomAnims.Length)
        {
            if (zoomIndex == 2)
            {
                if (Map.Instance.iStar > 1)
                {
                    ZoomAnims[zoomIndex].Play();
                }
                else
                {
                    zoomIndex++;
                }
            }
			
			if (zoomIndex == 3)
			{
				if (Map.Instance.iStar < 3)
				{
					zoomIndex++;
					
				}
				else
				{
					
				}
				
				ZoomAnims[zoomIndex].Play();
			}
			else
			{
				 ZoomAnims[zoomIndex].Play();
			}
        }


        // Counts are drawn only while this panel's x scale is at least 1. The index compared is
        // the one after the increment, so when step 4 ends zoomIndex is 5 and NS_Qikaidesheng is
        // drawn.
        if (transform.localScale.x >= 1)
        {
            if (zoomIndex == 5)
            {   
                NS_Qikaidesheng.DrawNumbers_DefaultPos(iQikaidesheng);
            }
            if (zoomIndex == 6)
            {
                NS_Jirichenggong.DrawNumbers_DefaultPos(iJiRichenggong);
            }
            if (zoomIndex == 7)
            {
                NS_Yishaoshengduo.DrawNumbers_DefaultPos(iYishaoshengduo);
            }
            if (zoomIndex == 9)
            {
                NS_Huodejingbi.DrawNumbers_DefaultPos(iHuodejingbi);
            }
            if (zoomIndex == 10)
            {
                // Reached once zoomIndex gets to 10, after the four counts.
                UnlockList.Invalid(0.5f);
            }
        }
    }
    
    /// <summary>
    /// Only keeps the lists; no items are built here.
    /// </summary>
    public void InitUnlockItems_tmp(List<UIMapCastle> uicastles, List<WuJiang> wujiang)
    {
        listuicastles = uicastles;
        listwujiang = wujiang;
    }

    public void InitUnlockItems(List<UIMapCastle> uicastles, List<WuJiang> wujiang)
    {
        // Items from an earlier call are destroyed and the list cleared first, so repeated calls
        // don't pile items up.
        for (int i = 0; i < unlockItemObjects.Count; i++)
        {
            Destroy(unlockItemObjects[i]);
        }
        unlockItemObjects.Clear();

        UnlockList.ClearList(true);

        if (preUnlockItem != null)
        {
            Destroy(preUnlockItem);
        }

        int enableCastleCount = 0;
        int enableWuJiangCount = 0;

        if (uicastles != null)
        {
            enableCastleCount = uicastles.Count;
        }

        // Only castles are counted, so ItemCount is 0 when uicastles is null and nothing is laid
        // out.
        int ItemCount = enableCastleCount + enableWuJiangCount;


        SystemControl systemControl = SystemControl.Instance;



        if (uicastles != null)
        {
            for (int i = 0; i < uicastles.Count; i++)
            {
                // Each item comes from SystemControl's prefab, goes under UnlockList's transform
                // at unit scale and the local origin, and is set up as a castle entry with no
                // wujiang.
                GameObject go = (GameObject)Instantiate(systemControl.Prefab_GameSucessUnlockItem);
                unlockItemObjects.Add(go);
                GameSucessUnlockItem unlockItem = go.GetComponent<GameSucessUnlockItem>();
                unlockItem.Init(null, uicastles[i]);

                unlockItem.gameObject.transform.parent = UnlockList.gameObject.transform;
                unlockItem.gameObject.transform.localScale = new Vector3(1, 1, 1);
                unlockItem.gameObject.transform.localPosition = Vector3.zero;

                // The last created item; unlockItemObjects keeps them all, and the next call destroys them.
                preUnlockItem = unlockItem.gameObject;
            }
        }

        // One item sits at x 0, two at -0.15 and 0.15, three at 0, -0.23 and 0.23 with the first
        // in the middle; any other count leaves all at x 0.
        if (ItemCount == 1)
        {
            GameObject go = unlockItemObjects[0];
            Vector3 localPos = go.transform.localPosition;
            localPos.x = 0;
            go.transform.localPosition = localPos;
        }
        else if (ItemCount == 2)
        {
            GameObject go = unlockItemObjects[0];
            Vector3 localPos = go.transform.localPosition;
            localPos.x = -0.15f;
            go.transform.localPosition = localPos;

            go = unlockItemObjects[1];
            localPos = go.transform.localPosition;
            localPos.x = 0.15f;
            go.transform.localPosition = localPos;
        }
        else if (ItemCount == 3)
        {
            GameObject go = unlockItemObjects[0];
            Vector3 localPos = go.transform.localPosition;
            localPos.x = 0f;
            go.transform.localPosition = localPos;

            go = unlockItemObjects[1];
            localPos = go.transform.localPosition;
            localPos.x = -0.23f;
            go.transform.localPosition = localPos;

            go = unlockItemObjects[2];
            localPos = go.transform.localPosition;
            localPos.x = 0.23f;
            go.transform.localPosition = localPos;
        }
        else
        {
        }
    }

    public void DisposeUnlockItems()
    {
        
    }
}
