/*
 * Runs the passive effects held by a pet's game object when battle events happen. Each event
 * method picks the passives whose eventType matches its event name, may drop some by their
 * eventParam, orders the rest by priority and hands them to execute. Execute looks up each
 * comma-separated effect ID among the loaded monster-skill effects, checks its condition and
 * applies it against a monster. buffPControl adds and removes entries in passiveList as buffs come
 * and go, and afterAttack and afterUseCard end buffs before their passives are chosen. Most events
 * aim at monsterInBattle.instance.targetMonster, while afterDodge, afterCrit and afterHPm take the
 * monster from the objects passed in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class passivePControl : MonoBehaviour
{
    /// <summary>
    /// Passives this object holds. The event methods only read it through matchType, while
    /// buffPControl.addBuff and removeBuff add and remove entries.
    /// </summary>
    public List<passiveInformation> passiveList = new List<passiveInformation>();

    /// <summary>
    /// Static, so one flag is shared by every passivePControl. Execute resets it to true before
    /// each effect and then overwrites it with the condition result.
    /// </summary>
    public static bool trigger = true;

    public bool mDie = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Returns a new list of the passives whose eventType equals type, in passiveList order, so
    /// later filtering and reordering leave passiveList untouched. An empty result means nothing
    /// runs for the event.
    /// </summary>
    public List<passiveInformation> matchType(string type)
    {
        List<passiveInformation> tempPassiveList = new List<passiveInformation>();
        for (int i = 0; i < passiveList.Count; i++)
        {
            if (passiveList[i].eventType == type)
            {
                tempPassiveList.Add(passiveList[i]);
            }
        }
        return tempPassiveList;
    }

    /// <summary>
    /// Bubble sort working from the end of the list toward index 0, moving higher priority first.
    /// Only a strictly greater priority swaps, so ties keep their matchType order. With priorities
    /// [1,3,2], the first pass moves 3 ahead of 1, giving [3,1,2], and the second pass moves 2
    /// ahead of 1, giving [3,2,1]. The list passed in is reordered in place and also returned.
    /// </summary>
    public List<passiveInformation> sequencing(List<passiveInformation> tempPassiveList)
    {
        //对技能权重排序,i为需要测试的数量
        for (int i = tempPassiveList.Count - 1; i > 0; i--)
        {
            //进行 i 次 的比较
            for (int j = 0; j < i; j++)
            {
                //第一个数值越大越往靠前（向0的方向靠进）
                if (tempPassiveList[tempPassiveList.Count - 1 - j].priority > tempPassiveList[tempPassiveList.Count - 2 - j].priority)
                {
                    // Swapped entries are replaced with new passiveInformation objects built from
                    // the old ones, so the sorted list may not hold the same objects as
                    // passiveList.
                    passiveInformation temppassive = new passiveInformation(tempPassiveList[tempPassiveList.Count - 2 - j]);
                    tempPassiveList[tempPassiveList.Count - 2 - j] = new passiveInformation(tempPassiveList[tempPassiveList.Count - 1 - j]);
                    tempPassiveList[tempPassiveList.Count - 1 - j] = new passiveInformation(temppassive);

                }
            }
        }
        return tempPassiveList;
    }

    /// <summary>
    /// Runs each passive in list order, and within a passive each effect ID from its
    /// comma-separated actionEffect in written order, so priority decides which passive acts first.
    /// </summary>
    public void execute(List<passiveInformation> tempPassiveList, monsterIconUI monster)
    {
        cardEffectInformation skillEffect = new cardEffectInformation();
        for (int i = 0; i < tempPassiveList.Count; i++)
        {
            string[] passiveAE = tempPassiveList[i].actionEffect.Split(',');
            for (int e = 0; e < passiveAE.Length; e++)
            {
                // Reset for each effect ID so that a failed lookup does not reuse the previous
                // effect.
                skillEffect = new cardEffectInformation();
                // Linear search, where the first loaded effect with a matching ID is used.
                for (int k = 0; k < loadJson.allCardEffect.allMonsterSkill.Count; k++)
                {
                    if (loadJson.allCardEffect.allMonsterSkill[k].ID == passiveAE[e])
                    {
                        skillEffect = loadJson.allCardEffect.allMonsterSkill[k];
                        break;
                    }
                }
                // An effect with an empty ID is logged and skipped instead of run.
                if (skillEffect.ID == "")
                {
                    Debug.Log("skillEffect.ID is Null!");
                    continue;
                }
                trigger = true;
                // Effects with no condition text always fire. Otherwise the condition is judged
                // for this pet against the same monster the effect will act on.
                if (skillEffect.cond != "")
                {
                    trigger = triggerPControl.conditionJudge(skillEffect, gameObject.GetComponent<petIconUI>(), monster);
                }
                if (trigger)
                {
                    petSkill.action(gameObject.GetComponent<petIconUI>(), skillEffect, monster);
                }                
            }
        }
    }

    /// <summary>
    /// Passives with eventType "die", aimed at the battle's current target monster.
    /// </summary>
    public void die()
    {
        List<passiveInformation> tempPassiveList = matchType("die");
        tempPassiveList = tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    /// <summary>
    /// hp1 and hp2 are the HP before and after a change, and hp is the maximum. These are compared
    /// as fractions against eventParam "A,B", where B is a percentage. A=1 keeps the passive only
    /// when HP falls through B: with hp 100 and B 50, a change from 60 to 40 passes since 0.6 &gt;
    /// 0.5 and 0.4 &lt;= 0.5, while 40 to 30 fails. A=2 keeps it when HP rises through B, A=3 keeps
    /// it on any drop, and any other A drops it. Passives with an empty eventParam always stay; a
    /// non-empty one must hold two parsable numbers or Parse throws.
    /// </summary>
    public void changeHp(int hp1, int hp2, int hp)
    {
        List<passiveInformation> tempPassiveList = matchType("changeHp");
        // Walks backward so that removing entry i does not shift entries still to be checked.
        for (int i = tempPassiveList.Count - 1; i >= 0; i--)
        {
            if (tempPassiveList[i].eventParam != "")
            {
                string[] param = tempPassiveList[i].eventParam.Split(',');
                int paramA = int.Parse(param[0]);
                float paramB = float.Parse(param[1]);
                if (paramA == 1)
                {
                    if ((float)hp2 / (float)hp <= paramB / 100f && (float)hp1 / (float)hp > paramB / 100f)
                    {

                    }
                    else
                    {
                        tempPassiveList.Remove(tempPassiveList[i]);
                    }
                }
                else if (paramA == 2)
                {
                    if ((float)hp1 / (float)hp <= paramB / 100f && (float)hp2 / (float)hp > paramB / 100f)
                    {

                    }
                    else
                    {
                        tempPassiveList.Remove(tempPassiveList[i]);
                    }
                }
                else if (paramA == 3)
                {
                    if (hp2 < hp1)
                    {

                    }
                    else
                    {
                        tempPassiveList.Remove(tempPassiveList[i]);
                    }
                }
                else
                {
                    tempPassiveList.Remove(tempPassiveList[i]);
                }
            }
        }
        tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    public void battleBegin()
    {
        List<passiveInformation> tempPassiveList = matchType("battleBegin");
        tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    public void turnBegin()
    {
        List<passiveInformation> tempPassiveList = matchType("turnBegin");
        tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    public void turnEnd()
    {
        List<passiveInformation> tempPassiveList = matchType("turnEnd");
        tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    /// <summary>
    /// The target is the attacker's monsterIconUI, not the battle's current target.
    /// </summary>
    public void afterDodge(GameObject attacker)
    {
        List<passiveInformation> tempPassiveList = matchType("afterDodge");
        tempPassiveList = sequencing(tempPassiveList);

        monsterIconUI targetTheMonster = attacker.GetComponent<monsterIconUI>();

        execute(tempPassiveList, targetTheMonster);
    }

    /// <summary>
    /// The target is the defender's monsterIconUI.
    /// </summary>
    public void afterCrit(GameObject defender)
    {
        List<passiveInformation> tempPassiveList = matchType("afterCrit");
        tempPassiveList = sequencing(tempPassiveList);

        monsterIconUI targetTheMonster = defender.GetComponent<monsterIconUI>();

        execute(tempPassiveList, targetTheMonster);
    }

    public void beforeComputeDamage()
    {
        List<passiveInformation> tempPassiveList = matchType("beforeComputeDamage");
        tempPassiveList = sequencing(tempPassiveList);

       
        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    /// <summary>
    /// Keeps passives with eventParam "1" when hero is true and "2" when it is false. Every other
    /// passive of this event is removed.
    /// </summary>
    public void beforeHPm(bool hero)
    {
        List<passiveInformation> tempPassiveList = matchType("beforeHp-");
        for (int i = tempPassiveList.Count - 1; i >= 0; i--)
        {
            if (tempPassiveList[i].eventParam == "1" && hero)
            { }
            else if (tempPassiveList[i].eventParam == "2" && !hero)
            { }
            else
            {
                tempPassiveList.Remove(tempPassiveList[i]);
            }
        }
        tempPassiveList = sequencing(tempPassiveList);
       

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    public void afterHPm(GameObject attacker, GameObject defender)
    {

        monsterIconUI targetTheMonster = new monsterIconUI();
        // The defender is checked after the attacker, so when both are tagged "monster" the
        // defender's component becomes the target.
        if (attacker.tag == "monster")
        {
            targetTheMonster = attacker.GetComponent<monsterIconUI>();
        }
        if (defender.tag == "monster")
        {
            targetTheMonster = defender.GetComponent<monsterIconUI>();
        }

        List<passiveInformation> tempPassiveList = matchType("afterHp-");
        // Keeps "1" passives only when a pet hit a monster and "2" passives only when a monster
        // hit a pet, judged by the two objects' tags.
        for (int i = tempPassiveList.Count - 1; i >= 0; i--)
        {
            if (tempPassiveList[i].eventParam == "1" && attacker.tag == "pet" && defender.tag == "monster")
            { }
            else if (tempPassiveList[i].eventParam == "2" && attacker.tag == "monster" && defender.tag == "pet")
            { }
            else
            {
                tempPassiveList.Remove(tempPassiveList[i]);
            }
        }
        tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, targetTheMonster);
    }

    /// <summary>
    /// Buffs are ended before the passives are chosen, so a passive that a buff granted is already
    /// gone from passiveList if that buff expires here. endBuff gets 1 when hero is true and 2
    /// otherwise.
    /// </summary>
    public void afterAttack(bool hero)
    {
        //攻击后移出buff
        if (hero)
        {
            gameObject.GetComponent<buffPControl>().endBuff(1);
        }
        else
        {
            gameObject.GetComponent<buffPControl>().endBuff(2);
        }

        List<passiveInformation> tempPassiveList = matchType("afterAttack");
        for (int i = tempPassiveList.Count - 1; i >= 0; i--)
        {
            if (tempPassiveList[i].eventParam == "1" && hero)
            { }
            else if (tempPassiveList[i].eventParam == "2" && !hero)
            { }
            else
            {
                tempPassiveList.Remove(tempPassiveList[i]);
            }
        }
        tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }

    /// <summary>
    /// Ends buffs of end type 3 before choosing passives, for the same reason as afterAttack.
    /// </summary>
    public void afterUseCard()
    {
        //使用卡牌后移出buff
        gameObject.GetComponent<buffPControl>().endBuff(3);

        List<passiveInformation> tempPassiveList = matchType("afterUseCard");
        tempPassiveList = sequencing(tempPassiveList);

        execute(tempPassiveList, monsterInBattle.instance.targetMonster);
    }
}
