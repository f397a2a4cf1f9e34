/*
 * Holds the HV value that steers one Config's AI and schedules its attacks. Init sets HV, the
 * attack interval and a one-second start delay. Each frame in the Game state, Update raises HV at
 * Init_HVAddSpeed, clamps it to 0–100 and recalculates the AIAction that AI.DoAI reads through
 * GetAction. Time is split into intervals of Init_AttackInterval_Time / Init_AttackInterval_Count
 * seconds. At one random moment in each interval, the castle of this Config with the most troops
 * runs DoAI, whose Info_ calls then push HV up or down.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIConfig : MonoBehaviour
{

    public ShiLiConfig Init_Config;
    public float Init_HV;
    public bool Init_EnableAttackAI = true;

    public float Init_HVAddSpeed;
    public float Init_HVAddWhenBeAttacked;
    public float Init_HVAddWhenNoAimCastle;
    public float Init_HVBeginAttackOtherShiLi;
    public float Init_HVOnlyAttackOtherShiLi;
    public float Init_HVMinusWhenAttackOtherShiLi;
    public float Init_AttackInterval_Time;
    public float Init_AttackInterval_Count;

    /// <summary>
    /// Recomputed every Update from CurrentHV and read by AI.DoAI to filter its targets.
    /// </summary>
    private AIAction aiAction;

    private float attackinterval_OneAttack = 0.0f;
    /// <summary>
    /// Countdown to the attack in the current interval; it fires once when it crosses zero, then
    /// stays negative until the next interval draws a new value.
    /// </summary>
    private float currentinterval_attackTime = 0f;
    private float currentinterval_Time = 0f;
    /// <summary>
    /// Delay before HV growth and attacks begin; Init sets it to 1 second.
    /// </summary>
    private float WaitingTime = 0;

    [HideInInspector]
    public float CurrentHV = 0;

    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SystemControl.Instance.CurrentState != GameState.Game)
        {
            return;
        }

        // While the delay runs, HV, the action and both attack timers stay frozen.
        if (WaitingTime > 0)
        {
            WaitingTime -= Time.deltaTime;
            return;
        }

        // HV is clamped only here, so Info_ changes can leave it outside 0–100 until the next
        // frame.
        CurrentHV += Init_HVAddSpeed * Time.deltaTime;
        if (CurrentHV < 0)
        {
            CurrentHV = 0;
        }
        else if (CurrentHV > 100)
        {
            CurrentHV = 100;
        }

        CaculateAIAction();

        if (currentinterval_attackTime >= 0)
        {
            currentinterval_attackTime -= Time.deltaTime;
            if (currentinterval_attackTime <= 0)
            {
                Map map = Map.Instance;
                List<Castle> cs = map.Castles;
                Castle strongestCastle = null;
                for (int i = 0; i < cs.Count; ++i)
                {
                    // Picks the castle of this Config with the most troops; on a tie the first in
                    // map order stays. If the Config holds no castle, nothing attacks.
                    if (cs[i].Config == Init_Config)
                    {
                        if (strongestCastle == null)
                        {
                            strongestCastle = cs[i];
                        }
                        else
                        {
                            if (strongestCastle.CurrentBingLiCount < cs[i].CurrentBingLiCount)
                            {
                                strongestCastle = cs[i];
                            }
                        }
                    }
                }

                if (strongestCastle != null)
                {
                    AI ai = strongestCastle.GetComponent<AI>();
                    ai.DoAI();
                }
            }
        }

        currentinterval_Time -= Time.deltaTime;
        if (currentinterval_Time <= 0)
        {
            // Example: Init_AttackInterval_Time 10 and Init_AttackInterval_Count 5 give 2 s
            // intervals, each with one attack at a random point 0 to 2 s in.
            currentinterval_Time = attackinterval_OneAttack;
            currentinterval_attackTime = Random.Range(0, currentinterval_Time);
        }
    }

    public void Init()
    {
        CurrentHV = Init_HV;
        CaculateAIAction();
        attackinterval_OneAttack = Init_AttackInterval_Time / Init_AttackInterval_Count;
        currentinterval_Time = attackinterval_OneAttack;
        currentinterval_attackTime = Random.Range(0, attackinterval_OneAttack);
        WaitingTime = 1;
    }

    public void CaculateAIAction()
    {
        // Below Init_HVBeginAttackOtherShiLi only CurrentNoneShiLi castles are targets, above
        // Init_HVOnlyAttackOtherShiLi only other Configs, and in between both. With
        // Init_EnableAttackAI off, the NoAI variants narrow other Configs to CurrentPlayerShiLi.
        // Example: thresholds 30 and 70 with HV 50 give NoneAndOther.
        aiAction = AIAction.NoneCastle;
        if (CurrentHV < Init_HVBeginAttackOtherShiLi)
        {
            aiAction = AIAction.NoneCastle;
        }
        else if (CurrentHV > Init_HVOnlyAttackOtherShiLi)
        {
            if (Init_EnableAttackAI)
            {
                aiAction = AIAction.Other;
            }
            else
            {
                aiAction = AIAction.OtherNoAI;
            }
        }
        else
        {
            if (Init_EnableAttackAI)
            {
                aiAction = AIAction.NoneAndOther;
            }
            else
            {
                aiAction = AIAction.NoneAndOtherNoAI;
            }
        }
    }

    public AIAction GetAction()
    {
        return aiAction;
    }

    public void Info_AttackOtherShiLi()
    {
        // Called by AI.DoAI when it targets a castle not of CurrentNoneShiLi.
        CurrentHV -= Init_HVMinusWhenAttackOtherShiLi;
    }

    public void Info_BeAttackedByOtherShiLi()
    {
        CurrentHV += Init_HVAddWhenBeAttacked;
    }

    public void Info_NoAim()
    {
        // Called by AI.DoAI when it finds neither a target nor a castle to reinforce.
        CurrentHV += Init_HVAddWhenNoAimCastle;
    }
}
