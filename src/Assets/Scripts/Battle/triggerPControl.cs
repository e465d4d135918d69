/*
 * Decides whether a pet skill effect fires, with the same condition rules as triggerMControl and
 * an extra choice of whose buffs to check. conditionJudge pairs the comma-separated cond codes
 * with semicolon-separated parameters and runs each check. The checks only clear the shared static
 * triggerIS, so the effect fires only when every check passes. Code 1 is a percent roll, code 2
 * looks for buffs by ID and code 3 looks for buffs by type, each on either the target monster or
 * the pet itself.
 */
using UnityEngine;

public class triggerPControl : MonoBehaviour
{
    /// <summary>
    /// Static state shared by all checks within one conditionJudge call; conditionJudge resets
    /// triggerIS to true at the start of each call.
    /// </summary>
    private static string condParam = "";
    private static bool triggerIS = true;
    public static bool conditionJudge(cardEffectInformation skillEffect, petIconUI pet, monsterIconUI monster)
    {
        triggerIS = true;
        string[] cond = skillEffect.cond.Split(',');
        string[] condParams = skillEffect.condParam.Split(';');
        for (int i = 0; i < cond.Length; i++)
        {
            condParam = condParams[i];
            switch (cond[i])
            {
                case "1":
                    trigger1();
                    break;
                case "2":
                    trigger2(pet, monster);
                    break;
                case "3":
                    trigger3(pet, monster);
                    break;
            }
        }
        return triggerIS;
    }

    public static void trigger1()
    {
        int p;
        // As in triggerMControl: an unparsable chance always fails, and p = 30 passes on rolls 0
        // to 29.
        int.TryParse(condParam, out p);
        if (Random.Range(0, 100) >= p)
        {
            triggerIS = false;
        }
    }

    public static void trigger2(petIconUI pet, monsterIconUI monster)
    {
        // Parameter format is "who,ID|ID...,mode". who 0 checks the monster's buffMControl and who
        // 1 checks the pet's buffPControl. Mode 1 requires at least one listed ID and mode 0
        // requires none. For example, "1,B1|B2,0" passes only if the pet has neither B1 nor B2.
        string[] arr = condParam.Split(',');
        string[] buff = arr[1].Split('|');
        bool haveBuff = false;
        // Each branch uses only its own object, so the pet is unused when who is 0 and the monster
        // is unused when who is 1. Any other who value checks nothing and never blocks.
        if (arr[0] == "0")
        {
            for (int k = 0; k < buff.Length; k++)
            {
                var bMc = monster.gameObject.GetComponent<buffMControl>();
                for (int i = 0; i < bMc.buffAll.Count; i++)
                {
                    if (bMc.buffAll[i].ID == buff[k])
                    {
                        haveBuff = true;
                        break;
                    }
                }
                if (haveBuff)
                {
                    break;
                }
            }
            if (arr[2] == "1" && !haveBuff)
            {
                triggerIS = false;
            }
            if (arr[2] == "0")
            {
                if (haveBuff)
                {
                    triggerIS = false;
                }
            }
        }
        // who cannot be both 0 and 1, so haveBuff found in the monster branch never carries into
        // the pet branch.
        if (arr[0] == "1")
        {
            for (int k = 0; k < buff.Length; k++)
            {
                var bPc = pet.gameObject.GetComponent<buffPControl>();
                for (int i = 0; i < bPc.buffAll.Count; i++)
                {
                    if (bPc.buffAll[i].ID == buff[k])
                    {
                        haveBuff = true;
                        break;
                    }
                }
                if (haveBuff)
                {
                    break;
                }
            }
            if (arr[2] == "1" && !haveBuff)
            {
                triggerIS = false;
            }
            if (arr[2] == "0")
            {
                if (haveBuff)
                {
                    triggerIS = false;
                }
            }
        }
    }

    public static void trigger3(petIconUI pet, monsterIconUI monster)
    {
        // Same format as trigger2, but the list holds buff types compared against each buff's
        // type, not its ID. For example, "0,T,1" requires the target monster to carry some buff of
        // type T.
        string[] arr = condParam.Split(',');
        string[] buff = arr[1].Split('|');
        bool haveBuff = false;
        if (arr[0] == "0")
        {
            for (int k = 0; k < buff.Length; k++)
            {
                var bMc = monster.gameObject.GetComponent<buffMControl>();
                for (int i = 0; i < bMc.buffAll.Count; i++)
                {
                    if (bMc.buffAll[i].type == buff[k])
                    {
                        haveBuff = true;
                        break;
                    }
                }
                if (haveBuff)
                {
                    break;
                }
            }
            if (arr[2] == "1" && !haveBuff)
            {
                triggerIS = false;
            }
            if (arr[2] == "0")
            {
                if (haveBuff)
                {
                    triggerIS = false;
                }
            }
        }
        // Pet branch: with mode 0, one buff of a listed type on the pet is enough to block the
        // effect.
        if (arr[0] == "1")
        {
            for (int k = 0; k < buff.Length; k++)
            {
                var bPc = pet.gameObject.GetComponent<buffPControl>();
                for (int i = 0; i < bPc.buffAll.Count; i++)
                {
                    if (bPc.buffAll[i].type == buff[k])
                    {
                        haveBuff = true;
                        break;
                    }
                }
                if (haveBuff)
                {
                    break;
                }
            }
            if (arr[2] == "1" && !haveBuff)
            {
                triggerIS = false;
            }
            if (arr[2] == "0")
            {
                if (haveBuff)
                {
                    triggerIS = false;
                }
            }
        }
    }
}
