/*
 * Runs a card effect by ID. effectExecute looks the effect up in the loaded effect table, decides
 * whether it fires, and passes it to action, which picks one effectAction method from the effect's
 * actionType string. The static trigger flag is shared state: it is reset on each call and then
 * set by the condition check. Passive hooks on the hero icon run around this, with
 * beforeCardEffect before the fire check and afterAction only once an action has run against a
 * target.
 */
using UnityEngine;
public class effectExecuteStage : MonoBehaviour
{
    /// <summary>
    /// Whether the current effect fires. effectExecute sets it to true on every call and replaces
    /// it with the condition result only when the effect has a condition, so no value carries over
    /// from earlier calls.
    /// </summary>
    public static bool trigger = true;//是否发动
    void Start()
    {
        
        
    }

    // Update is called once per frame
    void Update()
    {
       
       
    }


    /// <summary>
    /// Expects loadJson.allCardEffect to be loaded already. The target is read from
    /// monsterInBattle.instance.targetMonster, not passed in.
    /// </summary>
    public static void effectExecute(string effectID)//卡牌主效果
    {
        cardEffectInformation cardEffect = new cardEffectInformation();//新建卡牌效果
        // Linear scan that keeps the first entry whose ID matches. If nothing matches, the fresh
        // object from the line above is used. The check below only logs, so execution goes on.
        for (int i = 0;i < loadJson.allCardEffect.allEffectInformation.Count;i++)
        {
            if (loadJson.allCardEffect.allEffectInformation[i].ID == effectID)
            {
                cardEffect = loadJson.allCardEffect.allEffectInformation[i];
                break;
            }
        }
        if (cardEffect.ID=="")
            Debug.Log("cardEffect.ID is Null!");

        // Reset before the condition, so an effect with no condition always fires, whatever the
        // previous effect left here.
        trigger = true;
        if (cardEffect.cond != "")//不是没有触发方式
        {
            // The condition is judged against the current target monster, which may be null at
            // this point. The null check comes later.
            trigger=triggerControl.conditionJudge(cardEffect, monsterInBattle.instance.targetMonster);
        }
        
        
        // Called before the fire check, so passives see every effect looked up here, including
        // ones whose condition fails. trigger is read only after this returns.
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().beforeCardEffect(cardEffect);
        if (!trigger)
            return;
        // With no target monster nothing runs, not even effects such as heal or drawcard that
        // never receive the monster. afterAction is skipped too.
        if (monsterInBattle.instance.targetMonster != null)//非空且能发动
        {
            action(cardEffect, monsterInBattle.instance.targetMonster);//行为
            // Passives receive only the action type string, not the whole effect, after the action
            // finishes.
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterAction(cardEffect.actionType);
        }
    }


    //行为
    public static void action(cardEffectInformation cardEffect,monsterIconUI monster)
    {
        // The string must match a case exactly, in the lower case written here. Any other value
        // falls through the switch and does nothing. Only some actions receive the target monster;
        // the rest use the effect data or state held elsewhere.
        string actionID = cardEffect.actionType;
        switch (actionID)
        {
            case "attack":
                effectAction.attack(cardEffect,monster);
                break;
            case "truedamage":
                effectAction.truedamage(cardEffect, monster);
                break;
            case "heal":
                effectAction.heal(cardEffect);
                break;
            case "addhp":
                effectAction.addhp(cardEffect);
                break;
            case "addbuff":
                effectAction.addbuff(cardEffect,monster);
                break;
            case "removebuff":
                effectAction.removebuff(cardEffect);
                break;
            case "addpassive":
                // addpassive gets only the effect's target and its first parameter, not the whole
                // effect.
                effectAction.addpassive(cardEffect.target, cardEffect.effectParam1);
                break;
            case "drawcard":
                effectAction.drawcard(cardEffect);
                break;
            case "addwhitecard":
                effectAction.addwhitecard(cardEffect);
                break;
             case "addcard":
                effectAction.addcard(cardEffect);
                break;
            case "addwordcard":
                effectAction.addwordcard(cardEffect);
                break;
            case "consumecard":
                effectAction.consumecard(cardEffect);
                break;
            case "discard":
                effectAction.discard(cardEffect);
                break;
            case "changeattr":
                effectAction.changeattr(cardEffect, monster);
                break;
            case "doubleatk":
                effectAction.doubleatk();
                break;
            case "increasedamage":
                effectAction.increasedamage(cardEffect);
                break;
            case "decreasedamage":
                effectAction.decreasedamage(cardEffect);
                break;
            case "ignoredefence":
                effectAction.ignoredefence();
                break;
            case "hurtself":
                effectAction.hurtself(cardEffect);
                break;
            case "suckblood":
                effectAction.suckblood();
                break;
            case "bleedingdebuff":
                effectAction.bleedingdebuff(cardEffect,monster);
                break;
            case "doublebleeding":
                effectAction.doublebleeding();
                break;
            case "bleedingheal":
                effectAction.bleedingheal(cardEffect);
                break;
            case "bleedingburst":
                effectAction.bleedingburst(cardEffect);
                break;
            case "xenergy":
                effectAction.xenergy(cardEffect);
                break;
            case "energydamage":
                effectAction.energydamage(cardEffect);
                break;
             case "copyself"://复制自身
                effectAction.copyself();
                break;
            case "lessconsumption"://减少费用
                effectAction.lessconsumption(cardEffect);
                break;
            // This case string ends in a minus sign and maps to tempconsumptionm.
            case "tempconsumption-"://减少费用
                effectAction.tempconsumptionm(cardEffect);
                break;
            case "energybuffatk"://改变energy加成攻击力
                effectAction.energybuffatk(cardEffect);
                break;
            case "disableeffect"://禁用英雄的某项游戏
                effectAction.disableeffect();
                break;
            case "disablecard"://禁用下一张相同卡片
                effectAction.disablecard();
                break;
            case "losthpdamage":
                effectAction.losthpdamage(cardEffect,monster);
                break;
            case "cardlevelup":
                effectAction.cardlevelup(cardEffect);
                break;
            case "copycard":
                effectAction.copycard(cardEffect);
                break;
            case "findcard":
                effectAction.findcard(cardEffect);
                break;
            case "dispersedebuff"://驱散负面效果
                effectAction.dispersedebuff(cardEffect);
                break;
            case "addshield"://增加盾
                effectAction.addshield(cardEffect);
                break;
            case "turntoconsume"://变为消耗
                effectAction.turntoconsume();
                break;
            case "choosecard"://选择卡牌
                effectAction.choosecard(cardEffect);
                break;
            case "turntoreturn"://变为召回
                effectAction.turntoreturn();
                break;
            case "addgoldcard"://变为金
                effectAction.addgoldcard(cardEffect);
                break;
            case "goldaward":
                effectAction.goldaward(cardEffect);
                break;
            case "summonpet":
                effectAction.summonpet(cardEffect);
                break;
            case "petchangeattr":
                effectAction.petchangeattr(cardEffect);
                break;
            case "attackorder":
                effectAction.attackorder(cardEffect);
                break;
            case "petaddpassive":
                effectAction.petaddpassive(cardEffect);
                break;
            case "petskillcold":
                effectAction.petskillcold(cardEffect);
                break;
            case "buffdurationplus":
                effectAction.buffdurationplus(cardEffect);
                break;
            case "doublebuffeffect":
                effectAction.doublebuffeffect(cardEffect);
                break;
            case "bearburst":
                effectAction.bearburst(cardEffect);
                break;
            case "buffsumdamage":
                effectAction.buffsumdamage(cardEffect, monster);
                break;
            case "petaddskill"://宠物添加技能
                effectAction.petaddskill(cardEffect);
                break;
            case "buffnotdispel"://免驱
                effectAction.buffnotdispel();
                break;
            case "buffeffectforever":
                effectAction.buffeffectforever(cardEffect);
                break;
             case "healdamage":
                effectAction.healdamage(cardEffect, monster);
                break;
        }
    }
}
