/*
 * Drives the current monster's turn. monsterTurnStart starts a coroutine that applies per-turn
 * healing, then bleed and poison damage, pausing between steps for the display. It then runs
 * turn-begin passives and either skips to monsterTurnEnd when the monster has a stun buff or calls
 * monsterAction. monsterAction picks a normal attack or a ready skill by weighted random roll,
 * puts a used skill on cooldown and ends the turn; monsterTurnEnd counts buffs and cooldowns down
 * and runs turn-end passives. All steps work on the static currentMonster and queue damage numbers
 * on BattleUIcontrol.instance.damageUIList.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class monsterStage : MonoBehaviour
{
    /// <summary>
    /// Monster whose turn is being run. Every static method here reads it, and monsterAction stops
    /// early if it becomes null during an effect.
    /// </summary>
    public static monsterIconUI currentMonster;

    /// <summary>
    /// Set in Awake so that monsterTurnStart can be called through the scene's instance.
    /// </summary>
    public static monsterStage instance;

    /// <summary>
    /// Roll weight of a normal attack, added to the weights of all ready skills.
    /// </summary>
    private static int attackWeight = 5;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }
    
    void Update()
    {
        
    }

    public void monsterTurnStart()
    {
        StartCoroutine(turnStart());
    }

    /// <summary>
    /// The two waits give the HP changes time to show before turn-begin passives and the action
    /// run.
    /// </summary>
    IEnumerator turnStart()
    {
        //回合开始生命变化
        turnHpPlus();
        yield return new WaitForSeconds(0.4f);

        //撕裂放血
        bleeding();
        //中毒
        if (currentMonster.theMonster.currentHP > 0)
            poison();
        yield return new WaitForSeconds(0.8f);

        //回合开始判定
        if(currentMonster != null)
        {
            // Turn-begin passives run before the stun check, so they fire even on a stunned turn.
            currentMonster.gameObject.GetComponent<passiveMControl>().turnBegin();
            //眩晕
            
            bool stun = false;
            // Any buff of type "stun" skips monsterAction but still runs monsterTurnEnd, so buff
            // durations and cooldowns still count down.
            for(int i = 0; i < currentMonster.gameObject.GetComponent<buffMControl>().buffAll.Count; i++)
            {
                if (currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i].type == "stun")
                {
                    stun = true;
                    break;
                }
            }
            if (stun)
            {
                monsterTurnEnd();
            }
            else
            {
                monsterAction();
            }
        }
    }


    /// <summary>
    /// Adds currentTurnHP to current HP, capped at basicHP, then tells the monster's passives the
    /// before and after HP. The queued number is the full turnHP, not the amount after the cap: at
    /// 95 of 100 with turnHP 10, HP ends at 100 but 10 is shown. A turnHP of 0 returns before
    /// anything changes, and a negative one lowers HP with no death check here.
    /// </summary>
    public static void turnHpPlus()
    {
        damageUI dui = new damageUI();
        dui.colorType = 2;
        int turnHP = currentMonster.theMonster.currentTurnHP;
        if (turnHP == 0)
            return;
        int currentHP = currentMonster.theMonster.currentHP;
        currentMonster.theMonster.currentHP += turnHP;
        if (currentMonster.theMonster.currentHP > currentMonster.theMonster.basicHP)
        {
            currentMonster.theMonster.currentHP = currentMonster.theMonster.basicHP;
        }
        currentMonster.gameObject.GetComponent<passiveMControl>().changeHp(currentHP, currentMonster.theMonster.currentHP, currentMonster.theMonster.basicHP);
        dui.position.Add(currentMonster.gameObject.transform.localPosition + currentMonster.gameObject.transform.parent.localPosition);
        dui.damage.Add(turnHP);
        dui.type.Add(1);
        BattleUIcontrol.instance.damageUIList.Add(dui);
    }

    /// <summary>
    /// Deals the value of the first "blood" buff each turn without lowering that value. The full
    /// amount is queued for display before the shield takes its part.
    /// </summary>
    public static void bleeding()
    {
        int attrValue = 0;
        bool hasBlood = false;
        for (int i = 0; i < currentMonster.gameObject.GetComponent<buffMControl>().buffAll.Count; i++)
        {
            if (currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i].type == "blood")
            {
                hasBlood = true;
                attrValue = currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i].attrValue;
                break;
            }
        }
        if (hasBlood)
        {
            damageUI dui = new damageUI();
            int currentHP = 0;
            currentHP = currentMonster.theMonster.currentHP;
            dui.position.Add(currentMonster.gameObject.transform.localPosition + currentMonster.gameObject.transform.parent.localPosition);
            dui.damage.Add(attrValue);
            dui.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(dui);
            // Shield absorbs first: shield 3 against bleed 5 empties the shield and takes 2 HP,
            // which fires changeHp. A larger shield only shrinks, leaving HP untouched and
            // changeHp unfired.
            if (currentMonster.theMonster.shield <= attrValue)
            {
                attrValue -= currentMonster.theMonster.shield;
                currentMonster.theMonster.shield = 0;
                currentMonster.theMonster.currentHP -= attrValue;

                currentMonster.gameObject.GetComponent<passiveMControl>().changeHp(currentHP, currentMonster.theMonster.currentHP, currentMonster.theMonster.basicHP);
            }
            else
                currentMonster.theMonster.shield -= attrValue;

            // Death is checked even when only the shield was hit.
            if (currentMonster.theMonster.currentHP <= 0)
            {
                monsterInBattle.instance.monsterDie(currentMonster.gameObject);
            }
        }
    }

    /// <summary>
    /// Same flow as bleeding, applied to the first "poison" buff. The difference is that the buff's
    /// value drops by one per tick, so poison 3 deals 3, then 2, then 1 over three turns; addPoison
    /// sets its duration to the same amount.
    /// </summary>
    public static void poison()
    {
        int attrValue = 0;
        bool hasBlood = false;
        for (int i = 0; i < currentMonster.gameObject.GetComponent<buffMControl>().buffAll.Count; i++)
        {
            if (currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i].type == "poison")
            {
                hasBlood = true;
                attrValue = currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i].attrValue;
                currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i].attrValue--;
                break;
            }
        }
        if (hasBlood)
        {
            damageUI dui = new damageUI();
            int currentHP = 0;
            currentHP = currentMonster.theMonster.currentHP;
            dui.position.Add(currentMonster.gameObject.transform.localPosition + currentMonster.gameObject.transform.parent.localPosition);
            dui.damage.Add(attrValue);
            dui.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(dui);
            if (currentMonster.theMonster.shield <= attrValue)
            {
                attrValue -= currentMonster.theMonster.shield;
                currentMonster.theMonster.shield = 0;
                currentMonster.theMonster.currentHP -= attrValue;

                currentMonster.gameObject.GetComponent<passiveMControl>().changeHp(currentHP, currentMonster.theMonster.currentHP, currentMonster.theMonster.basicHP);
            }
            else
                currentMonster.theMonster.shield -= attrValue;

            if (currentMonster.theMonster.currentHP <= 0)
            {
                monsterInBattle.instance.monsterDie(currentMonster.gameObject);
            }
        }
    }

    /// <summary>
    /// Chooses and performs this turn's action, then ends the turn unless currentMonster became
    /// null.
    /// </summary>
    public static void monsterAction()
    {
        monsterClass theMonster = currentMonster.theMonster;
        Vector3 position = (currentMonster.gameObject.transform.localPosition + currentMonster.gameObject.transform.parent.localPosition);
        //动画
        currentMonster.gameObject.GetComponent<RectTransform>().DOShakeScale(0.1f, 1f, 0, 0f);

        int weight = attackWeight;
        bool attack = true;
        // Only skills with cold2 at 0 are ready and join the roll. With none ready, the monster
        // uses a normal attack.
        if (theMonster.skillList.Count > 0)
        {
            List<mSkill> tempSkillList = new List<mSkill>();
            for (int i = 0; i < theMonster.skillList.Count; i++)
            {
                if (theMonster.skillList[i].cold2 == 0)
                {
                    weight += theMonster.skillList[i].weight;
                    tempSkillList.Add(theMonster.skillList[i]);
                }
            }
            if (tempSkillList.Count > 0)
            {
                //对权重进行排序,i为需要测试的数量
                for (int i = tempSkillList.Count - 1; i > 0; i--)
                {
                    //进行 i 次 的比较
                    for (int j = 0; j < i; j++)
                    {
                        // Sorts ready skills by ascending weight, using a strict comparison so
                        // equal weights keep their order.
                        if (tempSkillList[tempSkillList.Count - 1 - j].weight < tempSkillList[tempSkillList.Count - 2 - j].weight)
                        {
                            // Swaps build new mSkill objects, which is why the cooldown below is
                            // written to theMonster.skillList by ID rather than to the sorted
                            // entry.
                            mSkill tempSkill = new mSkill(tempSkillList[tempSkillList.Count - 2 - j]);
                            tempSkillList[tempSkillList.Count - 2 - j] = new mSkill(tempSkillList[tempSkillList.Count - 1 - j]);
                            tempSkillList[tempSkillList.Count - 1 - j] = new mSkill(tempSkill);
                        }
                    }
                }

                //技能执行
                //随机数，决定是否执行技能
                int skillTriggerNum = Random.Range(0, weight);
                //普通攻击
                if (skillTriggerNum < attackWeight)
                {
                    attack = true;
                }
                else
                {
                    // The roll walks cumulative weights. With attackWeight 5 and ready skills of
                    // weight 2 and 3, the roll is 0 to 9: 0-4 attacks, 5-6 picks the weight-2
                    // skill and 7-9 picks the weight-3 skill. For a roll of 7, it becomes 2, fails
                    // 2 < 2, drops to 0, then passes 0 < 3.
                    skillTriggerNum -= attackWeight;

                    for (int i = 0; i < tempSkillList.Count; i++)
                    {
                        if (skillTriggerNum < tempSkillList[i].weight)
                        {
                            attack = false;
                            BattleUIcontrol.instance.showMSkillName(position, tempSkillList[i].name);

                            string[] effectList = tempSkillList[i].effectList.Split(',');
                            for (int ei = 0; ei < effectList.Length; ei++)
                            {
                                // Effects run in listed order. If one leaves currentMonster null,
                                // the method returns before the cooldown and the turn end.
                                monsterSkill.skillEffectExecute(effectList[ei]);
                                if (currentMonster == null)
                                    return;
                            }

                            //技能进入冷却
                            for (int j = 0; j < theMonster.skillList.Count; j++)
                            {
                                if (tempSkillList[i].ID == theMonster.skillList[j].ID)
                                {
                                    // The cooldown set here is lowered by one in monsterTurnEnd of
                                    // the same turn. A cold of 2 gives 1 after this turn and 0
                                    // after the next, so the skill is ready the turn after that.
                                    theMonster.skillList[j].cold2 = theMonster.skillList[j].cold;
                                    currentMonster.skillCold(theMonster.skillList[j].ID, theMonster.skillList[j].cold);
                                    break;
                                }
                            }

                            break;
                        }

                        skillTriggerNum -= tempSkillList[i].weight;

                    }
                }
            }
        }
        if (attack)
        {
            BattleUIcontrol.instance.showMSkillName(position, "普攻");
            monsterSkill.attack(currentMonster, 3 , 0, "particle/攻击伤害");
        }
        // A normal attack can also clear currentMonster, in which case the turn is not ended here.
        if (currentMonster == null)
        {
            return;
        }
        monsterTurnEnd();
    }
    /// <summary>
    /// Ends the monster's turn: buffs count down, every skill with cooldown left loses one and its
    /// display is updated, then turn-end passives run.
    /// </summary>
    public static void monsterTurnEnd()
    {
        //buff持续时间-1
        currentMonster.gameObject.GetComponent<buffMControl>().buffDurationMinus();
        for (int i = 0; i < currentMonster.theMonster.skillList.Count; i++)
        {
            if (currentMonster.theMonster.skillList[i].cold2 > 0)
            {
                currentMonster.theMonster.skillList[i].cold2--;
                currentMonster.skillCold(currentMonster.theMonster.skillList[i].ID, currentMonster.theMonster.skillList[i].cold2);
            }
        }

        currentMonster.gameObject.GetComponent<passiveMControl>().turnEnd();
    }
}
