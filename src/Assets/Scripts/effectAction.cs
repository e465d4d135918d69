using System;
using System.Collections.Generic;
using DG.Tweening;
using Excel;
using LitJson;
using UnityEngine.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Start and Update are empty, so the component does nothing each frame by itself. All effect logic
/// is reached through the static methods below.
/// </summary>
public class effectAction : MonoBehaviour
{//各种效果的函数，能不能给个统一格式的字符串啊啊啊

    /// <summary>
    /// Written false by attack when a target dodges. Any reader sees the last value written,
    /// whoever wrote it.
    /// </summary>
    public static bool hitbool = true;//命中
    /// <summary>
    /// Holds the result of the latest crit roll in attack or heal. It is written before
    /// afterComputeCrit runs and read just after, so that hook sees the roll and can overrule it.
    /// </summary>
    public static bool critbool = false;//暴击
    /// <summary>
    /// Crit multiplier applied to both the hero's attack and the card's flat bonus. With the
    /// default 2, ATK 10 and a bonus of 5 give 30 before defense.
    /// </summary>
    public static float critDamage = 2f;//暴击系数
    /// <summary>
    /// Defense of the monster currently being hit in attack. It is static so code running between
    /// its read and its use, such as ignoredefence setting it to 0, changes the outcome of that
    /// hit.
    /// </summary>
    public static int def = 0;
    /// <summary>
    /// Shared working amount for the current damage or heal. Callers set it before calling helpers
    /// that read it (addhpHero, suckblood), and code run from passive hooks can change it
    /// (increasedamage). Display entries store it truncated to int.
    /// </summary>
    public static float damage = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    //普通攻击
    public static void attack(cardEffectInformation cardEffect,monsterIconUI monster)
    {
        //攻击目标，单体1，群体2，随机3
        List<monsterIconUI> targetList=new List<monsterIconUI>();
        // Target codes: 1 is the clicked monster, 2 is every monster, 3 is one random monster. Any
        // other code leaves the list empty, so no target is processed but the batch, the
        // suck-blood step and afterAttack still run.
        int target = cardEffect.target;
        switch (target)
        {
            case 1:
                targetList.Add(monster);
                break;
            case 2:
                // Copies the list so the loop works over a snapshot of the monsters present when
                // the effect started, even though monsterDie is called inside the loop.
                targetList= new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 3:
                // The int overload of Random.Range excludes its upper bound, so the index falls
                // inside the list whenever the list is non-empty.
                int random = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                targetList.Add(monsterInBattle.instance.monsterIconList[random]);
                break;
        }
        // One damageUI collects the entries for every target of this effect, so all of its hits
        // display as one batch.
        damageUI damageui = new damageUI();
        for (int i = 0; i < targetList.Count; i++)
        {
            //怪物控制
            monsterClass target_monster = targetList[i].theMonster;
            GameObject herogameObject = heroIconUI.instance.heroIcon;
            GameObject mgameObject =targetList[i].gameObject;

            //命中判断，闪避
            int outHit =(hero.theHero.currentHIT - target_monster.currentDODGE);
			if (UnityEngine.Random.Range(0f, 100f) > outHit)
            {//被闪避
                hitbool = false;
                // The dodge branch only runs the monster's afterDodge hook and records one display
                // entry. It skips crit, damage, shields, thorns and the death check.
                mgameObject.GetComponent<passiveMControl>().afterDodge();
                damageui.position.Add(targetList[i].gameObject.transform.localPosition + targetList[i].gameObject.transform.parent.localPosition);//获取伤害定位
                damageui.damage.Add((int)damage);//获取伤害数值
                damageui.type.Add(3);//获取伤害类型  1黑色伤害 2红色暴击伤害3绿色闪避
                damageui.effectList.Add("particle/闪避");//获取特效

            }
            else
            {//可能是暴击的命中判断
              //暴击判断
				float crit = 1;
				// A crit happens when the roll is at or below the hero's CRIT value, so CRIT 25
				// gives about a 25% chance.
				if ((UnityEngine.Random.Range(0f, 100f) > hero.theHero.currentCRIT))
                {//未暴击
                    critbool = false;
                }
                else 
                {//触发暴击
                    critbool = true;
                }
                // Runs after critbool is set and before it is read, so a hero passive can force or
                // cancel the crit for this target.
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterComputeCrit();
                if (critbool)//主角暴击被动
                {//暴击
                    crit = critDamage;
                    // afterCrit receives the hero object and the struck monster's object.
                    heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterCrit(herogameObject, mgameObject);
                }
                else
                {
                    crit = 1f;
                }
                //获取目标防御力
                def= target_monster.currentDEF;

                //主角伤害结算前被动


                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().beforeComputeDamage();//加主角伤害

                
                //造成伤害//判断敌方是否有护盾
                if (cardEffect.effectParam2 == ""|| cardEffect.effectParam2 == "0")
                {

                    // With param2 empty or "0", defense applies and the result is floored at 1:
                    // ATK*crit - def + param1*crit. For example, ATK 10, crit 2, def 3 and param1
                    // "5" give 20 - 3 + 10 = 27. With def 40 the result drops below 1 and becomes
                    // 1.
                    damage = (hero.theHero.currentATK * crit) - def +Convert.ToSingle(cardEffect.effectParam1)* crit; 
                    if(damage <= 1)
                    {
                        damage = 1;
                    }                    
                }
                // With param2 "1", defense is ignored and no floor is applied. ATK 10, no crit and
                // param1 "5" give 15.
                if (cardEffect.effectParam2 == "1")
                {
                    damage = (hero.theHero.currentATK * crit) + Convert.ToSingle(cardEffect.effectParam1) * crit;
                }
                // Both pre-damage hooks run after the amount is computed and before shields or HP
                // change. A hook that alters damage, for example through increasedamage, changes
                // both what is dealt and what is displayed.
                herogameObject.GetComponent<passiveControl>().beforeHPm(herogameObject, mgameObject);//主角造成伤害前怪物存活状态下的被动
                mgameObject.GetComponent<passiveMControl>().beforeHPm(false);//怪物在受到伤害前的被动
                
                // Monster entries use the icon's local position plus its parent's local position.
                // Hero entries elsewhere use only the hero icon's own local position.
                damageui.position.Add(targetList[i].gameObject.transform.localPosition + targetList[i].gameObject.transform.parent.localPosition);//获取伤害定位
                
                // The shown number is the full amount before shield absorption, truncated to int.
                damageui.damage.Add((int)damage);//获取伤害数值
                if (critbool)
                {
                    damageui.type.Add(2);//获取伤害类型  1黑色伤害 2红色暴击伤害
                }
                else
                {
                    damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色暴击伤害
                }
                


                // The shield absorbs first. If it is no larger than the damage, it is used up and
                // the rest reaches HP: 27 damage against shield 5 takes 22 HP. Otherwise only the
                // shield shrinks: shield 30 becomes 3 and HP is untouched.
                if (target_monster.shield <= damage)
                {
                    // An empty particle on the card falls back to the default hit effect path.
                    if (cardEffect.particle == "")
                    {
                        damageui.effectList.Add("particle/攻击伤害");//获取特效
                    }
                    else
                    {
                        damageui.effectList.Add(cardEffect.particle);
                    }
                    // HP before and after are captured so changeHp can react to the exact change.
                    int hpbefore = target_monster.currentHP;
                    damage -= target_monster.shield;
                    target_monster.shield = 0;
                    // The float remainder is truncated when it is subtracted from HP.
                    target_monster.currentHP-= (int)damage;
                    int hpafter = target_monster.currentHP;
                    // The hero's and the monster's after-damage hooks run only when the hit
                    // reached HP. A fully blocked hit skips them.
                    herogameObject.GetComponent<passiveControl>().afterHPm(herogameObject, mgameObject);//主角造成伤害后怪物存活状态下的被动

                    mgameObject.GetComponent<passiveMControl>().afterHPm(herogameObject, mgameObject);//怪物对主角伤害后

                    mgameObject.GetComponent<passiveMControl>().changeHp(hpbefore, hpafter, target_monster.basicHP);


                }
                else
                {
                    // A fully absorbed hit shows the shield-block effect instead of the card's
                    // particle.
                    damageui.effectList.Add("particle/护盾格挡");//获取特效
                    // The shield loses the truncated amount, so 12.7 damage against shield 20
                    // leaves 8.
                    target_monster.shield -= (int)damage;
                }



                // Runs for every non-dodged hit, whether or not the shield blocked it.
                mgameObject.GetComponent<passiveMControl>().afterAttack(false);//怪物受到攻击后，受到其他伤害不生效

                int thorny = 0;
                //荆棘
                thorny = target_monster.currentThorny;
                if (thorny > 0)
                {//有带刺buff
                    int hpbefore = hero.theHero.currentHP;
                    // Thorn entries go into the same damageUI, so one batch can mix hero positions
                    // between monster entries.
                    damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位
                    
                    damageui.damage.Add(thorny);//获取伤害数值
                    damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色暴击伤害
                    if (hero.theHero.shield <= thorny)
                    {
                        damageui.effectList.Add("particle/攻击伤害");//获取特效
                        // For example, thorns 4 against hero shield 1 bring the shield to 0 and
                        // take 3 HP. Against shield 6, the shield drops to 2 instead.
                        thorny -= hero.theHero.shield;
                        hero.theHero.shield = 0;
                        hero.theHero.currentHP -= thorny;
                        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP,hero.theHero.basicHP);
                    }
                    else
                    {
                        damageui.effectList.Add("particle/护盾格挡");//获取特效
                        hero.theHero.shield -= thorny;
                    }
                    // Hero death is checked inside the loop, so the remaining targets are still
                    // processed after heroDie is called.
                    if (hero.theHero.currentHP <= 0)
                    {//主角死亡
                        systemControl.instance.heroDie(targetList[i].gameObject);

                    }
                }
                // The monster's death check comes after thorns, so a monster killed by this hit
                // still reflects thorns first.
                if (target_monster.currentHP <= 0)
                {
                    monsterInBattle.instance.monsterDie(targetList[i].gameObject);
                }
            }
        }
        
        // The batch is queued even if every target dodged or the target list was empty.
        BattleUIcontrol.instance.damageUIList.Add(damageui);
        // A non-empty suckblood entry means suckblood accumulated a heal in damage[0] since the
        // entry was last reset. It is applied once, after all targets.
        if(BattleUIcontrol.instance.suckblood.position.Count>0)
        {//有吸血效果
            int hpbefore = hero.theHero.currentHP;
            // The hero heals by the accumulated amount, capped at basicHP. For example, HP 95 of
            // 100 plus 12 gives 100, while afterHpp still receives the full 12.
            hero.theHero.currentHP += BattleUIcontrol.instance.suckblood.damage[0];
            if (hero.theHero.currentHP > hero.theHero.basicHP)
                hero.theHero.currentHP = hero.theHero.basicHP;
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP, hero.theHero.basicHP);
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp(BattleUIcontrol.instance.suckblood.damage[0]);
            // The heal entry is queued after the damage batch. It is then replaced with a fresh
            // damageUI, so later accumulation starts from empty.
            BattleUIcontrol.instance.damageUIList.Add(BattleUIcontrol.instance.suckblood);
            BattleUIcontrol.instance.suckblood = new damageUI();
        }
        // The hero's afterAttack(true) runs once per effect, after every target and the suck-blood
        // heal.
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterAttack(true);
    }

    //真伤
    public static void truedamage(cardEffectInformation cardEffect, monsterIconUI monster)
    {
        List<monsterIconUI> targetList = new List<monsterIconUI>();
        // Uses the same target codes as attack: 1 clicked, 2 all, 3 random.
        int target = cardEffect.target;
        switch (target)
        {
            case 1:
                targetList.Add(monster);
                break;
            case 2:
                targetList = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 3:
                int i = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                targetList.Add(monsterInBattle.instance.monsterIconList[i]);
                break;
        }
        // Parses param1 with int.Parse, so a non-numeric value throws. The amount goes to trueD,
        // which has no hit roll, crit, defense or thorns.
        trueD(int.Parse(cardEffect.effectParam1), cardEffect, targetList);
    }
    /// <summary>
    /// Shared fixed-damage path for truedamage, xenergy, energydamage, losthpdamage, buffsumdamage
    /// and healdamage. For each target it resets the static damage to da and runs attack's
    /// pre-damage hooks, shield and HP steps and death check. After the loop it applies any
    /// accumulated suck-blood heal and the hero's afterAttack(true).
    /// </summary>
    public static void trueD(int da,cardEffectInformation cardEffect, List<monsterIconUI> targetList)
    {//传入伤害数值
        damageUI damageui = new damageUI();
        for (int i = 0; i < targetList.Count; i++)
        {
            // Reset per target, because a hook run for the previous target may have changed the
            // shared value.
            damage = da;
            //怪物控制
            monsterClass target_monster = targetList[i].theMonster;
            GameObject herogameObject = heroIconUI.instance.heroIcon;
            GameObject mgameObject = targetList[i].gameObject;

            // Hooks run after the reset, so a hook that changes damage affects only the current
            // target.
            herogameObject.GetComponent<passiveControl>().beforeHPm(herogameObject, mgameObject);//主角造成伤害前怪物存活状态下的被动
            mgameObject.GetComponent<passiveMControl>().beforeHPm(false);//怪物在受到伤害前的被动

            damageui.position.Add(targetList[i].gameObject.transform.localPosition + targetList[i].gameObject.transform.parent.localPosition);//获取伤害定位

            damageui.damage.Add((int)damage);//获取伤害数值
            // Always the normal type, because this path never rolls a crit.
            damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色暴击伤害



            // Same absorption rule as attack: da 10 against shield 4 takes 6 HP, and against
            // shield 15 it leaves shield 5.
            if (target_monster.shield <= damage)
            {
                if (cardEffect.particle == "")
                {
                    damageui.effectList.Add("particle/攻击伤害");//获取特效
                }
                else
                {
                    damageui.effectList.Add(cardEffect.particle);
                }
                int hpbefore = target_monster.currentHP;
                damage -= target_monster.shield;
                target_monster.shield = 0;
                target_monster.currentHP -= (int)damage;
                int hpafter = target_monster.currentHP;

                
                herogameObject.GetComponent<passiveControl>().afterHPm(herogameObject, mgameObject);//主角造成伤害后怪物存活状态下的被动
                mgameObject.GetComponent<passiveMControl>().afterHPm(herogameObject, mgameObject);//怪物对主角伤害后
                mgameObject.GetComponent<passiveMControl>().changeHp(hpbefore, hpafter,target_monster.basicHP);


            }
            else
            {
                damageui.effectList.Add("particle/护盾格挡");//获取特效
                target_monster.shield -= (int)damage;
            }




            mgameObject.GetComponent<passiveMControl>().afterAttack(false);//怪物受到攻击后，受到其他伤害不生效

            

            // The death check also runs when the shield blocked everything; HP can only have
            // dropped in the other branch.
            if (target_monster.currentHP <= 0)
            {
                monsterInBattle.instance.monsterDie(targetList[i].gameObject);
            }

        }

        BattleUIcontrol.instance.damageUIList.Add(damageui);

        // Same suck-blood application and reset as in attack, done once after all targets.
        if (BattleUIcontrol.instance.suckblood.position.Count > 0)
        {//有吸血效果
            int hpbefore = hero.theHero.currentHP;
            hero.theHero.currentHP += BattleUIcontrol.instance.suckblood.damage[0];
            if (hero.theHero.currentHP > hero.theHero.basicHP)
                hero.theHero.currentHP = hero.theHero.basicHP;
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP, hero.theHero.basicHP);
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp(BattleUIcontrol.instance.suckblood.damage[0]);
            BattleUIcontrol.instance.damageUIList.Add(BattleUIcontrol.instance.suckblood);
            BattleUIcontrol.instance.suckblood = new damageUI();
        }
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterAttack(true);
    }


    //回血
    public static void heal(cardEffectInformation cardEffect)
    {
        // colorType 2 marks this heal batch; attack and trueD leave colorType at its default.
        damageUI damageui = new damageUI();
        damageui.colorType = 2;
        int hpbefore;
        //主角控制
        //获取主角生命
        //主角生命增减
        //主角生命上限判断

        //判断暴击
        float crit = 1;
        // Same crit roll as attack. On a crit, both the hero's card HP and the flat param1 are
        // multiplied.
        if (UnityEngine.Random.Range(0f, 100f) > hero.theHero.currentCRIT)
        {//未触发暴击
            critbool = false;
        }
        else
        {//暴击
            critbool = true;
        }
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterComputeCrit();
        if (critbool)//主角暴击被动
        {//触发暴击
            crit = critDamage;
            // afterCrit receives monsterInBattle.instance.targetMonster as its second object, even
            // though the heal goes to the hero's side.
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterCrit(heroIconUI.instance.heroIcon, monsterInBattle.instance.targetMonster.gameObject);
        }
        else
        {
            crit = 1f;
        }


        //编号判断单独还是群体
        int target = cardEffect.target;
        // Code 4 heals the hero alone, and code 5 heals the hero and then each pet. Any other code
        // heals nobody but still queues the empty batch.
        switch (target)
        {
            case 4:
                hpbefore = hero.theHero.currentHP;
                // For example, currentCardHP 8, param1 "4" and crit 2 give 8*2 + 4*2 = 24.
                damage = hero.theHero.currentCardHP * crit + Convert.ToSingle(cardEffect.effectParam1) * crit;
                hero.theHero.currentHP += (int)damage;
                // HP is capped at basicHP, but afterHpp and the display use the full uncapped
                // amount.
                if (hero.theHero.currentHP > hero.theHero.basicHP)
                    hero.theHero.currentHP = hero.theHero.basicHP;
                // changeHp gets the real before and after values, so a capped heal reports a
                // smaller change than the displayed number.
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP, hero.theHero.basicHP);
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp((int)damage);
                damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位

                damageui.damage.Add((int)damage);//获取伤害数值
                if (cardEffect.particle == "")
                {
                    damageui.effectList.Add("particle/回血");//获取特效
                }
                else
                {
                    damageui.effectList.Add(cardEffect.particle);
                }
                if (critbool)
                {
                    damageui.type.Add(2);//获取伤害类型  1黑色伤害 2红色
                }
                else
                {
                    damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色
                }
                break;
            case 5:
                //主角回血
                hpbefore = hero.theHero.currentHP;
                damage = hero.theHero.currentCardHP * crit + Convert.ToSingle(cardEffect.effectParam1) * crit;
                hero.theHero.currentHP += (int)damage;
                if (hero.theHero.currentHP > hero.theHero.basicHP)
                    hero.theHero.currentHP = hero.theHero.basicHP;
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP, hero.theHero.basicHP);
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp((int)damage);
                damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位

                damageui.damage.Add((int)damage);//获取伤害数值
                if (cardEffect.particle == "")
                {
                    damageui.effectList.Add("particle/回血");//获取特效
                }
                else
                {
                    damageui.effectList.Add(cardEffect.particle);
                }
                if (critbool)
                {
                    damageui.type.Add(2);//获取伤害类型  1黑色伤害 2红色
                }
                else
                {
                    damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色
                }
                //其他角色回血
                for (int i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    hpbefore = petControl.instance.petIconList[i].theMonster.currentHP;
                    // Recomputed per pet from the same inputs and the single crit roll made above,
                    // so each pet's amount matches the hero's unless those inputs changed
                    // meanwhile.
                    damage = hero.theHero.currentCardHP * crit + Convert.ToSingle(cardEffect.effectParam1) * crit;
                    petControl.instance.petIconList[i].theMonster.currentHP += (int)damage;
                    // Each pet is capped at its own basicHP and notified through
                    // passivePControl.changeHp. Unlike the hero, no afterHpp is called for pets.
                    if (petControl.instance.petIconList[i].theMonster.currentHP > petControl.instance.petIconList[i].theMonster.basicHP)
                        petControl.instance.petIconList[i].theMonster.currentHP = petControl.instance.petIconList[i].theMonster.basicHP;
                    petControl.instance.petIconList[i].gameObject.GetComponent<passivePControl>().changeHp(hpbefore, petControl.instance.petIconList[i].theMonster.currentHP, petControl.instance.petIconList[i].theMonster.basicHP);
                    
                    // Pet entries use the icon's local position plus its parent's, like monster
                    // entries.
                    damageui.position.Add(petControl.instance.petIconList[i].gameObject.transform.localPosition + petControl.instance.petIconList[i].gameObject.transform.parent.localPosition);//获取伤害定位

                    damageui.damage.Add((int)damage);//获取伤害数值
                    if (cardEffect.particle == "")
                    {
                        damageui.effectList.Add("particle/回血");//获取特效
                    }
                    else
                    {
                        damageui.effectList.Add(cardEffect.particle);
                    }
                    if (critbool)
                    {
                        damageui.type.Add(2);//获取伤害类型  1黑色伤害 2红色
                    }
                    else
                    {
                        damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色
                    }
                }
                break;
        }
        BattleUIcontrol.instance.damageUIList.Add(damageui);
    }
    //中药回血
    public static void addhp(cardEffectInformation cardEffect)
    {
        // Flat heal from param1 with no crit roll: code 4 heals the hero through addhpHero, and
        // code 5 heals the hero and each pet.
        int target = cardEffect.target;
        switch (target)
        {
            //增加*点生命
            case 4:
                // addhpHero reads the static damage, so it has to be set before that call.
                damage = Convert.ToSingle(cardEffect.effectParam1);

                addhpHero(cardEffect);
                break;
            //增加全体*点生命
            case 5:
                damage = Convert.ToSingle(cardEffect.effectParam1);
            
                damageUI damageui = new damageUI();
                damageui.colorType = 2;

                // Case 5 repeats addhpHero's hero steps inline so the hero and pet entries share
                // one batch.
                int hpbefore = hero.theHero.currentHP;
                hero.theHero.currentHP += (int)damage;
                if (hero.theHero.currentHP > hero.theHero.basicHP)
                    hero.theHero.currentHP = hero.theHero.basicHP;
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP, hero.theHero.basicHP);
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp((int)damage);
                damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位

                damageui.damage.Add((int)damage);//获取伤害数值
                // This flat heal always uses the normal type, since there is no crit.
                damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色
                if (cardEffect.particle == "")
                {
                    damageui.effectList.Add("particle/回血");//获取特效
                }
                else
                {
                    damageui.effectList.Add(cardEffect.particle);
                }

                for (int i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    hpbefore = petControl.instance.petIconList[i].theMonster.currentHP;
                    // Reset per pet because the same static field is shared with any hooks fired
                    // by the previous changeHp.
                    damage = Convert.ToSingle(cardEffect.effectParam1);
                    petControl.instance.petIconList[i].theMonster.currentHP += (int)damage;
                    if (petControl.instance.petIconList[i].theMonster.currentHP > petControl.instance.petIconList[i].theMonster.basicHP)
                        petControl.instance.petIconList[i].theMonster.currentHP = petControl.instance.petIconList[i].theMonster.basicHP;
                    petControl.instance.petIconList[i].gameObject.GetComponent<passivePControl>().changeHp(hpbefore, petControl.instance.petIconList[i].theMonster.currentHP, petControl.instance.petIconList[i].theMonster.basicHP);
                    
                    damageui.position.Add(petControl.instance.petIconList[i].gameObject.transform.localPosition + petControl.instance.petIconList[i].gameObject.transform.parent.localPosition);//获取伤害定位

                    damageui.damage.Add((int)damage);//获取伤害数值
                    damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色
                    if (cardEffect.particle == "")
                    {
                        damageui.effectList.Add("particle/回血");//获取特效
                    }
                    else
                    {
                        damageui.effectList.Add(cardEffect.particle);
                    }

                }
                BattleUIcontrol.instance.damageUIList.Add(damageui);
                break;
        }
    }
    /// <summary>
    /// Heals the hero by the current static damage, which the caller sets first (addhp,
    /// bleedingheal, xenergy). It caps HP at basicHP, calls changeHp and then afterHpp with the
    /// full amount, and queues one entry. For example, damage 30 with HP 80 of 100 leaves 100 and
    /// displays 30.
    /// </summary>
    public static void addhpHero(cardEffectInformation cardEffect)
    {
        damageUI damageui = new damageUI();
        damageui.colorType = 2;

        int hpbefore = hero.theHero.currentHP;
        hero.theHero.currentHP += (int)damage;
        if (hero.theHero.currentHP > hero.theHero.basicHP)
            hero.theHero.currentHP = hero.theHero.basicHP;
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP, hero.theHero.basicHP);
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp((int)damage);

        damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位

        damageui.damage.Add((int)damage);//获取伤害数值
        damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色
        if (cardEffect.particle == "")
        {
            damageui.effectList.Add("particle/回血");//获取特效
        }
        else
        {
            damageui.effectList.Add(cardEffect.particle);
        }
        BattleUIcontrol.instance.damageUIList.Add(damageui);
    }


    //施加buff
    public static void addbuff(cardEffectInformation cardEffect,monsterIconUI monster)
    {
        damageUI damageui = new damageUI();
        // colorType 1 marks buff batches.
        damageui.colorType = 1;
        string effectp1 = "";
        // With param2 "2", one ID is picked at random from the comma list in param1 ("a,b,c" gives
        // a, b or c with equal chance). The same pick applies to every target of this effect.
        // Other param2 values pass param1 through unsplit.
        if(cardEffect.effectParam2== "2")
        {//随机
            string[] paramGroup = cardEffect.effectParam1.Split(',');
            int random = UnityEngine.Random.Range(0, paramGroup.Length);
            effectp1 = paramGroup[random];
        }
        else
        {
            effectp1 = cardEffect.effectParam1;
        }

        int target = cardEffect.target;
        // Codes 1 to 3 go to the monsters' buffMControl, 4 to the hero's buffControl, and 5 to the
        // hero and each pet's buffPControl.
        switch (target)
        {
            case 1:
                monster.gameObject.GetComponent<buffMControl>().addBuff(effectp1);
                // Display entries are added only when the card names a particle. Buff entries
                // store a fixed 1 as their number, with type 4.
                if (cardEffect.particle != "")
                {
                    damageui.position.Add(monster.gameObject.transform.localPosition + monster.gameObject.transform.parent.localPosition);//获取伤害定位

                    damageui.damage.Add(1);//获取伤害数值
                    damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                    damageui.effectList.Add(cardEffect.particle);//获取特效
                }
                break;
            case 2:
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    buffMControl buff = monsterInBattle.instance.monsterIconList[i].gameObject.GetComponent<buffMControl>();
                    buff.addBuff(effectp1);
                    if (cardEffect.particle != "")
                    {
                        damageui.position.Add(buff.gameObject.transform.localPosition + buff.gameObject.transform.parent.localPosition);//获取伤害定位

                        damageui.damage.Add(1);//获取伤害数值
                        damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                        damageui.effectList.Add(cardEffect.particle);//获取特效
                    }
                }
                break;
            case 3:
                int random = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                buffMControl buff2 = monsterInBattle.instance.monsterIconList[random].gameObject.GetComponent<buffMControl>();
                buff2.addBuff(effectp1);
                if (cardEffect.particle != "")
                {
                    damageui.position.Add(buff2.gameObject.transform.localPosition + buff2.gameObject.transform.parent.localPosition);//获取伤害定位

                    damageui.damage.Add(1);//获取伤害数值
                    damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                    damageui.effectList.Add(cardEffect.particle);//获取特效
                }
                break;
            case 4:
                heroIconUI.instance.heroIcon.GetComponent<buffControl>().addBuff(effectp1);
                if (cardEffect.particle != "")
                {
                    damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位

                    damageui.damage.Add(1);//获取伤害数值
                    damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                    damageui.effectList.Add(cardEffect.particle);//获取特效
                }
                break;
            case 5:
                heroIconUI.instance.heroIcon.GetComponent<buffControl>().addBuff(effectp1);
                if (cardEffect.particle != "")
                {
                    damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位

                    damageui.damage.Add(1);//获取伤害数值
                    damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                    damageui.effectList.Add(cardEffect.particle);//获取特效
                }
                for (int i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    buffPControl buff = petControl.instance.petIconList[i].gameObject.GetComponent<buffPControl>();
                    buff.addBuff(effectp1);
                    if (cardEffect.particle != "")
                    {
                        damageui.position.Add(buff.gameObject.transform.localPosition + buff.gameObject.transform.parent.localPosition);//获取伤害定位

                        damageui.damage.Add(1);//获取伤害数值
                        damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                        damageui.effectList.Add(cardEffect.particle);//获取特效
                    }
                }
                break;
        }

        
        BattleUIcontrol.instance.damageUIList.Add(damageui);
    }

    public static void removebuff(cardEffectInformation cardEffect)
    {//移除buff
        // Only target code 4 is handled; param1 goes unchanged to the hero's deleteBuff.
        int target = cardEffect.target;
        switch (target)
        {
            case 4:
                heroIconUI.instance.heroIcon.GetComponent<buffControl>().deleteBuff(cardEffect.effectParam1);
                break;
        }

    }



    //增加被动
    public static void addpassive(int targetType, string effectParam1)
    {
        // The target code is passed in directly instead of read from a card. Only 4 (the hero) is
        // handled.
        int target = targetType;
        switch (target)
        {
            case 4:
                passiveControl pas = passiveControl.instance;
                // For each comma-separated ID, the first catalogue passive with that ID is used.
                // IDs with no match add nothing.
                string[] pas1 = effectParam1.Split(',');
                foreach (string item in pas1)
                {
                    for (int i = 0; i < loadJson.allPassive.allPassiveInformation.Count; i++)
                    {
                        if (loadJson.allPassive.allPassiveInformation[i].ID == item)
                        {
                            // With sameID 1, the passive is skipped if it is already in the list.
                            // Otherwise it is added again, so the same passive can appear several
                            // times.
                            if(loadJson.allPassive.allPassiveInformation[i].sameID==1)//不允许相同的被动
                            {
                                if (pas.passiveList.Contains(loadJson.allPassive.allPassiveInformation[i]))
                                {//被动列表含有这个被动，跳过
                                    break;
                                }
                            }
                            
                            pas.passiveList.Add(loadJson.allPassive.allPassiveInformation[i]);
                            break;
                        }
                    }

                }
                // The hero's icon is refreshed once, after all IDs are processed.
                heroIconUI.instance.showBuff();
                break;
        }
    }

    //抽牌
    public static void drawcard(cardEffectInformation cardEffect)
    {
        int drawV;
        // A non-numeric param1 makes TryParse yield 0, so drawCard receives 0.
        int.TryParse(cardEffect.effectParam1, out drawV);
        handField.instance.drawCard(drawV);

    }

    //生成白牌
    public static void addwhitecard(cardEffectInformation cardEffect)
    {
        List<cardInformation> cardList = new List<cardInformation>();
        // param1 "1" pools cards with profession 0, and "2" pools cards of the hero's profession
        // hero.p. Any other value leaves the pool empty.
        if (cardEffect.effectParam1 == "1")
        {//必学
            for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
            {
                if (loadJson.allCard.allCardInformation[i].profession == 0)
                {
                    cardList.Add(loadJson.allCard.allCardInformation[i]);
                }
            }
        }
        if (cardEffect.effectParam1 == "2")
        {//职业卡
            for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
            {
                if (loadJson.allCard.allCardInformation[i].profession == hero.p)
                {
                    cardList.Add(loadJson.allCard.allCardInformation[i]);
                }
            }
        }


        int count = 0;
        // param2 is the number of cards. Picks are made with replacement, so the same card can be
        // added more than once.
        int.TryParse(cardEffect.effectParam2, out count);

        for (int i = 0; i < count; i++)
        {
            int random = UnityEngine.Random.Range(0, cardList.Count);
            handField.instance.addCard(cardList[random]);
        }
        // After all cards are added, the hand is laid out once, playability is rechecked, and then
        // addCardPassive runs.
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();

        //增加的卡牌增加被动
        battleBeginStage.addCardPassive();
    }

    //生成指定卡牌
    public static void addcard(cardEffectInformation cardEffect)
    {
        int count = 0;
        int.TryParse(cardEffect.effectParam2, out count);
        cardInformation card = new cardInformation();
        // Finds the first catalogue card whose ID equals param1. If none matches, card stays the
        // default cardInformation built above.
        for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
        {
            if (loadJson.allCard.allCardInformation[i].ID == cardEffect.effectParam1)
            {
                card = loadJson.allCard.allCardInformation[i];
                break;
            }
        }
        for (int i = 0; i < count; i++)
        {
            // Each copy comes from the copy constructor, so the deck holds separate objects. The
            // copies go to the draw pile, not the hand.
            cardInformation newCard = new cardInformation(card);
            deckManager.drawDeck.Add(newCard);
        }
        //生成的卡牌增加被动
        battleBeginStage.addCardPassive();
    }

    public static void addwordcard(cardEffectInformation cardEffect)
    {  //生成指定属性卡牌
        // Pools every catalogue card whose word equals param1, then adds param2 random picks, with
        // replacement, to the hand, as addwhitecard does.
        List<cardInformation> cardList = new List<cardInformation>();

        for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
        {
            if (loadJson.allCard.allCardInformation[i].word == cardEffect.effectParam1)
            {
                cardList.Add(loadJson.allCard.allCardInformation[i]);
            }
        }


        int count = 0;
        int.TryParse(cardEffect.effectParam2, out count);

        for (int i = 0; i < count; i++)
        {
            int random = UnityEngine.Random.Range(0, cardList.Count);
            handField.instance.addCard(cardList[random]);
        }
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();

        //增加的卡牌增加被动
        battleBeginStage.addCardPassive();
    }



        //消耗卡牌
        public static void consumecard(cardEffectInformation cardEffect)
    {
        // param1 is how many cards to consume; a non-numeric value means 0.
        int num = 0;
        int.TryParse(cardEffect.effectParam1, out num);
        // If the hand holds no more cards than requested, every card is consumed and the method
        // returns early. Iterating from the end keeps the indices of unvisited cards valid while
        // removing.
        if (handField.instance.cardList.Count <= num)
        {//手坑里牌不够指定数量，消耗所有
            for (int i = handField.instance.cardList.Count - 1; i >= 0; i--)
            {
                //消耗卡的触发效果
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().consumeCard();
                // Consumed cards are removed and destroyed without being added to any pile. The
                // consumeCard hook fires before each removal.
                GameObject Ui = handField.instance.cardList[i].gameObject;
                handField.instance.cardList.Remove(handField.instance.cardList[i]);

                UnityEngine.Object.Destroy(Ui);
            }
            return;
        }
        // With param2 "1", cards are consumed at random, with a fresh roll over the shrinking hand
        // each time. The hand held more than num cards, so it never runs empty here. With "2", the
        // selection panel opens with num.
        if (cardEffect.effectParam2 == "1")
        {//随机消耗
            for (int i = 0; i < num; i++)
            {
                //消耗卡的触发效果
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().consumeCard();
                int random = UnityEngine.Random.Range(0, handField.instance.cardList.Count);
                GameObject Ui = handField.instance.cardList[random].gameObject;
                handField.instance.cardList.Remove(handField.instance.cardList[random]);

                
                UnityEngine.Object.Destroy(Ui);
            }
        }
        if (cardEffect.effectParam2 == "2")
        {//手动
            selectCardPanel.instance.showConsumeCard(num);
        }
        handField.instance.adjustPosition();
    }

        //放逐卡牌
    public static void discard(cardEffectInformation cardEffect)
    {
        // Mirrors consumecard, except each card's data goes to deckManager.dropDeck before its
        // object is destroyed, and the dropCard hook fires instead.
        int num = 0;
        int.TryParse(cardEffect.effectParam1, out num);
        if (handField.instance.cardList.Count <= num)
        {//手坑里牌不够指定数量，弃掉所有
            for (int i = handField.instance.cardList.Count - 1; i >= 0; i--)
            {
                //弃牌触发
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().dropCard();

                GameObject Ui = handField.instance.cardList[i].gameObject;
                // The card data is read before Remove, since the list entry is gone afterwards.
                deckManager.dropDeck.Add(handField.instance.cardList[i].myUIcard.card);
                handField.instance.cardList.Remove(handField.instance.cardList[i]);
                
                UnityEngine.Object.Destroy(Ui);
            }
            return;
        }
        if (cardEffect.effectParam2 == "1")
        {//随机弃牌
            for (int i = 0; i < num; i++)
            {
                //弃牌触发
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().dropCard();

                int random = UnityEngine.Random.Range(0, handField.instance.cardList.Count);
                GameObject Ui = handField.instance.cardList[random].gameObject;
                deckManager.dropDeck.Add(handField.instance.cardList[random].myUIcard.card);
                handField.instance.cardList.Remove(handField.instance.cardList[random]);
                
                UnityEngine.Object.Destroy(Ui);
            }
        }
        if (cardEffect.effectParam2 == "2")
        {//手动
            selectCardPanel.instance.showDropCard(num);
        }
        handField.instance.adjustPosition();
        
    }

    public static void changeattr(cardEffectInformation cardEffect, monsterIconUI monster)
    {
        // The static attrControl.targetMonster and isHero act as implicit arguments, so they are
        // set before each changeAttr call. param1 and param2 are passed straight through, with
        // true.
        int target = cardEffect.target;
        switch (target)
        {
            case 1:
                attrControl.targetMonster= monster.theMonster;
                attrControl.isHero = false;
                attrControl.changeAttr(cardEffect.effectParam1, cardEffect.effectParam2,true);
                break;
            case 2:
                attrControl.isHero = false;
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    // targetMonster is reassigned for each monster before its call, so every
                    // monster is changed once.
                    attrControl.targetMonster= monsterInBattle.instance.monsterIconList[i].theMonster;
                    attrControl.changeAttr(cardEffect.effectParam1, cardEffect.effectParam2, true);
                }
                break;
            case 3:
                int random = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                attrControl.isHero = false;
                attrControl.targetMonster = monsterInBattle.instance.monsterIconList[random].theMonster;
                attrControl.changeAttr(cardEffect.effectParam1, cardEffect.effectParam2, true);
                break;
            case 4:
                // Code 4 sets isHero only; targetMonster keeps whatever it last held.
                attrControl.isHero = true;
                attrControl.changeAttr(cardEffect.effectParam1, cardEffect.effectParam2, true);
                break;
            case 5:
                attrControl.isHero = true;
                attrControl.changeAttr(cardEffect.effectParam1, cardEffect.effectParam2, true);

                // Code 5 changes the hero first, then turns isHero off and points targetMonster at
                // each pet in turn.
                attrControl.isHero = false;
                for (int i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    attrControl.targetMonster = petControl.instance.petIconList[i].theMonster;
                    attrControl.changeAttr(cardEffect.effectParam1, cardEffect.effectParam2, true);
                }
                break;
        }
    }

    public static void doubleatk()
    {
        // passiveATK grows by the current attack, and then the current attack doubles. ATK 12
        // becomes 24, and passiveATK rises by 12.
        hero.theHero.passiveATK += hero.theHero.currentATK;
        hero.theHero.currentATK += hero.theHero.currentATK;


    }





    //增伤
    public static void increasedamage(cardEffectInformation cardEffect)
    {
        // param1 "1" adds param2 as flat points, and "2" adds param2 percent of the current
        // damage. For example, 27 with 50 percent becomes 40.5, which is truncated to 40 where it
        // is stored. The change only affects a hit if this runs while attack or trueD is still
        // using damage.
        int value = 0;
        int.TryParse(cardEffect.effectParam2, out value);
        if (cardEffect.effectParam1 == "1")
        {//点
            damage += value;
        }
        if (cardEffect.effectParam1 == "2")
        {//百分比

            damage += damage * value / 100;
        }
    }
    //降伤
    public static void decreasedamage(cardEffectInformation cardEffect)
    {
        // Works on monsterSkill.damage, not on this class's damage, and floors the result at 1.
        // For 10: "1" with "3" gives 7, and "2" with "30" gives 10 - 10*30/100 = 7. A value of 1
        // stays 1.
        int value = 0;
        int.TryParse(cardEffect.effectParam2, out value);
        if (cardEffect.effectParam1 == "1")
        {//点
            monsterSkill.damage -= value;
            if (monsterSkill.damage < 1)
            {
                monsterSkill.damage = 1;
            }
        }
        if (cardEffect.effectParam1 == "2")
        {//百分比
            monsterSkill.damage -= monsterSkill.damage * value / 100;
            if (monsterSkill.damage < 1)
            {
                monsterSkill.damage = 1;
            }
        }
    }

    public static void ignoredefence()
    {
        // In attack, this only changes a hit if it runs between the read of def and the damage
        // formula, that is, during beforeComputeDamage.
        def = 0;

    }

    public static void hurtself(cardEffectInformation cardEffect)
    {
        int value = 0;
        // param1 is the self-damage amount; a non-numeric value means 0.
        int.TryParse(cardEffect.effectParam1, out value);
        damageUI damageui = new damageUI();

        int hpbefore = hero.theHero.currentHP;
        damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位

        damageui.damage.Add(value);//获取伤害数值
        damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色

        damageui.effectList.Add("particle/自伤");





        // The entry is queued before HP changes. This damage goes straight to HP without touching
        // the hero's shield.
        BattleUIcontrol.instance.damageUIList.Add(damageui);
        hero.theHero.currentHP -= value;

        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(hpbefore, hero.theHero.currentHP, hero.theHero.basicHP);


        if (hero.theHero.currentHP <= 0)
        {//主角死亡
            // heroDie receives the hero icon itself as its argument.
            systemControl.instance.heroDie(heroIconUI.instance.heroIcon);

        }
        // The hurtSelf hook runs after the death check.
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().hurtSelf();
    }

    public static void suckblood()
    {
        // Accumulates into the shared BattleUIcontrol.instance.suckblood entry, which attack and
        // trueD apply and reset after their loops. The first call creates a single entry at the
        // hero with the current damage; later calls add to damage[0]. Two calls with 6 and 9
        // therefore heal 15 at once.
        damageUI damageui = BattleUIcontrol.instance.suckblood;
        damageui.colorType = 2;
        if (damageui.position.Count==0)
        {//还没记录下吸血的数值
            damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取吸血定位
            damageui.damage.Add((int)damage);//记录回血数值
            damageui.type.Add(1);//记录飘字类型
            damageui.effectList.Add("particle/回血");
        }
        else
        {
            damageui.damage[0] += (int)damage;//记录回血数值
        }
    }


    public static void bleedingdebuff(cardEffectInformation cardEffect, monsterIconUI monster)
    {
        damageUI damageui = new damageUI();
        damageui.colorType = 1;
        int target = cardEffect.target;
        switch (target)
        {
            case 1:
                // param1 goes to addBleeding. Unlike addbuff, a display entry is always added,
                // with the fixed bleeding particle instead of the card's own.
                monster.gameObject.GetComponent<buffMControl>().addBleeding(cardEffect.effectParam1);

                damageui.position.Add(monster.gameObject.transform.localPosition + monster.gameObject.transform.parent.localPosition);//获取伤害定位
                damageui.damage.Add(1);//获取伤害数值
                damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                damageui.effectList.Add("particle/流血");//获取特效

                break;
            case 2:
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    buffMControl buff = monsterInBattle.instance.monsterIconList[i].gameObject.GetComponent<buffMControl>();
                    buff.addBleeding(cardEffect.effectParam1);
                    damageui.position.Add(buff.gameObject.transform.localPosition + buff.gameObject.transform.parent.localPosition);//获取伤害定位

                    damageui.damage.Add(1);//获取伤害数值
                    damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                    damageui.effectList.Add("particle/流血");//获取特效
                }
                break;
            case 3:
                int random = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                buffMControl buff2 = monsterInBattle.instance.monsterIconList[random].gameObject.GetComponent<buffMControl>();
                buff2.addBleeding(cardEffect.effectParam1);

                damageui.position.Add(buff2.gameObject.transform.localPosition + buff2.gameObject.transform.parent.localPosition);//获取伤害定位

                damageui.damage.Add(1);//获取伤害数值
                damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
                damageui.effectList.Add("particle/流血");//获取特效

                break;
        }
        BattleUIcontrol.instance.damageUIList.Add(damageui);
    }

    public static void doublebleeding()
    {
        damageUI damageui = new damageUI();
        damageui.colorType = 1;
        // Acts on monsterInBattle.instance.targetMonster only, whatever the card's target code.
        damageui.position.Add(monsterInBattle.instance.targetMonster.gameObject.transform.localPosition + monsterInBattle.instance.targetMonster.gameObject.transform.parent.localPosition);//获取伤害定位
        damageui.damage.Add(1);//获取伤害数值
        damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
        damageui.effectList.Add("particle/流血");//获取特效
        BattleUIcontrol.instance.damageUIList.Add(damageui);

        //修改层数
        buffMControl buff = monsterInBattle.instance.targetMonster.gameObject.GetComponent<buffMControl>();
        // Only the first entry with type "blood" is doubled, for example 3 to 6. If none exists,
        // nothing changes, but the display is already queued and showBuff still runs.
        for (int i = 0; i < buff.buffAll.Count; i++)
        {
            if (buff.buffAll[i].type == "blood")
            {
                buff.buffAll[i].attrValue = buff.buffAll[i].attrValue * 2;
                break;
            }
        }
        buff.gameObject.GetComponent<monsterIconUI>().showBuff();
    }

    public static void bleedingheal(cardEffectInformation cardEffect)
    {
        int num = 0;
        // Reads the first "blood" entry's attrValue on the current target monster (0 if none) and
        // heals the hero that much through addhpHero.
        buffMControl buff = monsterInBattle.instance.targetMonster.gameObject.GetComponent<buffMControl>();
        for (int i = 0; i < buff.buffAll.Count; i++)
        {
            if (buff.buffAll[i].type == "blood")
            {
                num = buff.buffAll[i].attrValue;
                break;
            }
        }
        damage = num;
        addhpHero(cardEffect);
    }

    public static void bleedingburst(cardEffectInformation cardEffect)
    {
        // The bleeding source is the object stored as deadObj on the hero's passiveControl. Its
        // first "blood" entry gives the amount num.
        buffMControl buff = heroIconUI.instance.heroIcon.GetComponent<passiveControl>().deadObj.GetComponent<buffMControl>();
        
        // Iterates over a snapshot of the monster list while monsterDie is called inside the loop.
        List<monsterIconUI> targetList = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
        damageUI damageui = new damageUI();
        int num = 0;
        for (int i = 0; i < buff.buffAll.Count; i++)
        {
            if (buff.buffAll[i].type == "blood")
            {
                num = buff.buffAll[i].attrValue;
                break;
            }
        }
        // With no bleeding amount, nothing is dealt and no batch is queued.
        if (num == 0)
        {
            return;
        }

        for (int i = 0; i < targetList.Count; i++)
        {
            //怪物控制
            monsterClass target_monster = targetList[i].theMonster;
            // Monsters already at 0 HP or below are skipped.
            if (target_monster.currentHP > 0)
            {
                damageui.position.Add(targetList[i].gameObject.transform.localPosition + targetList[i].gameObject.transform.parent.localPosition);//获取伤害定位

                damageui.damage.Add(num);//获取伤害数值
                damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色

                if (target_monster.shield <= num)
                {
                    if (cardEffect.particle == "")
                    {
                        damageui.effectList.Add("particle/攻击伤害");//获取特效
                    }
                    else
                    {
                        damageui.effectList.Add(cardEffect.particle);
                    }
                    int hpbefore = target_monster.currentHP;
                    // HP drops by num minus the shield, and no passive hook other than changeHp
                    // runs. For example, num 6 against shield 2 takes 4 HP.
                    target_monster.currentHP -= num - target_monster.shield;
                    target_monster.shield = 0;
                    int hpafter = target_monster.currentHP;
                    
                    targetList[i].gameObject.GetComponent<passiveMControl>().changeHp(hpbefore, hpafter, target_monster.basicHP);


                }
                else
                {
                    damageui.effectList.Add("particle/护盾格挡");//获取特效
                    target_monster.shield -= num;
                }

                if (target_monster.currentHP <= 0)
                {
                    monsterInBattle.instance.monsterDie(targetList[i].gameObject);
                }

                
            }
        }

        BattleUIcontrol.instance.damageUIList.Add(damageui);
    }



    public static void xenergy(cardEffectInformation cardEffect)
    {//当前能量相关攻击

        List<monsterIconUI> targetList = new List<monsterIconUI>();
        // Always hits monsterInBattle.instance.targetMonster, whatever the card's target code.
        targetList.Add(monsterInBattle.instance.targetMonster);
        int num = 0;
        int.TryParse(cardEffect.effectParam1, out num);
        // Damage is -param1 times the current energy, floored at 1. param1 "3" with energy -2
        // gives 6; energy 0 or above gives 1.
        damage = (-num) * discardStage.energy;
        if (damage < 1)
        {
            damage = 1;
        }
        // param2 "1" deals the amount as fixed damage to the target monster, and "2" heals the
        // hero by it. Other values only set damage.
        if (cardEffect.effectParam2 == "1")
        {//对目标伤害
            trueD((int)damage, cardEffect, targetList);
        }
        if (cardEffect.effectParam2 == "2")
        {//对自身治疗
            addhpHero(cardEffect);
        }


    }

    //走火入魔攻击
    public static void energydamage(cardEffectInformation cardEffect)
    {
        List<monsterIconUI> targetList = new List<monsterIconUI>();
        targetList.Add(monsterInBattle.instance.targetMonster);
        int num = 0;
        int.TryParse(cardEffect.effectParam1, out num);
        // damage = param1 per point of currentMP plus param2 flat, floored at 1: param1 "2", MP 5
        // and param2 "3" give 13. param2 uses int.Parse, which throws on a non-numeric value.
        damage = (num) * hero.theHero.currentMP + int.Parse(cardEffect.effectParam2);//空明之气*点数+固定值
        if (damage < 1)
        {
            damage = 1;
        }
        trueD((int)damage, cardEffect, targetList);
    }

    public static void copyself()
    {//获取被沙放逐的卡
        // Adds the first waiting card to the discard pile, so waitingCardList has to hold at least
        // one card.
        deckManager.dropDeck.Add(discardStage.waitingCardList[0]);
    }

    public static void lessconsumption(cardEffectInformation cardEffect)
    {//降低消耗
        int num = 0;
        // Card costs are strings holding zero or negative numbers. A reduction adds num and caps
        // the result at 0: "-3" with num 2 becomes "-1", and with num 5 becomes "0". Costs that do
        // not parse read as 0 and stay unchanged.
        int.TryParse(cardEffect.effectParam1, out num);

        // Mode "1" reduces every card in hand; "-X" costs are skipped explicitly.
        if (cardEffect.effectParam2 == "1")
        {//改变手牌所有牌
            for (int i = 0; i < handField.instance.cardList.Count; i++)
            {
                cardInformation c = handField.instance.cardList[i].myUIcard.card;
                if (c.energy == "-X")
                {
                    //X不可改变降低
                    continue;
                }
                int energyD = 0;
                int.TryParse(c.energy, out energyD);
                if (energyD < 0)
                {
                    energyD = energyD + num;
                    if (energyD > 0) energyD = 0;
                    c.energy = energyD.ToString();
                }

            }
            discardStage.checkHandCardUsability();
        }
        // Mode "2" reduces cards whose ID is in the comma list param3, across the draw pile, the
        // discard pile and the hand.
        if (cardEffect.effectParam2 == "2")
        {//类型
            string[] param = cardEffect.effectParam3.Split(',');
            foreach (var item in param)
            {//抽牌堆
                for (int i = 0; i < deckManager.drawDeck.Count; i++)
                {
                    if (deckManager.drawDeck[i].ID == item)
                    {
                        int energyD = 0;
                        int.TryParse(deckManager.drawDeck[i].energy, out energyD);
                        if (energyD < 0)
                        {
                            energyD = energyD + num;
                            if (energyD > 0) energyD = 0;
                            deckManager.drawDeck[i].energy = energyD.ToString();
                        }
                    }
                }
                //弃牌堆
                for (int i = 0; i < deckManager.dropDeck.Count; i++)
                {
                    if (deckManager.dropDeck[i].ID == item)
                    {
                        int energyD = 0;
                        int.TryParse(deckManager.dropDeck[i].energy, out energyD);
                        if (energyD < 0)
                        {
                            energyD = energyD + num;
                            if (energyD > 0) energyD = 0;
                            deckManager.dropDeck[i].energy = energyD.ToString();
                        }
                    }
                }
                //手牌
                for (int i = 0; i < handField.instance.cardList.Count; i++)
                {
                    cardInformation c = handField.instance.cardList[i].myUIcard.card;
                    if (c.ID == item)
                    {
                        int energyD = 0;
                        int.TryParse(c.energy, out energyD);
                        if (energyD < 0)
                        {
                            energyD = energyD + num;
                            if (energyD > 0) energyD = 0;
                            c.energy = energyD.ToString();
                        }
                    }

                }
            }
            discardStage.checkHandCardUsability();
        }
        if (cardEffect.effectParam2 == "3")
        {//随机
            // Mode "3" starts at a random hand index and walks forward with wraparound, reducing
            // only the first card with a negative cost. With 4 cards and start 2 the order is 2,
            // 3, 0, 1; if no card qualifies, nothing changes.
            int random = UnityEngine.Random.Range(0, handField.instance.cardList.Count);
            for (int i = 0; i < handField.instance.cardList.Count; i++)
            {
                cardInformation c = handField.instance.cardList[(random + i) % handField.instance.cardList.Count].myUIcard.card;
                if (c.energy == "-X")
                {
                    //X不可改变降低
                    continue;
                }
                int energyD = 0;
                int.TryParse(c.energy, out energyD);
                if (energyD < 0)
                {
                    energyD = energyD + num;
                    if (energyD > 0) energyD = 0;
                    c.energy = energyD.ToString();
                    break;
                }
            }


            discardStage.checkHandCardUsability();
        }
        // Mode "4" reduces every card in the draw pile, the discard pile and the hand.
        if (cardEffect.effectParam2 == "4")
        {
            for (int i = 0; i < deckManager.drawDeck.Count; i++)
            {
                cardInformation c = deckManager.drawDeck[i];
                if (c.energy == "-X")
                {
                    //X不可改变降低
                    continue;
                }
                int energyD = 0;
                int.TryParse(c.energy, out energyD);
                if (energyD < 0)
                {
                    energyD = energyD + num;
                    if (energyD > 0) energyD = 0;
                    c.energy = energyD.ToString();
                }
            }
            //弃牌堆
            for (int i = 0; i < deckManager.dropDeck.Count; i++)
            {
                cardInformation c = deckManager.dropDeck[i];
                if (c.energy == "-X")
                {
                    //X不可改变降低
                    continue;
                }
                int energyD = 0;
                int.TryParse(c.energy, out energyD);
                if (energyD < 0)
                {
                    energyD = energyD + num;
                    if (energyD > 0) energyD = 0;
                    c.energy = energyD.ToString();
                }
            }
            //手牌
            for (int i = 0; i < handField.instance.cardList.Count; i++)
            {
                cardInformation c = handField.instance.cardList[i].myUIcard.card;
                if (c.energy == "-X")
                {
                    //X不可改变降低
                    continue;
                }
                int energyD = 0;
                int.TryParse(c.energy, out energyD);
                if (energyD < 0)
                {
                    energyD = energyD + num;
                    if (energyD > 0) energyD = 0;
                    c.energy = energyD.ToString();
                }
            }
            discardStage.checkHandCardUsability();
        }
    }

    public static void tempconsumptionm(cardEffectInformation cardEffect)
    {//染毒或用尽
        int num = 0;
        int.TryParse(cardEffect.effectParam1, out num);
        // Acts only when energy is negative, and the result is capped at 0: -5 with "2" becomes
        // -3, and -1 with "2" becomes 0.
        if (discardStage.energy >= 0) return;
        discardStage.energy += num;
        if (discardStage.energy > 0) discardStage.energy = 0;
    }

    //当前等于或经过一些等级时，攻击力增加
    public static void energybuffatk(cardEffectInformation cardEffect)
    {
        int num = 0;
        int growth = 0;
        int increase = 0;
        // param1 is a threshold and param2 the growth per MP point. Only the part of the change
        // from mpBefore to mpAfter that lies beyond the threshold counts.
        int.TryParse(cardEffect.effectParam1, out num);
        int.TryParse(cardEffect.effectParam2, out growth);

        int energyBefore = passiveControl.instance.mpBefore;
        int energyAfter = passiveControl.instance.mpAfter;
        // Rising MP with threshold 5 and growth 2: 6 to 9 gives 6, crossing from 3 to 8 gives
        // (8-5)*2 = 6, and rising from 3 to exactly 5 matches neither test and gives 0.
        if (energyBefore < energyAfter)
        {
            if (energyBefore >= num)
            {
                increase = (energyAfter-energyBefore) * growth;
            }

            if (energyBefore < num && energyAfter > num)
            {
                increase = (energyAfter - num ) * growth;
            }
        }
        // Falling MP gives a negative amount with the same threshold and growth: 9 to 6 gives -6,
        // and crossing from 8 to 3 gives (5-8)*2 = -6.
        if (energyBefore > energyAfter)
        {//减少Mp
            if (energyAfter >= num)
            {
                increase = (energyAfter - energyBefore) * growth;
            }

            if (energyBefore > num && energyAfter < num)
            {
                increase = (num - energyBefore) * growth;
            }
        }
        // A non-zero result is applied to the hero as attribute ID "31".
        if (increase != 0)
        {
            attrControl.isHero = true;
            attrControl.changeAttr("31", increase.ToString(), true);
        }

    }

    //禁用效果触发
    public static void disableeffect()
    {
        effectExecuteStage.trigger = false;
    }

    //禁用弃牌
    public static void disablecard()
    {
        discardStage.can = false;
    }

    //已损失生命值相关伤害
    public static void losthpdamage(cardEffectInformation cardEffect, monsterIconUI monster)
    {
        //攻击目标，单体1，群体2，随机3
        List<monsterIconUI> targetList = new List<monsterIconUI>();
        int target = cardEffect.target;
        switch (target)
        {
            case 1:
                targetList.Add(monster);
                break;
            case 2:
                targetList = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 3:
                int random = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                targetList.Add(monsterInBattle.instance.monsterIconList[random]);
                break;
        }
        // Damage equals the HP missing from the maximum, floored at 1: max 100 and current 62 give
        // 38, and full HP gives 1.
        damage = hero.theHero.basicHP - hero.theHero.currentHP;
        if (damage < 1)
        {
            damage = 1;
        }
        trueD((int)damage, cardEffect, targetList);
    }

    //随机升级附带指定卡牌
    public static void cardlevelup(cardEffectInformation cardEffect)
    {
        // Only hand cards with a non-empty up ID can be upgraded.
        List<cardInBattleUI> uiList = new List<cardInBattleUI>();
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            cardInBattleUI ui = handField.instance.cardList[i].myUIcard;
            if (ui.card.up != "")
            {
                uiList.Add(ui);
            }
        }

        if (cardEffect.effectParam1 == "1" || cardEffect.effectParam1 == "2" || cardEffect.effectParam1 == "3")
        {//随机升级，手动升级，全部升级
            int num = 0;
            int.TryParse(cardEffect.effectParam2, out num);
            // If there are no more upgradeable cards than requested, or param1 is "3", all of them
            // are upgraded. Each card is replaced by a fresh copy of the catalogue card named by
            // its up ID, and its UI is rebuilt.
            if (uiList.Count <= num || cardEffect.effectParam1 == "3")
            {//全部升级
                for (int i = 0; i < uiList.Count; i++)
                {
                    for (int j = 0; j < loadJson.allCard.allCardInformation.Count; j++)
                    {
                        if (uiList[i].card.up == loadJson.allCard.allCardInformation[j].ID)
                        {
                            uiList[i].card = new cardInformation(loadJson.allCard.allCardInformation[j]);
                            uiList[i].createCardUI();
                            break;
                        }
                    }
                }
                discardStage.checkHandCardUsability();
                return;
            }


            if (cardEffect.effectParam1 == "1")
            {//随机
                // Random mode removes each upgraded card from uiList, so no card is picked twice;
                // since uiList held more than num cards, a candidate always exists. A card whose
                // up ID is missing from the catalogue is not removed and can be rolled again.
                for (int i = 0; i < num; i++)
                {
                    int random = UnityEngine.Random.Range(0, uiList.Count);

                    for (int j = 0; j < loadJson.allCard.allCardInformation.Count; j++)
                    {
                        if (uiList[random].card.up == loadJson.allCard.allCardInformation[j].ID)
                        {
                            uiList[random].card = new cardInformation(loadJson.allCard.allCardInformation[j]);
                            uiList[random].createCardUI();
                            uiList.Remove(uiList[random]);
                            break;
                        }
                    }

                }
                discardStage.checkHandCardUsability();
            }

            if (cardEffect.effectParam1 == "2")
            {//手动
                // Manual mode passes the count and the upgradeable list to the selection panel.
                selectCardPanel.instance.showUpCard(num, uiList);
            }
        }

        // Mode "4" upgrades every upgradeable card in hand, then replaces entries in the draw and
        // discard piles in place. Pile entries have no UI to rebuild.
        if (cardEffect.effectParam1 == "4")
        {//涂层
         //手牌
            for (int i = 0; i < uiList.Count; i++)
            {
                for (int j = 0; j < loadJson.allCard.allCardInformation.Count; j++)
                {
                    if (uiList[i].card.up == loadJson.allCard.allCardInformation[j].ID)
                    {
                        uiList[i].card = new cardInformation(loadJson.allCard.allCardInformation[j]);
                        uiList[i].createCardUI();
                        break;
                    }
                }
            }
            discardStage.checkHandCardUsability();

            //抽牌堆
            for (int i = 0; i < deckManager.drawDeck.Count; i++)
            {
                if (deckManager.drawDeck[i].up != "")
                {
                    for (int j = 0; j < loadJson.allCard.allCardInformation.Count; j++)
                    {
                        if (deckManager.drawDeck[i].up == loadJson.allCard.allCardInformation[j].ID)
                        {
                            deckManager.drawDeck[i] = new cardInformation(loadJson.allCard.allCardInformation[j]);
                            break;
                        }
                    }
                }
            }
            //弃牌堆
            for (int i = 0; i < deckManager.dropDeck.Count; i++)
            {
                if (deckManager.dropDeck[i].up != "")
                {
                    for (int j = 0; j < loadJson.allCard.allCardInformation.Count; j++)
                    {
                        if (deckManager.dropDeck[i].up == loadJson.allCard.allCardInformation[j].ID)
                        {
                            deckManager.dropDeck[i] = new cardInformation(loadJson.allCard.allCardInformation[j]);
                            break;
                        }
                    }
                }
            }
        }
    }

    //复制卡牌
    public static void copycard(cardEffectInformation cardEffect)
    {
        int num = 0;
        int.TryParse(cardEffect.effectParam2, out num);
        // param2 is the number of cards to copy. If the hand holds no more than that, each card in
        // hand is copied once.
        if (handField.instance.cardList.Count <= num)
        {//手坑里牌不够指定数量，复制所有
            // The loop bound is captured before any copy is added, so only the original cards are
            // visited.
            int count = handField.instance.cardList.Count;
            for (int i = 0; i < count; i++)
            {
                cardInformation card = handField.instance.cardList[i].myUIcard.card;
                handField.instance.addCard(card);
            }
            handField.instance.adjustPosition();
            discardStage.checkHandCardUsability();
            return;
        }
        if (cardEffect.effectParam1 == "1")
        {//随机
            // Random mode picks from a separate list and removes each pick, so num distinct cards
            // are copied. The hand held more than num cards, so candidates never run out.
            List<cardDrag> dragList = new List<cardDrag>(handField.instance.cardList);
            for (int i = 0; i < num; i++)
            {
                int random = UnityEngine.Random.Range(0, dragList.Count);
                cardInformation card = dragList[random].myUIcard.card;
                handField.instance.addCard(card);
                dragList.Remove(dragList[random]);
            }
        }
        if (cardEffect.effectParam1 == "2")
        {//手动
            selectCardPanel.instance.showCopyCard(num);
        }
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();
    }

    public static void findcard(cardEffectInformation cardEffect)
    {//发现

        List<cardInformation> cardList = new List<cardInformation>();
        List<cardInformation> allCardList = new List<cardInformation>();


        for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
        {
            cardInformation c = loadJson.allCard.allCardInformation[i];
            // The pool is chosen by param1 as in addwhitecard: "1" for profession 0, "2" for the
            // hero's profession.
            if (cardEffect.effectParam1 == "1")
            {//红楼卡
                if (c.profession == 0)
                {
                    allCardList.Add(c);
                }

            }
            if (cardEffect.effectParam1 == "2")
            {//职业卡
                if (c.profession == hero.p)
                {
                    allCardList.Add(c);
                }
            }
        }
        // Picks three distinct cards by removing each pick from the pool, so the pool needs at
        // least three cards. The picks are then shown with 1.
        for (int i = 0; i < 3; i++)
        {
            int random = UnityEngine.Random.Range(0, allCardList.Count);
            cardList.Add(allCardList[random]);
            allCardList.Remove(allCardList[random]);
        }
        selectCardPanel.instance.showFindCard(cardList, 1);

    }

    public static void dispersedebuff(cardEffectInformation cardEffect)
    {//消除debuff


        // Collects the hero's buff entries with buffclass 1 and dispel set to true.
        List<buffInformation> buffList = new List<buffInformation>();
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].buffclass == 1 && buffControl.instance.buffAll[i].dispel)
            {
                buffList.Add(buffControl.instance.buffAll[i]);
            }
        }
        // If the hero has none, the method returns here, before the pet pass for target 5.
        if (buffList.Count == 0 ) return;
        // param1 "1" removes one collected entry at random, and "2" removes all of them.
        if (cardEffect.effectParam1 == "1")
        {//随机
            int random = UnityEngine.Random.Range(0, buffList.Count);
            buffControl.instance.removeBuff(buffList[random]);
            heroIconUI.instance.showBuff();
        }
        if (cardEffect.effectParam1 == "2")
        {//所有
            for (int i = 0; i < buffList.Count; i++)
            {
                buffControl.instance.removeBuff(buffList[i]);
            }
            heroIconUI.instance.showBuff();

        }
        // Target 5 repeats the same selection and removal for each pet's buffPControl, skipping
        // pets with nothing to remove.
        if (cardEffect.target == 5)
        {//消除其他角色的debuff
            for (int i = 0; i < petControl.instance.petIconList.Count; i++)
            {
                List<buffInformation> buffList2 = new List<buffInformation>();
                buffPControl buff = petControl.instance.petIconList[i].gameObject.GetComponent<buffPControl>();
                for (int j = 0; j < buff.buffAll.Count; j++)
                {
                    if (buff.buffAll[j].buffclass == 1 && buff.buffAll[j].dispel)
                    {
                        buffList2.Add(buff.buffAll[j]);
                    }
                }
                if (buffList2.Count == 0 ) continue;
                if (cardEffect.effectParam1 == "1")
                {//随机
                    int random = UnityEngine.Random.Range(0, buffList2.Count);
                    buff.removeBuff(buffList2[random], petControl.instance.petIconList[i]);
                    petControl.instance.petIconList[i].showBuff();
                }
                if (cardEffect.effectParam1 == "2")
                {//所有
                    for (int j = 0; j < buffList2.Count; j++)
                    {
                        buff.removeBuff(buffList2[j], petControl.instance.petIconList[i]);
                    }
                    petControl.instance.petIconList[i].showBuff();

                }

            }
        }
    }

    public static void addshield(cardEffectInformation cardEffect)
    {//给指定对象加护盾

        damageUI damageui = new damageUI();
        int addshield = 0;
        // The hero's entry is always queued; colorType 3 marks shield batches.
        damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位
        damageui.colorType = 3;
        // param1 "1" adds param2 points. "2" doubles the shield and displays the amount gained:
        // shield 7 becomes 14 and shows 7.
        if (cardEffect.effectParam1 == "1")
        {//指定数量
            int.TryParse(cardEffect.effectParam2, out addshield);
            hero.theHero.shield += addshield;
        }
        if (cardEffect.effectParam1 == "2")
        {//当前护盾*倍数
            addshield = hero.theHero.shield;
            hero.theHero.shield *= 2;
        }
        damageui.damage.Add(addshield);//获取伤害数值
        damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色

        damageui.effectList.Add("particle/加护盾");



        // Target 5 applies the same rule to each pet's own shield and adds one entry per pet.
        if (cardEffect.target == 5)
        {//宠物可以触发
            for (int i = 0; i < petControl.instance.petIconList.Count; i++)
            {
                if (cardEffect.effectParam1 == "1")
                {//指定数量
                    int.TryParse(cardEffect.effectParam2, out addshield);
                    petControl.instance.petIconList[i].theMonster.shield += addshield;
                }
                if (cardEffect.effectParam1 == "2")
                {//当前护盾*倍数
                    addshield = petControl.instance.petIconList[i].theMonster.shield;
                    petControl.instance.petIconList[i].theMonster.shield *= 2;
                }
                damageui.position.Add(petControl.instance.petIconList[i].gameObject.transform.localPosition + petControl.instance.petIconList[i].gameObject.transform.parent.localPosition);//获取伤害定位

                damageui.damage.Add(addshield);//获取伤害数值
                damageui.type.Add(1);//获取伤害类型  1黑色伤害 2红色

                damageui.effectList.Add("particle/加护盾");

            }
        }
        BattleUIcontrol.instance.damageUIList.Add(damageui);
    }


    public static void turntoconsume()
    {//转为消耗
        selectCardPanel.instance.turnToConsume();
    }

    public static void choosecard(cardEffectInformation cardEffect)
    {//整理
        int num = 0;
        // param1 "1" takes from the draw pile and "2" from the discard pile, and param2 is the
        // count. If the pile holds no more cards than that, all of them move to the hand and the
        // pile is cleared; otherwise the choice panel opens with the pile and the count.
        int.TryParse(cardEffect.effectParam2, out num);
        if (cardEffect.effectParam1 == "1")
        {//打开抽牌堆
            if (deckManager.drawDeck.Count <= num)
            {//直接加入手牌
                for (int i = 0; i < deckManager.drawDeck.Count; i++)
                {
                    handField.instance.addCard(deckManager.drawDeck[i]);
                }
                deckManager.drawDeck.Clear();
                handField.instance.adjustPosition();
                discardStage.checkHandCardUsability();
                return;
            }
            selectCardPanel.instance.showChooseCard(deckManager.drawDeck, num);
        }
        if (cardEffect.effectParam1 == "2")
        {//打开弃牌堆
            if (deckManager.dropDeck.Count <= num)
            {//直接加入手牌
                for (int i = 0; i < deckManager.dropDeck.Count; i++)
                {
                    handField.instance.addCard(deckManager.dropDeck[i]);
                }
                deckManager.dropDeck.Clear();
                handField.instance.adjustPosition();
                discardStage.checkHandCardUsability();
                return;
            }
            selectCardPanel.instance.showChooseCard(deckManager.dropDeck, num);

        }
    }

    public static void turntoreturn()
    {//负能量牌放回弃牌堆
        // Gathers hand cards whose cost parses to a negative number and whose action is not 1. The
        // panel only opens when at least one such card exists.
        List<cardInformation> cardList = new List<cardInformation>();
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            cardInformation c = handField.instance.cardList[i].myUIcard.card;
            int energyD = 0;
            int.TryParse(c.energy, out energyD);
            if (energyD < 0)
            {//负能量

                if (c.action != 1)
                {//区分普通卡和事件卡
                    cardList.Add(c);
                }
            }
        }
        if (cardList.Count > 0)
        {
            selectCardPanel.instance.showReturnCard(cardList);
        }
    }

    public static void addgoldcard(cardEffectInformation cardEffect)
    {//加入金卡
        // Pools quality 3 cards that are neutral (profession 0) or of the hero's profession.
        // param1 random picks are added with replacement.
        List<cardInformation> cardList = new List<cardInformation>();
        for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
        {
            if (loadJson.allCard.allCardInformation[i].quality == 3)
            {
                if (loadJson.allCard.allCardInformation[i].profession == 0 || loadJson.allCard.allCardInformation[i].profession == hero.p)
                {
                    cardList.Add(loadJson.allCard.allCardInformation[i]);
                }

            }
        }
        int num = 0;
        int.TryParse(cardEffect.effectParam1, out num);
        for (int i = 0; i < num; i++)
        {
            int random = UnityEngine.Random.Range(0, cardList.Count);
            handField.instance.addCard(cardList[random]);
        }
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();
    }

    public static void goldaward(cardEffectInformation cardEffect)
    {//黄金极品赏赐
        // param1 is parsed with int.Parse, which throws on a non-numeric value.
        hero.gold += int.Parse(cardEffect.effectParam1);
    }

    public static void summonpet(cardEffectInformation cardEffect)
    {//召唤宠物
        // param3 "2" makes the pet stay, and any other value leaves alwaysStay false. param2 has
        // to parse as an integer.
        bool alwaysStay = false;
        if (cardEffect.effectParam3 == "1")
        {
            alwaysStay = false;
        }
        if (cardEffect.effectParam3 == "2")
        {
            alwaysStay = true;
        }
        petControl.instance.createPet(cardEffect.effectParam1, int.Parse(cardEffect.effectParam2), alwaysStay);
        // The batch is queued even without a particle, in which case it holds no entries.
        damageUI damageui = new damageUI();
        damageui.colorType = 1;
        if (cardEffect.particle != "")
        {
            damageui.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);//获取伤害定位
            damageui.damage.Add(1);//获取伤害数值
            damageui.type.Add(4);//获取伤害类型  1黑色伤害 2红色 4Buff颜色
            damageui.effectList.Add(cardEffect.particle);//获取特效

        }
        BattleUIcontrol.instance.damageUIList.Add(damageui);

    }

    public static void petchangeattr(cardEffectInformation cardEffect)
    {
        // param2 and param3 are the attribute ID and value. The change is applied to the first
        // roster entry in petList with the matching ID, then to every on-field pet icon whose
        // monster has that ID.
        for (int i = 0; i < petControl.instance.petList.Count; i++)
        {
            if (petControl.instance.petList[i].ID == cardEffect.effectParam1)
            {
                attrControl.targetMonster = petControl.instance.petList[i];
                attrControl.isHero = false;
                attrControl.changeAttr(cardEffect.effectParam2, cardEffect.effectParam3, true);
                break;
            }
        }
        for (int i = 0; i < petControl.instance.petIconList.Count; i++)
        {
            if (petControl.instance.petIconList[i].theMonster.ID == cardEffect.effectParam1)
            {
                attrControl.targetMonster = petControl.instance.petIconList[i].theMonster;
                attrControl.isHero = false;
                attrControl.changeAttr(cardEffect.effectParam2, cardEffect.effectParam3, true);
            }
        }
    }
    public static void attackorder(cardEffectInformation cardEffect)
    {//在场宠物攻击某目标一次
        // Every on-field pet with the matching ID attacks, using the card's target code with 0 and
        // the default hit particle as the remaining arguments.
        for (int i = 0; i < petControl.instance.petIconList.Count; i++)
        {
            if (petControl.instance.petIconList[i].theMonster.ID == cardEffect.effectParam1)
            {
                petSkill.attack(petControl.instance.petIconList[i],cardEffect.target,0, "particle/攻击伤害");
            }
        }
    }

    public static void petaddpassive(cardEffectInformation cardEffect)
    {//某宠物增加被动
        // Appends param2 to the roster entry's comma-separated passiveList string: "" becomes "x",
        // and "x" becomes "x,y". Every matching roster entry is updated, not just the first.
        for (int i = 0; i < petControl.instance.petList.Count; i++)
        {
            if (petControl.instance.petList[i].ID == cardEffect.effectParam1)
            {
                if (petControl.instance.petList[i].passiveList == "")
                {
                    petControl.instance.petList[i].passiveList += cardEffect.effectParam2;
                }
                else
                {
                    petControl.instance.petList[i].passiveList += "," + cardEffect.effectParam2;
                }
            }
        }
        for (int i = 0; i < petControl.instance.petIconList.Count; i++)
        {
            if (petControl.instance.petIconList[i].theMonster.ID == cardEffect.effectParam1)
            {
                // On-field pets also get passive objects from allMPassiveInformation right away,
                // under the same sameID rule as addpassive.
                passivePControl passive = petControl.instance.petIconList[i].gameObject.GetComponent<passivePControl>();

                string[] pas1 =cardEffect.effectParam2.Split(',');
                foreach (string item in pas1)
                {
                    for (int j = 0; j < loadJson.allPassive.allMPassiveInformation.Count; j++)
                    {
                        if (loadJson.allPassive.allMPassiveInformation[j].ID == item)
                        {
                            if(loadJson.allPassive.allMPassiveInformation[j].sameID==1)//不允许相同的ID被动
                            {
                                if (passive.passiveList.Contains(loadJson.allPassive.allMPassiveInformation[j]))
                                {//被动列表含有这个被动，跳过
                                    break;
                                }
                            }
                            passive.passiveList.Add(loadJson.allPassive.allMPassiveInformation[j]);
                            break;
                        }
                    }

                }
                petControl.instance.petIconList[i].showBuff();
            }
        }
    }

    //宠物技能冷却清零
    public static void petskillcold(cardEffectInformation cardEffect)
    {
        for (int i = 0; i < petControl.instance.petIconList.Count; i++)
        {
            if (petControl.instance.petIconList[i].theMonster.ID == cardEffect.effectParam1)
            {
                monsterClass monster = petControl.instance.petIconList[i].theMonster;
                for (int j = 0; j < monster.skillList.Count; j++)
                {
                    // Only skills with remaining cooldown are reset to 0, and the icon is notified
                    // about each one.
                    if (monster.skillList[j].cold2 > 0)
                    {
                        monster.skillList[j].cold2 = 0;
                        petControl.instance.petIconList[i].skillCold(monster.skillList[j].ID, monster.skillList[j].cold2);
                    }
                }
            }
        }
    }

    public static void buffdurationplus(cardEffectInformation cardEffect)
    {
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            // Every hero buff with a duration other than -1, buffclass 0 and a positive attrValue
            // is extended by param1. param1 is parsed with int.Parse.
            if (buffControl.instance.buffAll[i].duration != -1 && buffControl.instance.buffAll[i].buffclass == 0 &&buffControl.instance.buffAll[i].attrValue>0)
            {
                buffControl.instance.buffAll[i].duration += int.Parse(cardEffect.effectParam1);
            }
        }
        heroIconUI.instance.showBuff();
    }

    public static void doublebuffeffect(cardEffectInformation cardEffect)
    {//永久提升增益效果
        // Uses the same filter as buffdurationplus.
        List<buffInformation> buffList = new List<buffInformation>();
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {//选择增益buff
            if (buffControl.instance.buffAll[i].duration != -1 && buffControl.instance.buffAll[i].buffclass == 0 && buffControl.instance.buffAll[i].attrValue > 0)
            {
                buffList.Add(buffControl.instance.buffAll[i]);
            }
        }
        int num = int.Parse(cardEffect.effectParam1);
        // Applies to up to param1 distinct random buffs. Each grants its current attrValue to the
        // hero permanently and then doubles its own value: a buff of 5 gives +5 permanently and
        // becomes 10. The loop stops early when candidates run out.
        for (int i = 0; i < num; i++)
        {
            if (buffList.Count == 0) break;
            int random = UnityEngine.Random.Range(0, buffList.Count);
            //对主角属性加成随机一个添加的buff
            attrControl.isHero = true;
            attrControl.changeAttr(buffList[random].attrID, buffList[random].attrValue.ToString(),true);
            //临时加成的buff属性变化
            buffList[random].attrValue *= 2;
            buffList.Remove(buffList[random]);
        }
        heroIconUI.instance.showBuff();
    }

    public static void bearburst(cardEffectInformation cardEffect)
    {//血继限界
        for (int i = 0; i < petControl.instance.petIconList.Count; i++)
        {
            // Applies only to on-field pets whose ID is "bear".
            if (petControl.instance.petIconList[i].theMonster.ID == "bear")
            {
                petIconUI petUI = petControl.instance.petIconList[i];
                int hpBefore = petUI.theMonster.currentHP;
                // The HP target is basicHP times param1 over 100, truncated: 200 with "30" gives
                // 60.
                int hpAfter = (int)(petUI.theMonster.basicHP * int.Parse(cardEffect.effectParam1) / 100f);
                if (hpBefore > hpAfter)
                {
                    petUI.theMonster.currentHP = hpAfter;
                    petUI.gameObject.GetComponent<passivePControl>().changeHp(hpBefore, hpAfter, petUI.theMonster.basicHP);
                    attrControl.targetMonster = petUI.theMonster;
                    attrControl.isHero = false;
                    // HP lost is divided by param2 with integer division: losing 90 with "10" adds
                    // 9 to attribute "31". Nothing happens if HP is already at or below the
                    // target.
                    int value = (hpBefore - hpAfter) / int.Parse(cardEffect.effectParam2);
                    attrControl.changeAttr("31", value.ToString(), true);
                }
            }
        }

    }

    public static void buffsumdamage(cardEffectInformation cardEffect, monsterIconUI monster)
    {//指定数值+每种增益buff数量相关攻击
     //攻击目标，单体1，群体2，随机3
        List<monsterIconUI> targetList = new List<monsterIconUI>();
        int target = cardEffect.target;
        switch (target)
        {
            case 1:
                targetList.Add(monster);
                break;
            case 2:
                targetList = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 3:
                int random = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                targetList.Add(monsterInBattle.instance.monsterIconList[random]);
                break;
        }
        int num = 0;
        // Counts the hero's buff entries with buffclass 0. Damage is param1 plus that count times
        // param2, floored at 1: "5" with 3 entries and "2" gives 11.
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].buffclass == 0)
            {
                num++;
            }
        }
        damage = int.Parse(cardEffect.effectParam1) + num * int.Parse(cardEffect.effectParam2);
        if (damage < 1)
        {
            damage = 1;
        }
        trueD((int)damage, cardEffect, targetList);
    }

    public static void petaddskill(cardEffectInformation cardEffect)
    {
        // For each matching roster pet, each skill ID in param2 found in allmSkillInformation is
        // added as a new mSkill with its fields copied. cold2 starts at 0, the same value
        // petskillcold resets to. IDs with no match add nothing.
        for (int i = 0; i < petControl.instance.petList.Count; i++)
        {
            if (petControl.instance.petList[i].ID == cardEffect.effectParam1)
            {
                string[] pas1 = cardEffect.effectParam2.Split(',');
                foreach (string item in pas1)
                {
                    for (int k = 0; k < loadJson.allMonster.allmSkillInformation.Count; k++)
                    {
                        mSkill skill = new mSkill();
                        if (loadJson.allMonster.allmSkillInformation[k].ID == item)
                        {
                            skill.ID = loadJson.allMonster.allmSkillInformation[k].ID;
                            skill.des = loadJson.allMonster.allmSkillInformation[k].des;
                            skill.cold = loadJson.allMonster.allmSkillInformation[k].cold;
                            skill.cold2 = 0;
                            skill.weight = loadJson.allMonster.allmSkillInformation[k].weight;
                            skill.effectList = loadJson.allMonster.allmSkillInformation[k].effectList;
                            skill.name = loadJson.allMonster.allmSkillInformation[k].name;
                            skill.image = loadJson.allMonster.allmSkillInformation[k].image;
                            petControl.instance.petList[i].skillList.Add(skill);

                            break;
                        }
                    }

                }
            }
        }
    }

    public static void buffnotdispel()
    {//当前增益buff不可消除
        // Marks every hero buff of class 0 as not dispellable.
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].buffclass == 0)
            {
                buffControl.instance.buffAll[i].dispel = false;
            }
        }
    }

    public static void buffeffectforever(cardEffectInformation cardEffect)
    {//当前最强buff效果永久化
        // Uses the buff stored as buffend on passiveControl. If its value is positive, param1
        // percent of it, truncated, is added to the hero: 12 with "50" gives 6.
        buffInformation buff = passiveControl.instance.buffend;
        if (buff.attrValue > 0)
        {
            int value = (int)(buff.attrValue * int.Parse(cardEffect.effectParam1) / 100f);
            attrControl.isHero = true;
            attrControl.changeAttr(buff.attrID, value.ToString(), true);
        }
    }

    public static void healdamage(cardEffectInformation cardEffect, monsterIconUI monster)
    {//生命恢复量相关伤害
     //攻击目标，单体1，群体2，随机3
        List<monsterIconUI> targetList = new List<monsterIconUI>();
        int target = cardEffect.target;
        switch (target)
        {
            case 1:
                targetList.Add(monster);
                break;
            case 2:
                targetList = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 3:
                int random = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                targetList.Add(monsterInBattle.instance.monsterIconList[random]);
                break;
        }
        // Uses passiveControl.instance.value as the damage, floored at 1, and sends it through
        // trueD.
        damage = passiveControl.instance.value;
        if (damage < 1)
        {
            damage = 1;
        }
        trueD((int)damage, cardEffect, targetList);
    }
}
