/*
 * An event step that reveals whichever rank object was last chosen with setForcus on RankObjs.
 */
using UnityEngine;
using System.Collections;

public class EventShowForcusObj : EventItemBase
{
    public EvaluationRankObj RankObjs;

    //======================================

    public override IEnumerator play(GameObject obj)
    {
        RankObjs.showForcusObj();
        yield return null;
    }

}
