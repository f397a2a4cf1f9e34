/*
 * Picks a target for one castle's troops. On start, the Init coroutine measures the distance from
 * this castle to each other castle on the map. It adjusts each distance for castle size and for
 * the type relation from AppConfig.GetRelation, then sorts the list nearest first. DoAI is called
 * by AIConfig when an attack is due: it filters the list by the current AIAction, scores the
 * candidates and sends troops through Castle.ChuBing. With no candidate it reinforces the
 * same-Config castle with the fewest troops, or reports through Info_NoAim that no aim was found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
public class AI : MonoBehaviour {
    public Castle castle;
    public List<Castle> Castles_All = new List<Castle>();

    /// <summary>
    /// Filled by Init with every other castle and its adjusted distance; it is sorted ascending
    /// only once Init has gone through all castles.
    /// </summary>
    public List<CastleDistance> castlesDistances = new List<CastleDistance>();
    public float CurrentTime = 5;

    /// <summary>
    /// Reused buffer for the filtered candidates in DoAI, cleared on each call rather than
    /// allocated anew.
    /// </summary>
    private List<CastleDistance> tmpCastleDis = new List<CastleDistance>();

	// Use this for initialization
	void Start () {
        castle = this.gameObject.GetComponent<Castle>();
        // Runs as a coroutine so the distance pass is spread over several frames instead of being
        // done at once in Start.
        StartCoroutine("Init");
	}


    public IEnumerator Init()
    {

        Map map = Map.Instance;
        // Adjustments in world units: one step is 0.05, a type relation shifts by 0.15 and a Big
        // castle by 0.05. Example: a raw distance of 0.3 to a Big castle that this castle's type
        // counters becomes 0.3 - 0.05 - 0.15 = 0.1, so it ranks as much nearer.
        float disOneCastle = 50.0f / 1000.0f;
        float disxiangKe = disOneCastle * 3;
        float disbigCastle = disOneCastle * 1;
        List<CastleDistance> cds = new List<CastleDistance>();

        Castle me = castle;
        AI aimeistate = me.gameObject.GetComponent<AI>();

        castlesDistances.Clear();
        for (int i = 0;i != map.Castles.Count;++i )
        {
            Castle other = map.Castles[i];
            if (other != castle)
            {
                float distance = Vector3.Distance(other.gameObject.transform.position, me.gameObject.transform.position);
                if (other.castleSize == CastleSize.Big)
                {
                    distance -= disbigCastle;
                }

                float one;
                float two;
                Relation_KeZhi kezhi = AppConfig.GetRelation(me.binType, other.binType, out one, out two);
                if (kezhi == Relation_KeZhi.KeZhi)
                {
                    distance -= disxiangKe;
                }
                else if (kezhi == Relation_KeZhi.BeiKe)
                {
                    distance += disxiangKe;
                }

                // Keeps the distance above zero so the division by distance in DoAI never divides
                // by zero; e.g. 0.1 - 0.15 = -0.05 becomes 0.001.
                if (distance < 0)
                {
                    distance = 0.001f;
                }

                CastleDistance cd = new CastleDistance();
                cd.castle = other;
                cd.distance = distance;
                castlesDistances.Add(cd);
            }

            // Waits 0.3 s per map castle, this one included, so with 10 castles the list takes
            // about 3 s to fill; until then DoAI works on a partial, unsorted list.
            yield return new WaitForSeconds(0.3f);
        }

        // 按从小到大排列
        this.castlesDistances.Sort(new CompareCastleDistance());
    }


    public void DoAI()
    {
        // The action for this castle's Config comes from the HV thresholds in
        // AIConfig.CaculateAIAction.
        AIConfig aiconfig = Map.Instance.GetAIConfig(castle.Config);
        AIAction action = aiconfig.GetAction();
        List<CastleDistance> castleDis = null;
        // NoneAndOther uses the full list as is; every other action copies only matching castles
        // into tmpCastleDis, compared by Config against CurrentNoneShiLi and CurrentPlayerShiLi.
        if (action == AIAction.NoneAndOther)
        {
            castleDis = castlesDistances;
        }
        else
        {
            tmpCastleDis.Clear();
            SystemControl ctrl = SystemControl.Instance;
            for (int i = 0; i < castlesDistances.Count; ++i)
            {
                if (action == AIAction.NoneCastle)
                {
                    if (castlesDistances[i].castle.Config == ctrl.CurrentNoneShiLi)
                    {
                        tmpCastleDis.Add(castlesDistances[i]);
                    }
                }
                else if (action == AIAction.NoneAndOtherNoAI)
                {
                    if (castlesDistances[i].castle.Config == ctrl.CurrentNoneShiLi || castlesDistances[i].castle.Config == ctrl.CurrentPlayerShiLi)
                    {
                        tmpCastleDis.Add(castlesDistances[i]);
                    }
                }
                else if (action == AIAction.OtherNoAI)
                {
                    if (castlesDistances[i].castle.Config == ctrl.CurrentPlayerShiLi)
                    {
                        tmpCastleDis.Add(castlesDistances[i]);
                    }
                }
                else if (action == AIAction.Other)
                {
                    if (castlesDistances[i].castle.Config != ctrl.CurrentNoneShiLi)
                    {
                        tmpCastleDis.Add(castlesDistances[i]);
                    }
                }
            }
            castleDis = tmpCastleDis;
        }
        CastleDistance Target = null;
        float maxValue = 0;

        for (int i = 0; i < castleDis.Count; ++i)
        {
            Castle otherct = castleDis[i].castle;
            float distance = castleDis[i].distance;

            // Skips castles that already share this castle's Config, which the unfiltered and the
            // Other lists can contain.
            if (otherct.Config == castle.Config)
            {
                continue;
            }

            // Scores by own troops over distance times the other castle's troops, and the highest
            // wins. Example: 20 own troops, distance 0.1 and 40 other troops give 20 / 4 = 5.
            // Since maxValue starts at 0, a candidate scoring 0 is never chosen.
            if (otherct.CurrentBingLiCount != 0)
            {
                float nowValue = (castle.CurrentBingLiCount / (castleDis[i].distance * otherct.CurrentBingLiCount));
                if (nowValue > maxValue)
                {
                    Target = castleDis[i];
                    maxValue = nowValue;
                }
            }
            else
            {
                // A candidate with no troops wins at once: it is the first such castle in list
                // order, and it replaces any better-scored castle found before it.
                Target = castleDis[i];
                break;
            }
        }

        if (Target != null)
        {
            // Targeting any castle not of CurrentNoneShiLi lowers this Config's HV.
            if (Target.castle.Config != SystemControl.Instance.CurrentNoneShiLi)
            {
                aiconfig.Info_AttackOtherShiLi();
            }
            // Sends half of this castle's current troops to the target.
            castle.ChuBing(castle.CurrentBingLiCount / 2, Target.castle);
        }
        else
        {
            // 找自己兵力最少的
            Map map = Map.Instance;
            Castle myWeakest = null;
            if (map.Castles.Count > 0)
            {
                // Finds the same-Config castle, other than this one, with the fewest troops; on a
                // tie the first one found stays.
                for (int i = 0; i < map.Castles.Count; ++i)
                {
                    if (map.Castles[i].Config == castle.Config && map.Castles[i] != castle)
                    {
                        Castle ct = map.Castles[i];
                        if (myWeakest == null)
                        {
                            myWeakest = ct;
                        }
                        else
                        {
                            if (myWeakest.CurrentBingLiCount > ct.CurrentBingLiCount)
                            {
                                if (ct != myWeakest)
                                {
                                    myWeakest = ct;
                                }
                            }
                        }
                    }
                }
            }

            if (myWeakest != null)
            {
                // Sends half the troop difference, e.g. 30 and 10 sends 10, evening the two
                // castles.
                castle.ChuBing((castle.CurrentBingLiCount - myWeakest.CurrentBingLiCount) / 2, myWeakest);
            }
            else
            {
                // With neither a target nor a castle to reinforce, HV is raised, which moves later
                // actions toward castles of other Configs.
                aiconfig.Info_NoAim();
            }
        }
    } // DoAI

    // Update is called once per frame
    void Update () {

	}
}
