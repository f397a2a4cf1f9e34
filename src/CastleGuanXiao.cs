/*
 * Stores alpha and zoom limits for a ring effect; InitGuangXiao only raises the startGuangXiao
 * flag.
 */
using UnityEngine;

public class CastleGuanXiao : MonoBehaviour {

    bool startGuangXiao;
    public tk2dSprite GO_GuangXiao;

    float minAlpha = 0.3f;
    float maxAlpha = 0.8f;
    float alphaSpeed = 0.2f;

    float minZoom = 0.9f;
    float maxZoom = 1.2f;
    public void InitGuangXiao()
    {
        startGuangXiao = true;
    }
    void Start () {
	    
	}
	
	void Update () {
	}
}
