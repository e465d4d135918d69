/*
 * Runs the acting pet's turn. A coroutine applies regeneration, then bleed and poison ticks with
 * short pauses, and then either skips the action when stunned or calls petAction; both paths end
 * in petTurnEnd. The acting pet is the static currentPet, which petSkill also reads as the skill
 * user, so it must be set before petTurnStart. petAction chooses between a normal attack and a
 * ready skill by weighted random roll.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class petStage : MonoBehaviour
{
    public static petIconUI currentPet;
    /// <summary>
    /// Roll weight of a normal attack; ready skills add their own weights on top.
    /// </summary>
    private static int attackWeight = 5;
    public static petStage instance;

    private void Awake()
    {
        // Stores the scene instance so petTurnStart can be reached; the coroutine needs a
        // MonoBehaviour to run on.
        instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void petTurnStart()
    {
        StartCoroutine(turnStart());
    }

    private IEnumerator turnStart()
    {
        turnHpPlus();
        // The pauses give the regeneration and damage-over-time popups time to show before the
        // next step.
        yield return new WaitForSeconds(0.4f);
        bleeding();
        // Poison ticks only if the pet survived bleeding.
        if (currentPet.theMonster.currentHP > 0) poison();
        yield return new WaitForSeconds(0.8f);

        if (currentPet != null)
        {
            currentPet.gameObject.GetComponent<passivePControl>().turnBegin();
            var stun = false;
            // Any buff of type "stun" skips the action, but petTurnEnd still runs, so buff
            // durations and cooldowns keep counting down.
            for (var i = 0; i < currentPet.gameObject.GetComponent<buffPControl>().buffAll.Count; i++)
            {
                if (currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].type != "stun") continue;
                stun = true;
                break;
            }

            if (stun)
                petTurnEnd();
            else
                petAction();
        }
    }

    /// <summary>
    /// Regenerates currentTurnHP, capped at basicHP. Zero returns at once with no popup. The popup
    /// shows the full amount even when the cap limits the gain.
    /// </summary>
    public static void turnHpPlus()
    {
        var dui = new damageUI();
        dui.colorType = 2;
        var turnHP = currentPet.theMonster.currentTurnHP;
        if (turnHP == 0) return;
        var currentHP = currentPet.theMonster.currentHP;
        currentPet.theMonster.currentHP += turnHP;
        if (currentPet.theMonster.currentHP > currentPet.theMonster.basicHP)
            currentPet.theMonster.currentHP = currentPet.theMonster.basicHP;
        currentPet.gameObject.GetComponent<passivePControl>().changeHp(currentHP,
            currentPet.theMonster.currentHP,
            currentPet.theMonster.basicHP);
        dui.position.Add(currentPet.gameObject.transform.localPosition +
                       currentPet.gameObject.transform.parent.localPosition);
        dui.damage.Add(turnHP);
        dui.type.Add(1);
        BattleUIcontrol.instance.damageUIList.Add(dui);
    }

    /// <summary>
    /// Only the first "blood" buff counts, and its attrValue is dealt each turn unchanged. The
    /// popup is queued before the shield step, so it shows the full amount even when the shield
    /// absorbs part.
    /// </summary>
    public static void bleeding()
    {
        var attrValue = 0;
        var hasBlood = false;
        for (var i = 0; i < currentPet.gameObject.GetComponent<buffPControl>().buffAll.Count; i++)
        {
            if (currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].type != "blood") continue;
            hasBlood = true;
            attrValue = currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].attrValue;
            break;
        }

        if (hasBlood)
        {
            var dui = new damageUI();
            var currentHP = 0;
            currentHP = currentPet.theMonster.currentHP;
            dui.position.Add(currentPet.gameObject.transform.localPosition +
                           currentPet.gameObject.transform.parent.localPosition);
            dui.damage.Add(attrValue);
            dui.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(dui);
            if (currentPet.theMonster.shield <= attrValue)
            {
                attrValue -= currentPet.theMonster.shield;
                currentPet.theMonster.shield = 0;
                currentPet.theMonster.currentHP -= attrValue;
                currentPet.gameObject.GetComponent<passivePControl>().changeHp(currentHP,
                    currentPet.theMonster.currentHP,
                    currentPet.theMonster.basicHP);
            }
            else
            {
                currentPet.theMonster.shield -= attrValue;
            }

            if (currentPet.theMonster.currentHP <= 0) petControl.instance.petDie(currentPet.gameObject);
        }
    }

    /// <summary>
    /// Uses the first "poison" buff and lowers its attrValue by 1 after reading it. A poison of 3
    /// deals 3, then 2, then 1 on later turns. Shield and death handling match bleeding.
    /// </summary>
    public static void poison()
    {
        var attrValue = 0;
        var hasBlood = false;
        for (var i = 0; i < currentPet.gameObject.GetComponent<buffPControl>().buffAll.Count; i++)
        {
            if (currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].type != "poison") continue;
            hasBlood = true;
            attrValue = currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].attrValue;
            currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].attrValue -= 1;
            break;
        }

        if (hasBlood)
        {
            var dui = new damageUI();
            var currentHP = 0;
            currentHP = currentPet.theMonster.currentHP;
            dui.position.Add(currentPet.gameObject.transform.localPosition +
                           currentPet.gameObject.transform.parent.localPosition);
            dui.damage.Add(attrValue);
            dui.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(dui);
            if (currentPet.theMonster.shield <= attrValue)
            {
                attrValue -= currentPet.theMonster.shield;
                currentPet.theMonster.shield = 0;
                currentPet.theMonster.currentHP -= attrValue;
                currentPet.gameObject.GetComponent<passivePControl>().changeHp(currentHP,
                    currentPet.theMonster.currentHP,
                    currentPet.theMonster.basicHP);
            }
            else
            {
                currentPet.theMonster.shield -= attrValue;
            }

            if (currentPet.theMonster.currentHP <= 0) petControl.instance.petDie(currentPet.gameObject);
        }
    }

    /// <summary>
    /// Picks the pet's action. Skills with cold2 of 0 join the pool and add their weight to
    /// attackWeight, one roll decides, and the chosen skill's effects run in listed order.
    /// </summary>
    public static void petAction()
    {
        var theMonster = currentPet.theMonster;
        var position = currentPet.gameObject.transform.localPosition +
                   currentPet.gameObject.transform.parent.localPosition;
        currentPet.gameObject.GetComponent<RectTransform>().DOShakeScale(0.1f, 1.0f, 0, 0f);
        var weight = attackWeight;
        var ifAttack = true;
        if (theMonster.skillList.Count > 0) //技能list大于0
        {
            var tempSkillList = new System.Collections.Generic.List<mSkill>();
            for (var i = 0; i < theMonster.skillList.Count; i++)
                if (theMonster.skillList[i].cold2 == 0)
                {
                    weight += theMonster.skillList[i].weight;
                    tempSkillList.Add(theMonster.skillList[i]);
                }

            if (tempSkillList.Count > 0) //有可用技能
            {
                //排序------------------------------

                for (var i = tempSkillList.Count - 1; i > 0; i--)
                for (var j = 0; j < i; j++)
                    if (tempSkillList[tempSkillList.Count - 1 - j].weight < tempSkillList[tempSkillList.Count - 2 - j].weight)
                    {
                        // The bubble passes above sort the pool by ascending weight. Swaps store
                        // new mSkill copies, so pool entries are no longer the objects in
                        // skillList, which is why the cooldown is later set by matching ID.
                        var tempSkill = new mSkill(tempSkillList[tempSkillList.Count - 2 - j]);
                        tempSkillList[tempSkillList.Count - 2 - j] = new mSkill(tempSkillList[tempSkillList.Count - 1 - j]);
                        tempSkillList[tempSkillList.Count - 1 - j] = new mSkill(tempSkill);
                    }

                // Example: attackWeight 5 and ready skills of weight 3 and 7 give a roll in 0–14.
                // A roll of 0–4 attacks, 5–7 picks the weight-3 skill, and 8–14 picks the weight-7
                // skill.
                var skillTriggerNum = Random.Range(0, weight);


                if (skillTriggerNum < attackWeight) //普攻
                {
                    ifAttack = true;
                }
                else //技能
                {
                    skillTriggerNum -= attackWeight;
                    for (var i = 0; i < tempSkillList.Count; i++)
                        if (skillTriggerNum < tempSkillList[i].weight)
                        {
                            ifAttack = false;

                            BattleUIcontrol.instance.showMSkillName(position, tempSkillList[i].name);
                            var effectList = tempSkillList[i].effectList.Split(',');
                            foreach (var effectID in effectList)
                            {
                                petSkill.skillEffectExecute(effectID);
                                // If currentPet became null during an effect, the method returns
                                // at once. The remaining effects, the cooldown and petTurnEnd are
                                // skipped.
                                if (currentPet == null) return;
                            }

                            for (var j = 0; j < theMonster.skillList.Count; j++)
                                if (tempSkillList[i].ID == theMonster.skillList[j].ID)
                                {
                                    // Starts the used skill's cooldown at its full cold and
                                    // updates the icon. The goto leaves both loops with ifAttack
                                    // false.
                                    theMonster.skillList[j].cold2 = theMonster.skillList[j].cold;
                                    currentPet.skillCold(theMonster.skillList[j].ID, theMonster.skillList[j].cold);
                                    goto nextTurnP;
                                }

                            // Reached only when no skillList entry has the chosen skill's ID.
                            break;
                        }
                        else
                        {
                            skillTriggerNum -= tempSkillList[i].weight;
                        }
                }
            }
        }

        nextTurnP:

        if (ifAttack)
        {
            BattleUIcontrol.instance.showMSkillName(position, "普攻");
            // A normal attack hits monsterInBattle's target with no bonus damage.
            petSkill.attack(currentPet, 1, 0, "particle/攻击伤害");
        }

        if (currentPet == null) return;


        petTurnEnd();
    }

    /// <summary>
    /// Ticks buff durations and lowers every positive cooldown by 1. A skill put on cooldown this
    /// turn is lowered here too, so cold 3 becomes 2 before the next turn.
    /// </summary>
    public static void petTurnEnd()
    {
        currentPet.gameObject.GetComponent<buffPControl>().buffDurationMinus();
        for (var i = 0; i < currentPet.theMonster.skillList.Count; i++)
            if (currentPet.theMonster.skillList[i].cold2 > 0)
            {
                currentPet.theMonster.skillList[i].cold2 -= 1;
                currentPet.skillCold(currentPet.theMonster.skillList[i].ID, currentPet.theMonster.skillList[i].cold2);
            }

        currentPet.gameObject.GetComponent<passivePControl>().turnEnd();
    }
}
