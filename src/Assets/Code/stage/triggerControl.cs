/*
 * Decides whether a passive action's conditions hold, for passiveControl.execute. conditionJudge
 * resets the static result to true, splits the comma-separated condition codes and the
 * semicolon-separated parameter groups, and pairs them by index. For each pair it runs one checker
 * that reads its group from the shared static condParam. A checker can only turn the result false,
 * so an action fires only when all listed conditions hold. Codes without a case change nothing.
 * Several checkers read context from passiveControl.instance or discardStage.waitingCardList,
 * which must be filled first.
 */
using System;
using UnityEngine;
public class triggerControl : MonoBehaviour
{
    /// <summary>
    /// Parameter group of the condition being checked, set by conditionJudge just before each
    /// checker runs.
    /// </summary>
    static string condParam = "";

    private static bool triggerIS = true;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Every condition is evaluated even after one fails, so a probability check still rolls.
    /// condParam needs at least as many ';' groups as cond has codes, or the indexing throws.
    /// </summary>
    public static bool conditionJudge(cardEffectInformation cardEffect, monsterIconUI monster)
    {
        triggerIS = true;
        string[] condList = cardEffect.cond.Split(',');
        string[] condParamList = cardEffect.condParam.Split(';');
        for (int i = 0; i < condList.Length; i++)
        {
            //multiple condtion
            condParam = condParamList[i];
            //single condition 根据数字类型
            switch (condList[i])
            {
                case "1": trigger1(monster); break;
                case "2": trigger2(monster); break;
                case "4": trigger4(); break;
                case "5": trigger5(); break;
                case "7": trigger7(); break;
                case "8": trigger8(monster); break;
                case "9": trigger9(); break;
                case "10": trigger10(); break;
                case "11": trigger11(); break;

            }

        }
        return triggerIS;
    }

    /// <summary>
    /// Parameter form "side,buffType,want". Side 0 checks the monster's buffMControl and side 1 the
    /// hero's buffControl. Want 1 needs a buff of that type, want 0 needs none. Any other side or
    /// want value leaves the result unchanged.
    /// </summary>
    public static void trigger1(monsterIconUI monster)//己方或敌方buff
    {
        string[] param = condParam.Split(',');
        string type = param[1];
        bool buffIS = false;
        if (param[0] == "0")//敌方
        {
            buffMControl bMc = monster.gameObject.GetComponent<buffMControl>();

            for (int i = 0; i < bMc.buffAll.Count; i++)
            {
                if (bMc.buffAll[i].type == type)
                {
                    buffIS = true;
                    break;
                }
            }
            if (param[2] == "1" && !buffIS)//要求有buff但没有
                triggerIS = false;
            if (param[2] == "0")//要求无buff但有
            {
                if (buffIS)
                    triggerIS = false;
            }


        }
        else if (param[0] == "1")//己方
        {
            buffControl b = heroIconUI.instance.heroIcon.GetComponent<buffControl>();
            for (int i = 0; i < b.buffAll.Count; i++)
            {
                if (b.buffAll[i].type == type)
                {
                    buffIS = true;
                    break;
                }
            }
            if (param[2] == "1" && !buffIS)//要求有buff但没有
                triggerIS = false;
            if (param[2] == "0")//要求无buff但有
            {
                if (buffIS)
                    triggerIS = false;
            }
        }

    }

    /// <summary>
    /// Parameter form "side,low,high" in percent; passes only when low% &lt; current/basic HP &lt;=
    /// high%. Example "1,30,60" with the hero at 50 of 100: 0.5 is above 0.3 and not above 0.6, so
    /// it passes. A bound that does not parse becomes 0.
    /// </summary>
    public static void trigger2(monsterIconUI monster)//血量判断
    {
        string[] param = condParam.Split(',');
        int.TryParse(param[1], out int w);
        int.TryParse(param[2], out int h);
        if (param[0] == "0")//敌方
        {
            float scale = (float)monster.theMonster.currentHP / (float)monster.theMonster.basicHP;
            if (scale <= w / 100f || scale > h / 100f)
                triggerIS = false;
        }
        else if (param[0] == "1")//己方
        {
            float scale = (float)hero.theHero.currentHP / (float)hero.theHero.basicHP;
            if (scale <= w / 100f || scale > h / 100f)
                triggerIS = false;
        }

    }

    /// <summary>
    /// Random.Range with int bounds returns 0 to 99, so the check passes when the roll is below h.
    /// With h 30, 30 of 100 rolls pass; with h 100 or more every roll passes, and with h 0 or an
    /// unparsable value none do.
    /// </summary>
    public static void trigger4()//概率判断
    {
        int.TryParse(condParam, out int h);
        if (UnityEngine.Random.Range(0, 100) >= h)//概率没到
            triggerIS = false;
    }
    /// <summary>
    /// Parameter form "amount,mode": mode 0 passes only when the hero's MP is below amount, mode 1
    /// only when it is at least amount.
    /// </summary>
    public static void trigger5()//蓝量判断
    {
        string[] param = condParam.Split(',');
        int.TryParse(param[0], out int h);
        if (param[1] == "0" && hero.theHero.currentMP >= h)//担心不能支付
            triggerIS = false;
        if (param[1] == "1" && hero.theHero.currentMP < h)//判断能支付
            triggerIS = false;
    }

    /// <summary>
    /// Compares the whole parameter with the word of the first waiting card, so that list must not
    /// be empty.
    /// </summary>
    public static void trigger7()//提交手牌
    {
        if (condParam != discardStage.waitingCardList[0].word)
            triggerIS = false;
    }
    /// <summary>
    /// Like trigger1 but matches buff IDs, with several IDs joined by '|'; finding any one of them
    /// counts as present. Example "1,a|b,1" passes if the hero has buff a or buff b.
    /// </summary>
    public static void trigger8(monsterIconUI monster)//己方或敌方buffID(多个或判断)
    {
        string[] param = condParam.Split(',');
        string[] type = param[1].Split('|');
        bool buffIS = false;
        if (param[0] == "0")//敌方
        {

            for (int j = 0; j < type.Length; j++)//遍历id条件
            {
                buffMControl bMc = monster.gameObject.GetComponent<buffMControl>();
                for (int i = 0; i < bMc.buffAll.Count; i++)
                {
                    if (bMc.buffAll[i].ID == type[j])
                    {
                        buffIS = true;
                        break;
                    }
                }
                if (buffIS)
                    break;
            }
            if (param[2] == "1" && !buffIS)//要求有buff但没有
                triggerIS = false;
            if (param[2] == "0")//要求无buff但有
            {
                if (buffIS)
                    triggerIS = false;
            }


        }
        else if (param[0] == "1")//己方
        {
            for (int j = 0; j < type.Length; j++)//遍历id条件
            {
                buffControl b = heroIconUI.instance.heroIcon.GetComponent<buffControl>();
                for (int i = 0; i < b.buffAll.Count; i++)
                {
                    if (b.buffAll[i].ID == type[j])
                    {
                        buffIS = true;
                        break;
                    }
                }
                if (buffIS)
                    break;
            }

            if (param[2] == "1" && !buffIS)//要求有buff但没有
                triggerIS = false;
            if (param[2] == "0")//要求无buff但有
            {
                if (buffIS)
                    triggerIS = false;
            }
        }
    }
    /// <summary>
    /// Passes when the cardEffect stored by passiveControl.beforeCardEffect has an ID equal to any
    /// '|'-separated ID in the parameter.
    /// </summary>
    public static void trigger9()//卡牌ID条件
    {

        string[] cardId = condParam.Split('|');

        bool flag = false;
        foreach (string Id in cardId)
        {
            if (passiveControl.instance.cardEffect.ID == Id)
            {
                flag = true;
                break;
            }
        }

        if (flag == false)
            triggerIS = false;
    }

    /// <summary>
    /// Same any-of test, against the ID of the first waiting card.
    /// </summary>
    public static void trigger10()//提交牌ID
    {
        string[] cardId = condParam.Split('|');

        bool flag = false;
        foreach (string Id in cardId)
        {
            if (discardStage.waitingCardList[0].ID == Id)
            {
                flag = true;
                break;
            }
        }

        if (flag == false)
            triggerIS = false;
    }
    /// <summary>
    /// Passes only when the action name stored by passiveControl.afterAction equals the parameter
    /// exactly.
    /// </summary>
    public static void trigger11()//动作为
    {
        if (passiveControl.instance.action != condParam)
            triggerIS = false;
    }
}
