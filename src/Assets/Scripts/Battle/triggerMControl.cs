/*
 * Decides whether a monster skill effect fires by checking every condition listed in its cond
 * string. conditionJudge splits cond by commas and condParam by semicolons and pairs the parts by
 * index. Each check can only set the shared static triggerIS to false, so the result is true only
 * when all checks pass. Unknown codes are ignored. Because the state is static, the checks give a
 * meaningful result only when called through conditionJudge, which resets triggerIS first.
 */
using UnityEngine;

public class triggerMControl : MonoBehaviour
{
    private static string condParam = "";
    private static bool triggerIS = true;
    public static bool conditionJudge(cardEffectInformation skillEffect, monsterIconUI monster)
    {
        triggerIS = true;
        string[] cond = skillEffect.cond.Split(',');
        string[] condParams = skillEffect.condParam.Split(';');
        for (int i = 0; i < cond.Length; i++)
        {
            // cond "1,3" with condParam "30;1,M" runs a 30 percent roll and then requires a
            // monster with ID M in battle.
            condParam = condParams[i];
            switch (cond[i])
            {
                case "1":
                    trigger1();
                    break;
                case "2":
                    trigger2(monster);
                    break;
                case "3":
                    trigger3();
                    break;
            }
        }
        return triggerIS;
    }

    public static void trigger1()
    {
        int p;
        // A failed parse leaves p at 0, and no roll from 0 to 99 is below 0, so the condition
        // always fails. With p = 30, rolls 0 to 29 pass, giving a 30 percent chance.
        int.TryParse(condParam, out p);
        if (Random.Range(0, 100) >= p)
        {
            triggerIS = false;
        }
    }

    public static void trigger2(monsterIconUI monster)
    {
        // Parameter format is "mode,ID|ID...". Mode 1 requires the monster to carry at least one
        // listed buff ID, mode 0 requires it to carry none, and other modes never block.
        string[] arr = condParam.Split(',');
        string[] buff = arr[1].Split('|');
        bool haveBuff = false;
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
        if (arr[0] == "1" && !haveBuff)
        {
            triggerIS = false;
        }
        if (arr[0] == "0")
        {
            if (haveBuff)
            {
                triggerIS = false;
            }
        }
    }

    public static void trigger3()
    {
        // Parameter format is "mode,monsterID". Mode 1 requires that monster ID among the monsters
        // in battle, mode 0 requires its absence, and other modes never block.
        string[] arr1 = condParam.Split(',');
        bool haveMonster = false;
        for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
        {
            if (monsterInBattle.instance.monsterIconList[i].theMonster.ID == arr1[1])
            {
                haveMonster = true;
                break;
            }
        }
        if (arr1[0] == "1" && !haveMonster)
        {
            triggerIS = false;
        }
        if (arr1[0] == "0")
        {
            if (haveMonster)
            {
                triggerIS = false;
            }
        }
    }
}
