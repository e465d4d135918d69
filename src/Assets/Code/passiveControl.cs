/*
 * Runs passive abilities in response to battle events. Each public event method uses matchType to
 * take the passiveList entries whose eventType equals its event name. It drops those whose
 * eventParam does not fit the event's details, orders the rest by descending priority with
 * sequencing, and hands them to execute. execute looks up every comma-separated action ID in the
 * loaded passive actions, checks its conditions through triggerControl.conditionJudge and applies
 * it through effectExecuteStage. Several event methods first store context such as card,
 * cardEffect, action or the attacker and defender in public fields. triggerControl reads
 * cardEffect and action through the static instance, so these must be set before execute runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class passiveControl : MonoBehaviour
{
    public List<passiveInformation> passiveList = new List<passiveInformation>();
    public cardInformation card = new cardInformation();
    /// <summary>
    /// Set only by beforeCardEffect; triggerControl.trigger9 reads it. The local variable of the
    /// same name inside execute never touches this field.
    /// </summary>
    public cardEffectInformation cardEffect = new cardEffectInformation();
    /// <summary>
    /// Reset to true before each action's condition check in execute, so afterwards it holds the
    /// result for the last action checked.
    /// </summary>
    public static bool trigger = true;
    /// <summary>
    /// Name of the last action passed to afterAction; triggerControl.trigger11 compares its
    /// condition parameter against it.
    /// </summary>
    public string action = "";

    public buffInformation buffend = new buffInformation();//buffEnd
    //changeHp
    public int hpBefore;
    public int hpAfter;

    //changeEnergy
    public int mpBefore;
    public int mpAfter;

    public GameObject atker;
    public GameObject defer;

    public GameObject deadObj;//die


    public int value;

    /// <summary>
    /// Assigned in Awake, so with more than one passiveControl the last one to awake is the one
    /// triggerControl reads context from.
    /// </summary>
    public static passiveControl instance;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns a new list in passiveList order, so callers can remove and reorder entries without
    /// altering passiveList. An event type nobody uses yields an empty list, and the event then
    /// does nothing.
    /// </summary>
    public List<passiveInformation> matchType(string type)
    {
        List<passiveInformation> tempPassive = new List<passiveInformation>();
        for (int i = 0; i < passiveList.Count; i++)
        {
            if (passiveList[i].eventType == type)
                tempPassive.Add(passiveList[i]);
        }
        return tempPassive;
    }


    /// <summary>
    /// Bubble sort by priority, highest first, done in place on the given list, which is also
    /// returned. Each pass compares neighbours from the end toward the front, so pass one carries
    /// the largest priority to index 0. Example [1,3,2]: pass one swaps 3 ahead of 1 giving
    /// [3,1,2], pass two swaps 2 ahead of 1 giving [3,2,1]. Equal priorities are never swapped and
    /// keep their passiveList order; lists of zero or one entry are returned unchanged.
    /// </summary>
    public List<passiveInformation> sequencing(List<passiveInformation> tempPassiveList)
    {
        for (int i = tempPassiveList.Count - 1; i > 0; i--)
        {
            for (int j = 0; j < i; j++)
            {
                if (tempPassiveList[tempPassiveList.Count - 1 - j].priority > tempPassiveList[tempPassiveList.Count - 2 - j].priority)
                {
                    // Swapped entries are replaced with copies made by the passiveInformation copy
                    // constructor rather than moved by reference.
                    passiveInformation tempPassive = new passiveInformation(tempPassiveList[tempPassiveList.Count - 2 - j]);
                    tempPassiveList[tempPassiveList.Count - 2 - j] = new passiveInformation(tempPassiveList[tempPassiveList.Count - 1 - j]);
                    tempPassiveList[tempPassiveList.Count - 1 - j] = new passiveInformation(tempPassive);
                }
            }
        }
        return tempPassiveList;
    }

    /// <summary>
    /// Passives run in list order, and within one passive its actions run in the order written in
    /// actionEffect.
    /// </summary>
    public void execute(List<passiveInformation> tempPassiveList, monsterIconUI monster)
    {
        cardEffectInformation cardEffect = new cardEffectInformation();
        for (int i = 0; i < tempPassiveList.Count; i++)
        {
            string[] passiveActionList = tempPassiveList[i].actionEffect.Split(',');

            for (int j = 0; j < passiveActionList.Length; j++)
            {
                cardEffect = new cardEffectInformation();
                // Linear search of the loaded passive action table; the first entry with a
                // matching ID is used.
                for (int k = 0; k < loadJson.allCardEffect.allPassiveAction.Count; k++)
                {
                    if (loadJson.allCardEffect.allPassiveAction[k].ID == passiveActionList[j])
                    {
                        cardEffect = loadJson.allCardEffect.allPassiveAction[k];
                        break;
                    }
                }


                // An action whose ID is empty is logged and skipped; the remaining actions of this
                // and later passives still run.
                if (cardEffect.ID == "")
                {
                    Debug.Log("cardEffect.ID is Null!");
                    continue;
                }
                trigger = true;
                // An action with no condition string always fires; otherwise every listed
                // condition has to pass.
                if (cardEffect.cond != "")
                    trigger = triggerControl.conditionJudge(cardEffect, monster);


                // A null target skips the effect even when conditions pass. This happens in
                // afterDodge and afterCrit when the chosen object has no monsterIconUI, since
                // GetComponent then returns null.
                if (trigger && monster != null)
                    effectExecuteStage.action(cardEffect, monster);
            }
        }
    }

    /// <summary>
    /// When both objects are tagged monster, the killer's monsterIconUI replaces the dead one's as
    /// the effect target.
    /// </summary>
    public void die(GameObject dead, GameObject killer)
    {
        deadObj = dead;
        monsterIconUI monster = new monsterIconUI();
        if (dead.tag == "monster")
        {
            monster = dead.GetComponent<monsterIconUI>();
        }
        if (killer.tag == "monster")
        {
            monster = killer.GetComponent<monsterIconUI>();
        }
        List<passiveInformation> tempPassive = matchType("die");
        // Walks backwards so that removing an entry does not shift entries still waiting to be
        // checked.
        for (int i = tempPassive.Count - 1; i >= 0; i--)
        {
            string param = tempPassive[i].eventParam;
            // Keeps an entry only if its param is "1" and a hero died, or "2" and a monster died;
            // any other entry, including one with an empty param, is removed.
            if (param != "1" || dead.tag != "hero")//1：死的是英雄
            {
                if (param != "2" || dead.tag != "monster")//2：死的是怪物
                    tempPassive.Remove(tempPassive[i]);
            }

        }
        tempPassive = tempPassive = sequencing(tempPassive);
        execute(tempPassive, monster);
    }
    /// <summary>
    /// hp1 and hp2 are the HP before and after the change, and hp is the maximum used to turn them
    /// into fractions.
    /// </summary>
    public void changeHp(int hp1, int hp2, int hp)
    {
        hpBefore = hp1;
        hpAfter = hp2;


        List<passiveInformation> tempPassive = matchType("changeHp");
        for (int i = tempPassive.Count - 1; i >= 0; i--)
        {
            if (tempPassive[i].eventParam == "")//空参数，所有时机都触发
            {

            }
            else//有参数的先分离出条件类数字型参数和时机类数字型参数
            {
                // A non-empty param must hold two comma-separated numbers, "mode,percent", or
                // parsing here throws.
                string[] cond = tempPassive[i].eventParam.Split(',');
                int cond1;
                cond1 = int.Parse(cond[0]);//扣血还是增加
                float cond2;
                cond2 = float.Parse(cond[1]);//变化时的HP下/上限 前者还是后者
                // Mode 1 keeps the passive when HP falls to or below percent of hp from above it,
                // mode 2 when it rises above it from at or below, mode 3 on any decrease. Example
                // hp 100, param "1,50", 60 to 40: 0.4 <= 0.5 and 0.6 > 0.5, so it stays; 45 to 40
                // is removed because 0.45 was already below.
                if (cond1 == 1 && (float)hp2 / (float)hp <= cond2 / 100 && (float)hp1 / (float)hp > cond2 / 100)
                {//do nothing
                }
                else if (cond1 == 2 && (float)hp1 / (float)hp <= cond2 / 100 && (float)hp2 / (float)hp > cond2 / 100)
                {
                    //do nothing
                }
                else if (cond1 == 3 && hp2 < hp1)
                {
                    //do nothing
                }
                else
                    tempPassive.Remove(tempPassive[i]);
            }

        }
        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void changeEnergy(int mp1, int mp2)
    {
        // Only a gain plays the sound and shows the gained amount; a loss or no change shows
        // nothing here.
        if (mp2 > mp1)
        {
            musicControl.instance.playVoice(3);
            BattleUIcontrol.instance.showEnergy(mp2 - mp1);
        }
        mpBefore = mp1;
        mpAfter = mp2;


        List<passiveInformation> tempPassive = matchType("changeEnergy");
        for (int i = tempPassive.Count - 1; i >= 0; i--)
        {
            if (tempPassive[i].eventParam == "")//空参数，所有时机都触发
            {
                //do nothing
            }
            else//有参数的先分离出条件类数字型参数和时机类数字型参数
            {
                string[] cond = tempPassive[i].eventParam.Split(',');
                int cond1;
                cond1 = int.Parse(cond[0]);//扣蓝还是增加
                float cond2;
                cond2 = float.Parse(cond[1]);//变化时的蓝下/上限
                // Thresholds here are absolute MP values, not percentages. Mode 1 keeps the
                // passive when MP reaches cond2 from below, mode 2 when it drops below cond2 from
                // at or above. Example "1,3": 2 to 5 keeps it, 4 to 5 does not. Any other mode is
                // removed.
                if (cond1 == 1 && mp2 >= cond2 && mp1 < cond2)
                {
                    //do nothing
                }
                else if (cond1 == 2 && mp2 < cond2 && mp1 >= cond2)
                {
                    //do nothing
                }
                else
                    tempPassive.Remove(tempPassive[i]);
            }

        }
        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }
    public void battleBegin()
    {
        // No eventParam filter applies here; every matching passive is sorted and run against the
        // current target monster, as in the other parameterless events below.
        List<passiveInformation> tempPassive = matchType("battleBegin");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void turnBegin()
    {
        List<passiveInformation> tempPassive = matchType("turnBegin");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void turnEnd()
    {

        // The turn-end display is shown before any turnEnd passive runs.
        BattleUIcontrol.instance.showTurnEnd();

        List<passiveInformation> tempPassive = matchType("turnEnd");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void afterDrawCard()
    {
        List<passiveInformation> tempPassive = matchType("afterDrawCard");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void dropCard()
    {
        List<passiveInformation> tempPassive = matchType("dropCard");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }
    public void consumeCard()
    {
        List<passiveInformation> tempPassive = matchType("consumeCard");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }
    public void justDiscard(cardInformation id)
    {
        // The discarded card is stored in the shared card field before the passives run.
        card = id;
        List<passiveInformation> tempPassive = matchType("justDiscard");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }
    public void beforeEnergyM()
    {
        // The event name carries a trailing minus, "beforeEnergy-", which passive data has to
        // match exactly.
        List<passiveInformation> tempPassive = matchType("beforeEnergy-");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void beforeCardEffect(cardEffectInformation id)
    {
        // trigger9 compares its ID list against this field, so it has to be assigned before
        // execute.
        cardEffect = id;
        List<passiveInformation> tempPassive = matchType("beforeCardEffect");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void afterDodge(GameObject attacker, GameObject defender)
    {
        atker = attacker;
        defer = defender;
        List<passiveInformation> tempPassive = matchType("afterDodge");

        tempPassive = sequencing(tempPassive);
        // Effects go to the attacker's monsterIconUI; an attacker without one gets null, and
        // execute then applies nothing.
        execute(tempPassive, atker.GetComponent<monsterIconUI>());

    }

    public void afterComputeCrit()
    {
        List<passiveInformation> tempPassive = matchType("afterComputeCrit");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }
    public void afterCrit(GameObject attacker, GameObject defender)
    {
        atker = attacker;
        defer = defender;
        List<passiveInformation> tempPassive = matchType("afterCrit");

        tempPassive = sequencing(tempPassive);
        // Unlike afterDodge, effects here go to the defender's monsterIconUI.
        execute(tempPassive, defer.GetComponent<monsterIconUI>());
    }

    public void beforeComputeDamage()
    {
        List<passiveInformation> tempPassive = matchType("beforeComputeDamage");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    /// <summary>
    /// When both objects are tagged monster, the defender's monsterIconUI is the target because it
    /// is assigned last.
    /// </summary>
    public void beforeHPm(GameObject attacker, GameObject defender)//作用于怪物
    {
        atker = attacker;
        defer = defender;
        monsterIconUI monster = new monsterIconUI();
        if (attacker.tag == "monster")
        {
            monster = attacker.GetComponent<monsterIconUI>();
        }
        if (defender.tag == "monster")
        {
            monster = defender.GetComponent<monsterIconUI>();
        }
        List<passiveInformation> tempPassive = matchType("beforeHp-");
        for (int i = tempPassive.Count - 1; i >= 0; i--)
        {
            // Keeps param "1" only for a hero hitting a monster and param "2" only for a monster
            // hitting a hero; all other entries, including empty params, are dropped.
            if (tempPassive[i].eventParam != "1" || attacker.tag != "hero" || defender.tag != "monster")//作用于怪物
            {
                if (tempPassive[i].eventParam != "2" || attacker.tag != "monster" || defender.tag != "hero")
                    tempPassive.Remove(tempPassive[i]);
            }
        }
        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monster);



    }


    /// <summary>
    /// Same target choice and filtering as beforeHPm, applied to the "afterHp-" event.
    /// </summary>
    public void afterHPm(GameObject attacker, GameObject defender)//作用于怪物
    {
        atker = attacker;
        defer = defender;
        monsterIconUI monster = new monsterIconUI();
        if (attacker.tag == "monster")
        {
            monster = attacker.GetComponent<monsterIconUI>();
        }
        if (defender.tag == "monster")
        {
            monster = defender.GetComponent<monsterIconUI>();
        }
        List<passiveInformation> tempPassive = matchType("afterHp-");
        for (int i = tempPassive.Count - 1; i >= 0; i--)
        {
            if (tempPassive[i].eventParam != "1" || attacker.tag != "hero" || defender.tag != "monster")//作用于怪物
            {
                if (tempPassive[i].eventParam != "2" || attacker.tag != "monster" || defender.tag != "hero")
                    tempPassive.Remove(tempPassive[i]);
            }
        }
        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monster);

    }

    /// <summary>
    /// b is true after attacking and false after being attacked; the matching buff kind is ended
    /// before any passive runs.
    /// </summary>
    public void afterAttack(bool b)
    {
        //结束BUFF时机
        if (b)
        {
            buffControl.instance.endBuff(1);//攻击后 僵持
        }
        else
        {
            buffControl.instance.endBuff(2);//被攻击后 固守
        }
        List<passiveInformation> tempPassive = matchType("afterAttack");
        for (int i = tempPassive.Count - 1; i >= 0; i--)
        {
            // Param "1" survives only when b is true and "2" only when b is false; every other
            // entry, including an empty param, is removed.
            if (tempPassive[i].eventParam != "1" || b == false)
            {
                if (tempPassive[i].eventParam != "2" || b == true)
                    tempPassive.Remove(tempPassive[i]);
            }
        }
        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void afterHpp(int v)
    {
        // The amount is stored in value before the "afterHp+" passives run.
        value = v;
        List<passiveInformation> tempPassive = matchType("afterHp+");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }

    public void afterAction(string actionName)
    {
        // Has to be stored before execute, because trigger11 compares against it.
        action = actionName;

        //触发时机
        List<passiveInformation> tempPassive = matchType("afterAction");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void afterUseCard(cardInformation id)
    {

        //结束BUFF时机
        buffControl.instance.endBuff(3);//使用语言牌后
        // Buff kind 3 has already been ended by the time the card is stored and the passives run.
        card = id;
        List<passiveInformation> tempPassive = matchType("afterUseCard");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }

    public void hurtSelf()
    {
        List<passiveInformation> tempPassive = matchType("hurtSelf");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);
    }

    public void petDie()
    {

        List<passiveInformation> tempPassive = matchType("petDie");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }

    public void resistMinus()
    {

        List<passiveInformation> tempPassive = matchType("resistMinus");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }


    public void buffEnd(buffInformation b)
    {
        // The ended buff is stored in buffend before the "buffEnd" passives run.
        buffend = b;
        List<passiveInformation> tempPassive = matchType("buffEnd");

        tempPassive = sequencing(tempPassive);
        execute(tempPassive, monsterInBattle.instance.targetMonster);

    }


}
