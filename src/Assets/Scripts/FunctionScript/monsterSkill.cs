/*
 * Resolves monster skills during a battle. skillEffectExecute finds an effect record by ID in the
 * loaded card-effect data, checks its optional condition, and passes it to action, which
 * dispatches on actionType to one static handler. Damage handlers roll hit and crit, subtract
 * defence and shield, call passive hooks on attacker and target in a fixed order, and write each
 * target's position, number, type and particle path into a damageUI batch that is appended to
 * BattleUIcontrol.instance.damageUIList for display. The static fields damage, def, pet and
 * currentDamageUI carry working values between a handler, its helpers and the hooks it calls.
 * Other handlers heal or shield monsters, add buffs and passives, change attributes, summon or
 * transform monsters, and change the hero's deck, hand, energy and buffs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class monsterSkill : MonoBehaviour
{
    /// <summary>
    /// attack writes false here when a target's hit roll misses; nothing in this class writes true
    /// back.
    /// </summary>
    public static bool hitbool = true;
    /// <summary>
    /// Result of the latest crit roll in attack. It is set before afterCrit runs, so hooks called
    /// after the roll can read it.
    /// </summary>
    public static bool critbool = false;
    /// <summary>
    /// Multiplier applied to the monster's ATK on a crit. With the default 2, an ATK of 10 becomes
    /// 20 before defence is subtracted.
    /// </summary>
    public static float critDamage = 2;
    /// <summary>
    /// Defence of the target being processed. It is static so that the beforeComputeDamage hook, or
    /// ignoredefence, can change it after attack assigns it and before the damage formula reads it.
    /// </summary>
    public static int def = 0;
    /// <summary>
    /// Shared working damage value. attack and the true-damage handlers compute it, hooks and
    /// increasedamage may adjust it, and the helpers and suckblood read it afterwards. Shield
    /// absorption subtracts from it in place, which is why callers recompute it before each new
    /// target group.
    /// </summary>
    public static float damage;
    /// <summary>
    /// Outcome of the condition check in skillEffectExecute. It starts true each time and is
    /// changed only when the effect has a condition.
    /// </summary>
    public static bool trigger = true;
    /// <summary>
    /// Pet chosen by the most recent pet-targeting step. attack, the random-target branches and the
    /// buff and attribute handlers overwrite it, and later code in the same call reads it.
    /// </summary>
    public static petIconUI pet = new petIconUI();
    /// <summary>
    /// Batch shared by truedamage, thornybucket, xenergy, poisonburst, imprintburst and the helpers
    /// truedamageHero and truedamagePet. Each entry handler replaces it with a new batch before the
    /// helpers append entries, then adds it to damageUIList once.
    /// </summary>
    private static damageUI currentDamageUI = new damageUI();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 常规伤害并获得技能效果提示
    /// </summary>
    /// <param name="cm"></param>详细信息，方便做判断
    /// <param name="target"></param>目标
    /// <param name="value"></param>附加值
    /// <param name="particle"></param>附加特效
    public static void attack(monsterIconUI cm,int target,int value,string particle)
    {
        //伤害判断
        bool isHero = true;
        // Target codes: 1 is the hero only, 2 is the hero plus every pet, and 3 is one random
        // member of the hero's side. Any other code leaves the list empty, so only the batch
        // append, lifesteal and the attacker's own hooks run.
        List<GameObject> targetList = new List<GameObject>();
        switch (target)
        {
            case 1:
                 targetList.Add(heroIconUI.instance.heroIcon);
                break;
            case 2:
                targetList.Add(heroIconUI.instance.heroIcon);
                for (int i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    targetList.Add(petControl.instance.petIconList[i].gameObject) ;
                }
                break;
            case 3:
                // The float Random.Range includes both ends, so the roll lies in [0, pets+1] and
                // values up to 1 pick the hero. With 3 pets, ra is 4 and the hero is picked about
                // one time in four. With no pets, ra is 1, so every roll picks the hero.
                float ra = petControl.instance.petIconList.Count + 1;
                if (UnityEngine.Random.Range(0, ra) <= 1)
                {
                    targetList.Add(heroIconUI.instance.heroIcon);
                }
                else if(petControl.instance.petIconList.Count > 0)
                {
                    // The integer Random.Range excludes its upper bound, so the index is always a
                    // valid pet position.
                    targetList.Add(petControl.instance.petIconList[UnityEngine.Random.Range(0, petControl.instance.petIconList.Count)].gameObject);
                }
                break;
        }
        // This local batch, not the static field, collects the entries for every target of this
        // attack. It is appended once, after the loop.
        damageUI currentDamageUI = new damageUI();
        monsterClass theMonster = cm.theMonster;
        GameObject cMonster = cm.gameObject;
        GameObject theTarget = null;
        for(int i= 0; i < targetList.Count; i++)
        {
            theTarget = targetList[i];
            // The GameObject tag, not the source list, decides whether the hero or the pet stats
            // and hooks are used for this target.
            if (targetList[i].tag == "hero")
            {
                isHero = true;
            }
            if (targetList[i].tag == "pet")
            {
                isHero = false;
                // Stored in the static field so that the rest of this iteration and the hooks it
                // calls work on the same pet.
                pet = targetList[i].GetComponent<petIconUI>();
            }
            //判断对方的闪避
            int outHit;
            if (isHero)
            {
                // The hit chance in percent is the attacker's HIT minus the target's DODGE. For
                // example, HIT 95 against DODGE 10 gives 85.
                outHit = theMonster.currentHIT - hero.theHero.currentDODGE;
            }
            else
            {
                outHit = theMonster.currentHIT - pet.theMonster.currentDODGE;
            }

            // The roll is uniform over 0 to 100, so with outHit 85 about 15% of attacks miss. At
            // 100 or more an attack never misses, and at 0 or less it misses on almost every roll.
            if (UnityEngine.Random.Range(0f, 100f) > outHit)
            {
                hitbool = false;
                //闪避后执行的被动特效
                if (isHero)
                {
                    // Dodge passives run before the dodge entry is recorded. The hero's hook
                    // receives both attacker and target, while the pet's hook receives only the
                    // attacker.
                    heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterDodge(cMonster, theTarget);
                }
                else
                {
                    theTarget.GetComponent<passivePControl>().afterDodge(cMonster);
                }
                if (isHero)
                {
                    currentDamageUI.position.Add(heroIconUI.instance.heroIcon.transform.localPosition);
                }
                else
                {
                    // Pet icons are nested under a parent, so the parent's local position is added
                    // to place the number in the shared space.
                    currentDamageUI.position.Add(pet.gameObject.transform.localPosition + pet.gameObject.transform.parent.localPosition);
                }
                // On a dodge the entry's number is the static damage as it stands, which has not
                // been computed for this target. Type 3 marks the entry as a dodge.
                currentDamageUI.damage.Add((int)damage);
                currentDamageUI.type.Add(3);
                currentDamageUI.effectList.Add("particle/闪避");
                // A dodge skips the crit roll, damage, shield, thorns and the death check for this
                // target only. The loop continues with the next target.
                continue;
            }

            //判断怪物暴击
            float outCrit = 1;
            // The crit chance is currentCRIT percent. With CRIT 20, a roll above 20 is a normal
            // hit, so about 20% of hits crit.
            if (UnityEngine.Random.Range(0f, 100f) > theMonster.currentCRIT)
            {
                critbool = false;
            }
            else
            {
                critbool = true;
            }
            if (critbool)
            {
                outCrit = critDamage;
                // afterCrit runs only on a crit, and before defence is read, so it can still
                // change values used by the formula.
                cMonster.GetComponent<passiveMControl>().afterCrit();//暴击后执行的被动特效
            }
            else
            {
                outCrit = 1;
            }

            //判断对方的防御和自己的技能加成
            if (isHero)
            {
                // def is written first and then beforeComputeDamage runs, so a hook that zeroes or
                // changes def affects this hit's formula.
                def = hero.theHero.currentDEF;
            }
            else
            {
                def = pet.theMonster.currentDEF;
            }
            //伤害前被动触发
            cMonster.GetComponent<passiveMControl>().beforeComputeDamage();
            // For example, ATK 12 with a crit (2), defence 5 and a skill bonus of 3 gives 12*2-5+3
            // = 22. The same hit without a crit gives 12-5+3 = 10.
            damage = theMonster.currentATK * outCrit - def + value;
            //保证每次伤害不小于1
            if (damage < 1)
            {
                damage = 1;
            }
            //后续效果进行补偿
            cMonster.GetComponent<passiveMControl>().beforeHPm(true);
            if (isHero)
            {
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().beforeHPm(cMonster, theTarget);
            }
            else
            {
                theTarget.GetComponent<passivePControl>().beforeHPm(false);
            }

            // The displayed number is the damage before the shield is subtracted, so a hit fully
            // absorbed by a shield still shows its full amount.
            currentDamageUI.damage.Add((int)damage);//当前被英雄受到的伤害值
            // Type 2 marks a crit entry and type 1 a normal hit.
            if (critbool)
            {
                currentDamageUI.type.Add(2);
            }
            else
            {
                currentDamageUI.type.Add(1);
            }
            int hpBeforeDamage = 0;

            if (isHero)//如果打到英雄停下来直接继续走相同的程序就行
            {
                hpBeforeDamage = hero.theHero.currentHP;
                currentDamageUI.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
                // When the shield is no larger than the damage, the shield is used up and the rest
                // goes to HP. For example, shield 5 against damage 22 leaves shield 0 and takes 17
                // HP. Shield 30 against 22 leaves shield 8 and HP untouched.
                if (hero.theHero.shield <= damage)
                {
                    // An empty particle on the effect falls back to the default hit particle.
                    // Otherwise the effect's own particle is used.
                    if (particle == "")
                    {
                        currentDamageUI.effectList.Add("particle/攻击伤害");
                    }
                    else
                    {
                        currentDamageUI.effectList.Add(particle);
                    }
                    damage -= hero.theHero.shield;
                    hero.theHero.shield = 0;
                    // The cast truncates any fractional part of damage, for example after a
                    // percentage change, before it is taken from HP.
                    hero.theHero.currentHP -= (int)damage;
                    //伤害后被动效果触发
                    theTarget = heroIconUI.instance.heroIcon;
                    cMonster.GetComponent<passiveMControl>().afterHPm(cMonster, theTarget);
                    // The attacker's after-HP hook runs before the target's, and both run only
                    // when HP was reached. changeHp then reports before, after and maximum HP.
                    theTarget.GetComponent<passiveControl>().afterHPm(cMonster, theTarget);

                    theTarget.GetComponent<passiveControl>().changeHp(hpBeforeDamage, hero.theHero.currentHP, hero.theHero.basicHP);
                }
                else
                {
                    // A hit fully absorbed by the shield records the shield particle and calls
                    // neither the after-HP hooks nor changeHp.
                    hero.theHero.shield -= (int)damage;
                    currentDamageUI.effectList.Add("particle/护盾格挡");
                }
            }
            else
            {
                // The pet branch mirrors the hero branch but uses the pet's monster data and the
                // passivePControl hooks.
                hpBeforeDamage = pet.theMonster.currentHP;
                currentDamageUI.position.Add(pet.gameObject.transform.localPosition + pet.gameObject.transform.parent.localPosition);
                if (pet.theMonster.shield <= damage)
                {
                    if (particle == "")
                    {
                        currentDamageUI.effectList.Add("particle/攻击伤害");
                    }
                    else
                    {
                        currentDamageUI.effectList.Add(particle);
                    }
                    damage -= pet.theMonster.shield;
                    pet.theMonster.shield = 0;
                    pet.theMonster.currentHP -= (int)damage;
                    //伤害后被动效果触发
                    theTarget = pet.gameObject;
                    cMonster.GetComponent<passiveMControl>().afterHPm(cMonster, theTarget);
                    theTarget.GetComponent<passivePControl>().afterHPm(cMonster, theTarget);

                    theTarget.GetComponent<passivePControl>().changeHp(hpBeforeDamage, pet.theMonster.currentHP, pet.theMonster.basicHP);
                }
                else
                {
                    pet.theMonster.shield -= (int)damage;
                    currentDamageUI.effectList.Add("particle/护盾格挡");
                }
            }

            //攻击后判断目标被动触发
            if (isHero)
            {
                // The target's afterAttack runs whether or not the shield absorbed the hit.
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterAttack(false);//传值怪物来触发嗜血特效
            }
            else
            {
                theTarget.GetComponent<passivePControl>().afterAttack(false);
            }

            //怪物如果是百分比反击类
            int thornyValue = 0;
            if (isHero)
            {
                // Thorns reflect a flat amount equal to the target's currentThorny back to the
                // attacker. The reflection ignores defence, crit and the minimum-1 rule.
                thornyValue = hero.theHero.currentThorny;
            }
            else
            {
                thornyValue = pet.theMonster.currentThorny;
            }
            if (thornyValue > 0)
            {
                // The reflected damage gets its own entry in the same batch, placed at the
                // attacking monster.
                currentDamageUI.position.Add(cMonster.transform.localPosition + cMonster.transform.parent.localPosition);
                currentDamageUI.damage.Add(thornyValue);
                currentDamageUI.type.Add(1);
                // The attacker's shield absorbs thorns first. Thorny 4 against a shield of 1
                // leaves shield 0 and takes 3 HP. Against a shield of 6 it leaves shield 2 and no
                // HP loss.
                if (theMonster.shield <= thornyValue)
                {
                    currentDamageUI.effectList.Add("particle/攻击伤害");
                    int hpBeforeDamageT = theMonster.currentHP;
                    thornyValue -= theMonster.shield;
                    theMonster.shield = 0;
                    theMonster.currentHP -= thornyValue;

                    cMonster.GetComponent<passiveMControl>().changeHp(hpBeforeDamageT, theMonster.currentHP, theMonster.basicHP);
                }
                else
                {
                    theMonster.shield -= thornyValue;
                    currentDamageUI.effectList.Add("particle/护盾格挡");
                }
            }

            // Death is checked after thorns and hooks, so the target's hooks see the hit before
            // heroDie or petDie runs. heroDie receives the attacking monster.
            if (isHero)
            {
                if (hero.theHero.currentHP <= 0)
                {
                    systemControl.instance.heroDie(cMonster);
                }
            }
            else
            {
                if (pet.theMonster.currentHP <= 0)
                {
                    petControl.instance.petDie(pet.gameObject);
                }
            }
        }

        // The batch is added only after every target is processed, so all of this attack's numbers
        // form one display group.
        BattleUIcontrol.instance.damageUIList.Add(currentDamageUI);

        //修改怪物吸血
        xixue(cm);
        //攻击后自己怪物被动程序的触发
        cMonster.GetComponent<passiveMControl>().afterAttack(true);

        // The attacker's own death is checked last, so thorns that drop its HP to 0 or below end
        // it only after it has hit every target.
        if (theMonster.currentHP <= 0)
        {
            monsterInBattle.instance.monsterDie(cMonster);
        }
    }

    /// <summary>
    /// Applies the lifesteal collected in BattleUIcontrol.instance.suckblood by suckblood. It does
    /// nothing when that batch has no entry. Otherwise it heals by the first amount, capped at
    /// basicHP, reports the change through changeHp, queues the batch for display and replaces it
    /// with a fresh one so the same amount is not applied twice. For example, HP 40 of 50 with 15
    /// pending becomes 50.
    /// </summary>
    public static void xixue(monsterIconUI cm)
    {
        monsterClass theMonster = cm.theMonster;
        GameObject cMonster = cm.gameObject;
        if (BattleUIcontrol.instance.suckblood.position.Count > 0)
        {
            int xixue = theMonster.currentHP;
            theMonster.currentHP += BattleUIcontrol.instance.suckblood.damage[0];
            if (theMonster.currentHP > theMonster.basicHP)
            {
                theMonster.currentHP = theMonster.basicHP;
            }
            cMonster.GetComponent<passiveMControl>().changeHp(xixue, theMonster.currentHP, theMonster.basicHP);
            BattleUIcontrol.instance.damageUIList.Add(BattleUIcontrol.instance.suckblood);
            BattleUIcontrol.instance.suckblood = new damageUI();
        }
    }
    /// <summary>
    /// 技能效果执行器
    /// </summary>
    /// <param name="effectID">卡牌技能效果组ID</param>
    public static void skillEffectExecute(string effectID)
    {
        // A linear search keeps the first effect whose ID matches. If none matches, skillEffect
        // stays as the newly constructed record.
        cardEffectInformation skillEffect = new cardEffectInformation();
        for (int i = 0; i < loadJson.allCardEffect.allMonsterSkill.Count; i++)
        {
            if (loadJson.allCardEffect.allMonsterSkill[i].ID == effectID)
            {
                skillEffect = loadJson.allCardEffect.allMonsterSkill[i];
                break;
            }
        }
        // This only logs. Execution continues with whatever record skillEffect holds.
        if (skillEffect.ID == "")
        {
            Debug.Log("skillEffect.ID is Null!");
        }
        trigger = true;//默认为条件满足
        // Only an effect with a non-empty cond is checked, using triggerMControl.conditionJudge
        // with the current monster. An unconditional effect always proceeds.
        if (skillEffect.cond != "")//如果技能触发有附加条件
        {
            trigger = triggerMControl.conditionJudge(skillEffect, monsterStage.currentMonster);
        }
        if (!trigger)
        {
            return;
        }

        // The acting monster is always monsterStage.currentMonster, so that must be set before a
        // skill executes.
        action(monsterStage.currentMonster, skillEffect);
    }

    /// <summary>
    /// Dispatches on actionType. An unknown type falls to default and does nothing. Handlers that
    /// take only skillEffect act on the hero, the deck, the hand or the shared static values rather
    /// than on a monster.
    /// </summary>
    public static void action(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        //效果分支
        switch (skillEffect.actionType)
        {
            case "attack":
                // effectParam1 is parsed as the flat damage bonus. int.Parse throws if it is not
                // an integer.
                attack(cm, skillEffect.target, int.Parse(skillEffect.effectParam1), skillEffect.particle);
                break;
            case "truedamage":
                truedamage(cm, skillEffect);
                break;
            case "addhp": 
                addhp(cm, skillEffect);
                break;
            case "addshield":
                addshield(cm, skillEffect);
                break;
            case "addbuff":
                addbuff(cm, skillEffect);
                break;
            case "changeattr":
                changeattr(cm, skillEffect);
                break;
            case "addpassive":
                addpassive(skillEffect);
                break;
            case "increasedamage":
                increasedamage(skillEffect);
                break;
            case "decreasedamage":
                decreasedamage(skillEffect);
                break;
            case "ignoredefence":
                ignoredefence();
                break;
            case "suckblood":
                suckblood(cm);
                break;
            case "bleedingdebuff":
                bleedingdebuff(skillEffect);
                break;
            case "dispersebuff":
                dispersebuff(skillEffect);
                break;
            case "transformstate":
			    transformstate(cm, skillEffect);
                break;
            case "summon":
                summon(skillEffect);
                break;
            case "thornybucket":
                thornybucket(cm, skillEffect);
                break;
            case "xenergy":
                xenergy(cm, skillEffect);
                break;
            case "discardlimit":
                discardlimit(skillEffect);
                break;
            case "bleedingheal":
                bleedingheal(cm, skillEffect);
                break;
            case "suckenergy":
                suckenergy(skillEffect);
                break;
            case "randomconsumption":
                randomconsumption();
                break;
            case "deletecard":
                deletecard(skillEffect);
                break;
            case "addcard":
                addcard(skillEffect);
                break;
            case "poisondebuff":
                poisondebuff(skillEffect);
                break;
            case "doublepoison":
                doublepoison();
                break;
            case "poisonburst":
                poisonburst(cm, skillEffect);
                break;
            case "imprintburst":
                imprintburst(cm, skillEffect);
                break;
            case "discard":
                discard(skillEffect);
                break;
            case "drawcard":
                drawcard(skillEffect);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 无视防御的伤害
    /// </summary>
    public static void truedamage(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        // True damage skips the hit roll, crit and defence. It starts a fresh static batch that
        // truedamageHero and truedamagePet append to.
        currentDamageUI = new damageUI();
        //伤害判断
        bool isHero = true;
        List<petIconUI> targetList = new List<petIconUI>();
        int target = skillEffect.target;
        switch (target)
        {
            case 1:
                // Target codes match attack: 1 is the hero, 2 is the hero and all pets, 3 is one
                // random member. The base amount is effectParam1.
                damage = int.Parse(skillEffect.effectParam1);
                truedamageHero(cm, skillEffect);
                break;
            case 2:
                damage = int.Parse(skillEffect.effectParam1);
                truedamageHero(cm, skillEffect);

                // The helper iterates over this copy, so any change petDie makes to petControl's
                // list does not affect the loop.
                targetList = new List<petIconUI>(petControl.instance.petIconList);
                // damage is reparsed because truedamageHero reduced it by the hero's shield in
                // place.
                damage = int.Parse(skillEffect.effectParam1);
                truedamagePet((int)damage, cm, targetList, skillEffect);

                break;
            case 3:
                damage = int.Parse(skillEffect.effectParam1);
                float ra = petControl.instance.petIconList.Count + 1;
                isHero = true;
                // Same weighted roll as attack: a roll of 1 or less in [0, pets+1] picks the hero.
                // With no pets, the hero is always picked.
                if (UnityEngine.Random.Range(0, ra) <= 1)
                {
                    isHero = true;
                }
                else
                {
                    isHero = false;
                }
                // A random pet is chosen whenever pets exist, even when the roll picked the hero,
                // so the static pet changes either way.
                if (petControl.instance.petIconList.Count > 0)
                {
                    targetList.Clear();
                    pet = petControl.instance.petIconList[UnityEngine.Random.Range(0, petControl.instance.petIconList.Count)];
                    targetList.Add(pet);
                }

                if (isHero)
                {
                    truedamageHero(cm, skillEffect);
                }
                else
                {
                    truedamagePet((int)damage, cm, targetList, skillEffect);
                }

                break;
        }
        // The batch is queued before lifesteal and the attacker's afterAttack, matching the order
        // in attack.
        BattleUIcontrol.instance.damageUIList.Add(currentDamageUI);

        //修改怪物吸血
        xixue(cm);
        //攻击后自己怪物被动程序的触发
        cm.gameObject.GetComponent<passiveMControl>().afterAttack(true);
    }

    /// <summary>
    /// Applies the current static damage to the hero and appends to the static batch, so the caller
    /// must set both first. Compared with attack, there is no thorns reflection, no crit type and
    /// no minimum-1 clamp here.
    /// </summary>
    public static void truedamageHero(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        GameObject cMonster = cm.gameObject;
        GameObject theTarget;
        int hpBeforeDamage = 0;
        theTarget = heroIconUI.instance.heroIcon;
        //后续效果补偿
        cMonster.GetComponent<passiveMControl>().beforeHPm(true);
        // The before-HP hooks run before HP is snapshotted, so the recorded before value already
        // includes any change they make.
        theTarget.GetComponent<passiveControl>().beforeHPm(cMonster, theTarget);
        hpBeforeDamage = hero.theHero.currentHP;
        currentDamageUI.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
        // The shown number is the damage before shield subtraction.
        currentDamageUI.damage.Add((int)damage);
        currentDamageUI.type.Add(1);
        // The shield works as in attack: 10 damage against a shield of 3 leaves shield 0 and takes
        // 7 HP.
        if (hero.theHero.shield <= damage)
        {
            if (skillEffect.particle == "")
            {
                currentDamageUI.effectList.Add("particle/攻击伤害");
            }
            else
            {
                currentDamageUI.effectList.Add(skillEffect.particle);
            }
            damage -= hero.theHero.shield;
            hero.theHero.shield = 0;
            hero.theHero.currentHP -= (int)damage;
            //伤害后被动效果触发
            cMonster.GetComponent<passiveMControl>().afterHPm(cMonster, theTarget);
            theTarget.GetComponent<passiveControl>().afterHPm(cMonster, theTarget);

            theTarget.GetComponent<passiveControl>().changeHp(hpBeforeDamage, hero.theHero.currentHP, hero.theHero.basicHP);
        }
        else
        {
            // A fully absorbed hit shows the shield particle and skips the after-HP hooks and
            // changeHp.
            hero.theHero.shield -= (int)damage;
            currentDamageUI.effectList.Add("particle/护盾格挡");
        }

        //攻击后判断目标被动触发
        theTarget.GetComponent<passiveControl>().afterAttack(false);//传值怪物来触发嗜血特效
        // Death is checked after the target's afterAttack hook.
        if (hero.theHero.currentHP <= 0)
        {
            systemControl.instance.heroDie(cMonster);
        }
    }

    /// <summary>
    /// Applies da to each pet in the list in turn. Each pet gets its own hooks, entry, shield
    /// handling and death check.
    /// </summary>
    public static void truedamagePet(int da, monsterIconUI cm, List<petIconUI> targetList, cardEffectInformation skillEffect)
    {
        GameObject cMonster = cm.gameObject;
        GameObject theTarget;
        int hpBeforeDamage = 0;
        for(int i= 0; i < targetList.Count; i++)
        {
            // damage is reset to da for every pet because the previous pet's shield was subtracted
            // from it. For example, with da 10, a first pet with shield 4 takes 6, and the next
            // pet starts again from 10.
            damage = da;
            theTarget = targetList[i].gameObject;
            hpBeforeDamage = targetList[i].theMonster.currentHP;
            //后续效果补偿
            cMonster.GetComponent<passiveMControl>().beforeHPm(true);
            theTarget.GetComponent<passivePControl>().beforeHPm(false);
            // The pet's position is offset by its parent's, as in attack.
            currentDamageUI.position.Add(targetList[i].gameObject.transform.localPosition + targetList[i].gameObject.transform.parent.localPosition);
            currentDamageUI.damage.Add((int)damage);
            currentDamageUI.type.Add(1);
            if (targetList[i].theMonster.shield <= damage)
            {
                if (skillEffect.particle == "")
                {
                    currentDamageUI.effectList.Add("particle/攻击伤害");
                }
                else
                {
                    currentDamageUI.effectList.Add(skillEffect.particle);
                }
                damage -= targetList[i].theMonster.shield;
                targetList[i].theMonster.shield = 0;
                // Truncated to int before it is taken from HP.
                targetList[i].theMonster.currentHP -= (int)damage;
                //伤害后被动效果触发
                cMonster.GetComponent<passiveMControl>().afterHPm(cMonster, theTarget);
                theTarget.GetComponent<passivePControl>().afterHPm(cMonster, theTarget);

                theTarget.GetComponent<passivePControl>().changeHp(hpBeforeDamage, targetList[i].theMonster.currentHP, targetList[i].theMonster.basicHP);
            }
            else
            {
                targetList[i].theMonster.shield -= (int)damage;
                currentDamageUI.effectList.Add("particle/护盾格挡");
            }
            theTarget.GetComponent<passivePControl>().afterAttack(false);
            if (targetList[i].theMonster.currentHP <= 0)
            {
                // petDie receives the pet's GameObject as soon as its HP reaches 0 or less, before
                // later pets in the list are processed.
                petControl.instance.petDie(targetList[i].gameObject);
            }
        }
    }

    /// <summary>
    /// 回复HP
    /// </summary>
    public static void addhp(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        //当前效果的值
        damage = Convert.ToSingle(skillEffect.effectParam1);

        // Target codes for monsters: 4 is the casting monster, 5 is every monster in battle, 6 is
        // one random monster, 7 is the first monster whose type is 3. Other codes leave the list
        // empty, and an empty batch is still queued.
        List<monsterIconUI> targetList = new List<monsterIconUI>();
        int target = skillEffect.target;
        switch (target)
        {
            case 4:
                targetList.Add(cm);
                break;
            case 5:
                // A copy, so the heal loop iterates over a fixed list.
                targetList = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 6:
                // The integer Random.Range excludes its upper bound, giving a valid index whenever
                // monsters exist.
                int randomInt = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                targetList.Add(monsterInBattle.instance.monsterIconList[randomInt]);
                break;
            case 7:
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    if (monsterInBattle.instance.monsterIconList[i].theMonster.type == 3)
                    {
                        targetList.Add(monsterInBattle.instance.monsterIconList[i]);
                        // The break means only the first type-3 monster in list order is chosen.
                        break;
                    }
                }
                break;
        }
        addhpMonster(targetList, skillEffect);
    }

    /// <summary>
    /// 怪物的吃药药特效
    /// </summary>
	/// <param name="targetList"></param>
    public static void addhpMonster(List<monsterIconUI> targetList, cardEffectInformation skillEffect)
    {
        // Heals each monster in the list by the static damage and queues one display batch.
        // colorType 2 selects the heal colour for its numbers.
        damageUI currentDU = new damageUI();
        currentDU.colorType = 2;
        monsterIconUI currentCM = new monsterIconUI();
        int hpBeforeDamage = 0;
        for (int i = 0; i < targetList.Count; i++)
        {
            currentCM = targetList[i];
            hpBeforeDamage = currentCM.theMonster.currentHP;
            // HP is capped at basicHP. HP 45 of 50 healed by 10 becomes 50, yet the entry still
            // shows 10, the requested amount, not the 5 actually restored.
            currentCM.theMonster.currentHP += (int)damage;
            if (currentCM.theMonster.currentHP > currentCM.theMonster.basicHP)
            {
                currentCM.theMonster.currentHP = currentCM.theMonster.basicHP;
            }
            // changeHp receives before, after and maximum HP, so its hooks see the amount actually
            // restored.
            currentCM.gameObject.GetComponent<passiveMControl>().changeHp(hpBeforeDamage, currentCM.theMonster.currentHP, currentCM.theMonster.basicHP);

            currentDU.position.Add(currentCM.gameObject.transform.localPosition + currentCM.gameObject.transform.parent.localPosition);
            currentDU.damage.Add((int)damage);
            currentDU.type.Add(1);
            // An empty particle falls back to the default heal particle. Otherwise the effect's
            // own particle is used.
            if (skillEffect.particle == "")
            {
                currentDU.effectList.Add("particle/回血");
            }
            else
            {
                currentDU.effectList.Add(skillEffect.particle);
            }
        }

        // Every target's heal is shown as one group.
        BattleUIcontrol.instance.damageUIList.Add(currentDU);
    }

    /// <summary>
    /// 加盾
    /// </summary>
    public static void addshield(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        // colorType 3 selects the shield colour for the queued numbers.
        damageUI currentDU = new damageUI();
        currentDU.colorType = 3;

        int addV;
        // TryParse leaves addV at 0 when effectParam1 is not an integer, so entries showing 0 are
        // still queued.
        int.TryParse(skillEffect.effectParam1, out addV);
        int target = skillEffect.target;
        // Target codes match addhp: 4 is self, 5 is all monsters, 6 is one random monster, 7 is
        // the first type-3 monster. Shield is added with no upper limit.
        switch (target)
        {
            case 4:
                cm.theMonster.shield += addV;
                currentDU.position.Add(cm.gameObject.transform.localPosition + cm.gameObject.transform.parent.localPosition);
                currentDU.damage.Add(addV);
                currentDU.type.Add(1);
                currentDU.effectList.Add("particle/加护盾");
                break;
            case 5:
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    monsterInBattle.instance.monsterIconList[i].theMonster.shield += addV;
                    currentDU.position.Add(monsterInBattle.instance.monsterIconList[i].gameObject.transform.localPosition + monsterInBattle.instance.monsterIconList[i].gameObject.transform.parent.localPosition);
                    currentDU.damage.Add(addV);
                    currentDU.type.Add(1);
                    currentDU.effectList.Add("particle/加护盾");
                }
                break;
            case 6:
                int randomInt = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                monsterInBattle.instance.monsterIconList[randomInt].theMonster.shield += addV;
                currentDU.position.Add(monsterInBattle.instance.monsterIconList[randomInt].gameObject.transform.localPosition + monsterInBattle.instance.monsterIconList[randomInt].gameObject.transform.parent.localPosition);
                currentDU.damage.Add(addV);
                currentDU.type.Add(1);
                currentDU.effectList.Add("particle/加护盾");
                break;
            case 7:
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    if (monsterInBattle.instance.monsterIconList[i].theMonster.type == 3)
                    {
                        monsterInBattle.instance.monsterIconList[i].theMonster.shield += addV;
                        currentDU.position.Add(monsterInBattle.instance.monsterIconList[i].gameObject.transform.localPosition + monsterInBattle.instance.monsterIconList[i].gameObject.transform.parent.localPosition);
                        currentDU.damage.Add(addV);
                        currentDU.type.Add(1);
                        currentDU.effectList.Add("particle/加护盾");
                        // Only the first type-3 monster gets the shield.
                        break;
                    }
                }
                break;
        }
        // Queued even when no entries were added, for example with a target code not handled here.
        BattleUIcontrol.instance.damageUIList.Add(currentDU);
    }

    /// <summary>
    /// 增益减益附加
    /// </summary>
    public static void addbuff(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        damageUI currentDU = new damageUI();
        // colorType 1 is used for buff notices. Their number is always 1 and their type is 4.
        currentDU.colorType = 1;
        string cardType = "";
        // When effectParam2 is "2", effectParam1 is a comma-separated list and one entry is picked
        // at random. "a,b,c" gives each a one-in-three chance. Otherwise the whole effectParam1 is
        // the buff ID.
        if (skillEffect.effectParam2 == "2")
        {
            string[] cardTypeList = skillEffect.effectParam1.Split(',');
            int randomInt = UnityEngine.Random.Range(0, cardTypeList.Length);
            cardType = cardTypeList[randomInt];
        }
        else
        {
            cardType = skillEffect.effectParam1;
        }
        int target = skillEffect.target;
        // Codes 1 to 3 target the hero's side and 4 to 7 the monsters, as in attack and addhp. The
        // hero uses buffControl, pets use buffPControl and monsters use buffMControl.
        switch (target)
        {
            case 1:
                heroIconUI.instance.heroIcon.GetComponent<buffControl>().addBuff(cardType);
                // A notice entry is recorded only when the effect has a particle. The buff itself
                // is applied either way.
                if (skillEffect.particle != "")
                {
                    currentDU.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
                    currentDU.damage.Add(1);
                    currentDU.type.Add(4);
                    currentDU.effectList.Add(skillEffect.particle);
                }
                break;
            case 2:
                heroIconUI.instance.heroIcon.GetComponent<buffControl>().addBuff(cardType);
                if (skillEffect.particle != "")
                {
                    currentDU.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
                    currentDU.damage.Add(1);
                    currentDU.type.Add(4);
                    currentDU.effectList.Add(skillEffect.particle);
                }
                for (int i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    petControl.instance.petIconList[i].gameObject.GetComponent<buffPControl>().addBuff(cardType);
                    if (skillEffect.particle != "")
                    {
                        currentDU.position.Add(petControl.instance.petIconList[i].gameObject.transform.localPosition + petControl.instance.petIconList[i].gameObject.transform.parent.localPosition);
                        currentDU.damage.Add(1);
                        currentDU.type.Add(4);
                        currentDU.effectList.Add(skillEffect.particle);
                    }
                }
                break;
            case 3:
                float ra = petControl.instance.petIconList.Count + 1;
                bool isHero = true;
                // The same weighted roll as attack: the hero is picked when the roll is 1 or less.
                // With no pets it is always the hero, so the pet branch is reached only when a pet
                // was chosen.
                if (UnityEngine.Random.Range(0, ra) <= 1)
                {
                    isHero = true;
                }
                else
                {
                    isHero = false;
                }
                if (petControl.instance.petIconList.Count > 0)
                {
                    // The random pet is stored in the static pet even when the roll picked the
                    // hero.
                    pet = petControl.instance.petIconList[UnityEngine.Random.Range(0, petControl.instance.petIconList.Count)];
                }

                if (isHero)
                {
                    heroIconUI.instance.heroIcon.GetComponent<buffControl>().addBuff(cardType);
                    if (skillEffect.particle != "")
                    {
                        currentDU.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
                        currentDU.damage.Add(1);
                        currentDU.type.Add(4);
                        currentDU.effectList.Add(skillEffect.particle);
                    }
                }
                else
                {
                    pet.GetComponent<buffPControl>().addBuff(cardType);
                    if (skillEffect.particle != "")
                    {
                        currentDU.position.Add(pet.transform.localPosition + pet.transform.parent.localPosition);
                        currentDU.damage.Add(1);
                        currentDU.type.Add(4);
                        currentDU.effectList.Add(skillEffect.particle);
                    }
                }

                break;
            case 4:
                cm.gameObject.GetComponent<buffMControl>().addBuff(cardType);
                if (skillEffect.particle != "")
                {
                    currentDU.position.Add(cm.gameObject.transform.localPosition + cm.gameObject.transform.parent.localPosition);
                    currentDU.damage.Add(1);
                    currentDU.type.Add(4);
                    currentDU.effectList.Add(skillEffect.particle);
                }
                break;
            case 5:
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    monsterInBattle.instance.monsterIconList[i].gameObject.GetComponent<buffMControl>().addBuff(cardType);
                    if (skillEffect.particle != "")
                    {
                        currentDU.position.Add(monsterInBattle.instance.monsterIconList[i].gameObject.transform.localPosition + monsterInBattle.instance.monsterIconList[i].gameObject.transform.parent.localPosition);
                        currentDU.damage.Add(1);
                        currentDU.type.Add(4);
                        currentDU.effectList.Add(skillEffect.particle);
                    }
                }
                break;
            case 6:
                int randomInt = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                monsterInBattle.instance.monsterIconList[randomInt].gameObject.GetComponent<buffMControl>().addBuff(cardType);
                if (skillEffect.particle != "")
                {
                    currentDU.position.Add(monsterInBattle.instance.monsterIconList[randomInt].gameObject.transform.localPosition + monsterInBattle.instance.monsterIconList[randomInt].gameObject.transform.parent.localPosition);
                    currentDU.damage.Add(1);
                    currentDU.type.Add(4);
                    currentDU.effectList.Add(skillEffect.particle);
                }
                break;
            case 7:
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    if (monsterInBattle.instance.monsterIconList[i].theMonster.type == 3)
                    {
                        monsterInBattle.instance.monsterIconList[i].gameObject.GetComponent<buffMControl>().addBuff(cardType);
                        if (skillEffect.particle != "")
                        {
                            currentDU.position.Add(monsterInBattle.instance.monsterIconList[i].gameObject.transform.localPosition + monsterInBattle.instance.monsterIconList[i].gameObject.transform.parent.localPosition);
                            currentDU.damage.Add(1);
                            currentDU.type.Add(4);
                            currentDU.effectList.Add(skillEffect.particle);
                        }
                        break;
                    }
                }
                break;
        }
        // Queued even when every entry was skipped because no particle was set.
        BattleUIcontrol.instance.damageUIList.Add(currentDU);
    }

    /// <summary>
    /// 增加被动
    /// </summary>
    public static void addpassive(cardEffectInformation skillEffect)
    {
        // Only target 1, the hero's passive list, is handled. Other codes do nothing.
        int target = skillEffect.target;
        switch (target)
        {
            case 1:
                passiveControl myPassive = passiveControl.instance;
                // effectParam1 may name several passives separated by commas. Each is looked up in
                // the loaded passive data, and an unknown ID adds nothing.
                string[] effectPassiveS = skillEffect.effectParam1.Split(',');
                for (int i = 0; i < effectPassiveS.Length; i++)
                {
                    string effectPassive = effectPassiveS[i];
                    for (int j = 0; j < loadJson.allPassive.allPassiveInformation.Count; j++)
                    {
                        if (loadJson.allPassive.allPassiveInformation[j].ID == effectPassive)
                        {
                            // When the record's sameID is 1 and passiveList already contains it,
                            // it is skipped, so it is not added twice. Records with any other
                            // sameID can be added again.
                            if (loadJson.allPassive.allPassiveInformation[j].sameID == 1)
                            {
                                if (myPassive.passiveList.Contains(loadJson.allPassive.allPassiveInformation[j]))
                                {
                                    break;
                                }
                            }
                            myPassive.passiveList.Add(loadJson.allPassive.allPassiveInformation[j]);
                            break;
                        }
                    }
                }
                // The hero's buff display is refreshed once, after all IDs are handled.
                heroIconUI.instance.showBuff();
                break;
        }
    }

    /// <summary>
    /// 属性变化
    /// </summary>
    public static void changeattr(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        // attrControl reads its static isHero and targetMonster when changeAttr runs, so they must
        // be set before every call. Target codes match addbuff.
        int target = skillEffect.target;
        switch (target)
        {
            case 1:
                attrControl.isHero = true;
                attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                break;
            case 2:
                attrControl.isHero = true;
                attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                // isHero must be switched to false before the pet loop, otherwise each pet call
                // would apply to the hero again.
                attrControl.isHero = false;
                for (int i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    // targetMonster is replaced before each call, so each pet gets exactly one
                    // change.
                    attrControl.targetMonster = petControl.instance.petIconList[i].theMonster;
                    attrControl.changeAttr( skillEffect.effectParam1,skillEffect.effectParam2, true);
                }
                break;
            case 3:
                float ra = petControl.instance.petIconList.Count + 1;
                bool isHero = true;
                if (UnityEngine.Random.Range(0, ra) <= 1)
                {
                    isHero = true;
                }
                else
                {
                    isHero = false;
                }
                // The pet is drawn whenever pets exist. With no pets the roll always picks the
                // hero, so pet is only read when it was just assigned.
                if (petControl.instance.petIconList.Count > 0)
                {
                    pet = petControl.instance.petIconList[UnityEngine.Random.Range(0, petControl.instance.petIconList.Count)];
                }

                if (isHero)
                {
                    attrControl.isHero = true;
                    attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                }
                else
                {
                    attrControl.isHero = false;
                    attrControl.targetMonster = pet.theMonster;
                    attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                }
                break;
            case 4:
                attrControl.targetMonster = cm.theMonster;
                attrControl.isHero = false;
                attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                break;
            case 5:
                attrControl.isHero = false;
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    attrControl.targetMonster = monsterInBattle.instance.monsterIconList[i].theMonster;
                    attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                }
                break;
            case 6:
                attrControl.isHero = false;
                int randomInt = UnityEngine.Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                attrControl.targetMonster = monsterInBattle.instance.monsterIconList[randomInt].theMonster;
                attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                break;
            case 7:
                attrControl.isHero = false;
                for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    if (monsterInBattle.instance.monsterIconList[i].theMonster.type == 3)
                    {
                        attrControl.targetMonster = monsterInBattle.instance.monsterIconList[i].theMonster;
                        attrControl.changeAttr(skillEffect.effectParam1, skillEffect.effectParam2, true);
                        // Only the first type-3 monster is changed.
                        break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 增加伤害
    /// </summary>
    public static void increasedamage(cardEffectInformation skillEffect)
    {
        int addV;
        // effectParam2 is the amount. TryParse leaves it at 0 when it is not an integer, which
        // makes the increase zero.
        int.TryParse(skillEffect.effectParam2, out addV);
        // "1" adds a flat amount and "2" adds a percentage of this class's damage. For example,
        // damage 20 with 25 gives 20 + 20*25/100 = 25.
        if (skillEffect.effectParam1 == "1")
        {
            damage += addV;
        }
        if (skillEffect.effectParam1 == "2")
        {
            damage += damage * addV / 100;
        }
    }

    /// <summary>
    /// 减少伤害
    /// </summary>
    public static void decreasedamage(cardEffectInformation skillEffect)
    {
        // Reduces the damage statics of effectAction and petSkill, not monsterSkill.damage.
        // effectParam2 is the amount and defaults to 0 when unparsable.
        int addV;
        int.TryParse(skillEffect.effectParam2, out addV);
        // "1" subtracts a flat amount and "2" a percentage. For example, 30 reduced by 50 percent
        // becomes 15. Each result is then raised to at least 1.
        if (skillEffect.effectParam1 == "1")
        {
            effectAction.damage -= addV;
            if (effectAction.damage < 1)
            {
                effectAction.damage = 1;
            }
            petSkill.damage -= addV;
            if (petSkill.damage < 1)
            {
                petSkill.damage = 1;
            }
        }
        if (skillEffect.effectParam1 == "2")
        {
            effectAction.damage -= effectAction.damage * addV / 100;
            if (effectAction.damage < 1)
            {
                effectAction.damage = 1;
            }
            petSkill.damage -= petSkill.damage * addV / 100;
            if (petSkill.damage < 1)
            {
                petSkill.damage = 1;
            }
        }
    }

    /// <summary>
    /// 破甲攻击
    /// </summary>
    public static void ignoredefence()
    {
        // Zeroes the shared defence. In attack, def is assigned from the target and
        // beforeComputeDamage then runs before the formula, so this matters only when it runs
        // inside that window.
        def = 0;
    }

    /// <summary>
    /// 吸血
    /// </summary>
    public static void suckblood(monsterIconUI cm)
    {
        // Lifesteal is stored in one pending batch on BattleUIcontrol and applied later by xixue.
        // The batch is modified in place, not copied.
        damageUI currentDamage = BattleUIcontrol.instance.suckblood;
        currentDamage.colorType = 2;
        // The first call creates a single entry at the casting monster with the current damage.
        // Later calls add to that entry, so amounts of 8 and 5 pending together give one heal of
        // 13.
        if (currentDamage.position.Count == 0)
        {
            currentDamage.position.Add(cm.gameObject.transform.localPosition + cm.gameObject.transform.parent.localPosition);
            currentDamage.damage.Add((int)damage);
            currentDamage.type.Add(1);
            currentDamage.effectList.Add("particle/回血");
        }
        else
        {
            currentDamage.damage[0] += (int)damage;
        }
    }
    /// <summary>
    /// 流血
    /// </summary>
    public static void bleedingdebuff(cardEffectInformation skillEffect)
    {
        damageUI currentDU = new damageUI();
        currentDU.colorType = 1;
        // Bleeding is always applied to the hero, whatever the effect's target code. effectParam1
        // is passed through unchanged.
        heroIconUI.instance.heroIcon.gameObject.GetComponent<buffControl>().addBleeding(skillEffect.effectParam1);
        currentDU.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
        currentDU.damage.Add(1);
        currentDU.type.Add(4);
        currentDU.effectList.Add("particle/流血");
        BattleUIcontrol.instance.damageUIList.Add(currentDU);
    }
    /// <summary>
    /// 清除增益
    /// </summary>
    public static void dispersebuff(cardEffectInformation skillEffect)
    {
        // Only the hero's buffs with buffclass 0 that are marked dispellable are candidates. They
        // are collected first so that removeBuff does not change buffAll while it is being
        // scanned.
        List<buffInformation> bl = new List<buffInformation>();
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].buffclass == 0)
            {
                if (buffControl.instance.buffAll[i].dispel)
                {
                    bl.Add(buffControl.instance.buffAll[i]);
                }
            }
        }
        if (bl.Count == 0)
        {
            return;
        }
        // "1" removes one random candidate and "2" removes every candidate. Any other value
        // removes nothing and skips the display refresh.
        if (skillEffect.effectParam1 == "1")
        {
            int randI = UnityEngine.Random.Range(0, bl.Count);
            buffControl.instance.removeBuff(bl[randI]);
            heroIconUI.instance.showBuff();
        }
        if (skillEffect.effectParam1 == "2")
        {
            for (int i = 0; i < bl.Count; i++)
            {
                buffControl.instance.removeBuff(bl[i]);
            }
            heroIconUI.instance.showBuff();
        }
    }

    /// <summary>
    /// 状态转换
    /// </summary>
    public static void transformstate(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        // The old monster's mDie flag is cleared before it is replaced.
        cm.gameObject.GetComponent<passiveMControl>().mDie = false;
        // The replacement data comes from the loaded monster whose ID equals effectParam1,
        // converted by monsterManager.convert. If no ID matches, the newly constructed
        // monsterClass is used.
        monsterClass me = new monsterClass();
        for (int i = 0; i < loadJson.allMonster.allMonsterInformation.Count; i++)
        {
            if (loadJson.allMonster.allMonsterInformation[i].ID == skillEffect.effectParam1)
            {
                me = monsterManager.convert(loadJson.allMonster.allMonsterInformation[i]);
                break;
            }
        }

        // Whether the old monster was the acting or the selected monster is recorded before the
        // swap, so those references can be moved to the new object.
        bool isCurrent = false;
        bool isTarget = false;
        if (monsterStage.currentMonster == cm)
        {
            isCurrent = true;
        }
        if (monsterInBattle.instance.targetMonster == cm)
        {
            isTarget = true;
        }



        for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
        {
            if (monsterInBattle.instance.monsterIconList[i] == cm)
            {
                // The new icon takes the old icon's slot index and location, and replaces it at
                // the same list position so list order is kept.
                GameObject go = GameObject.Instantiate(monsterInBattle.instance.monsterPrefab, monsterInBattle.instance.transform);
                go.transform.localPosition = monsterInBattle.instance.location[cm.index];
                go.GetComponent<monsterIconUI>().index = cm.index;
                // The converted record is assigned directly here, whereas summon passes it through
                // the monsterClass constructor for each monster it creates.
                go.GetComponent<monsterIconUI>().theMonster = me;
                go.GetComponent<monsterIconUI>().setInfo();
                go.GetComponent<monsterIconUI>().addPassive();
                monsterInBattle.instance.monsterIconList[i] = go.GetComponent<monsterIconUI>();
                if (isCurrent)
                {
                    monsterStage.currentMonster = go.GetComponent<monsterIconUI>();
                }
                if (isTarget)
                {
                    monsterInBattle.instance.targetMonster = go.GetComponent<monsterIconUI>();
                    // The selected monster's xzk object is activated on the new icon so the
                    // selection carries over.
                    go.GetComponent<monsterIconUI>().xzk.SetActive(true);
                }
                break;
            }
        }

        // The old object is destroyed after 0.5 seconds. Until then its visuals are hidden below.
        Destroy(cm.gameObject, 0.5f);

        //所有子物体模型隐藏
        Transform[] ts = cm.gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < ts.Length; i++)
        {
            if (ts[i].gameObject.GetComponent<CanvasRenderer>() != null)
            {
                ts[i].gameObject.GetComponent<CanvasRenderer>().SetAlpha(0);
            }
        }

    }

    /// <summary>
    /// 召唤
    /// </summary>
    public static void summon(cardEffectInformation skillEffect)
    {
        // When effectParam3 is "2", the summon is cancelled if any monster with the ID in
        // effectParam1 is already in battle.
        if (skillEffect.effectParam3 == "2")//如果有相同ID怪物存在
        {
            for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
            {
                if (monsterInBattle.instance.monsterIconList[i].theMonster.ID == skillEffect.effectParam1)
                {
                    return;//直接中断
                }
            }
        }
        //先找到召唤对象
        monsterClass me = new monsterClass();
        for (int i = 0; i < loadJson.allMonster.allMonsterInformation.Count; i++)
        {
            if (loadJson.allMonster.allMonsterInformation[i].ID == skillEffect.effectParam1)
            {
                me = monsterManager.convert(loadJson.allMonster.allMonsterInformation[i]);
                break;
            }
        }

        // effectParam2 is the number to summon. int.Parse throws if it is not an integer.
        int num = int.Parse(skillEffect.effectParam2);
        int count = 0;

        // There are five slots, 0 to 4. A slot counts as taken when any monster's index equals it.
        // Free slots are filled in ascending order until num monsters are placed. For example,
        // with slots 0 and 2 taken and num 2, slots 1 and 3 are filled.
        for (int i = 0; i < 5; i++)
        {
            bool isNull = false;
            for (int j = 0; j < monsterInBattle.instance.monsterIconList.Count; j++)
            {
                if (monsterInBattle.instance.monsterIconList[j].index == i)
                {
                    isNull = true;
                    break;
                }
            }
            if (!isNull)
            {
                GameObject go = GameObject.Instantiate(monsterInBattle.instance.monsterPrefab, monsterInBattle.instance.transform);
                go.transform.localPosition = monsterInBattle.instance.location[i];
                go.GetComponent<monsterIconUI>().index = i;
                // Each summon gets its own monsterClass built from the template, so the summoned
                // monsters do not share one record.
                go.GetComponent<monsterIconUI>().theMonster = new monsterClass(me);
                go.GetComponent<monsterIconUI>().setInfo();
                go.GetComponent<monsterIconUI>().addPassive();
                // Inserting at position i keeps the list order in step with the slot indexes being
                // filled.
                monsterInBattle.instance.monsterIconList.Insert(i, go.GetComponent<monsterIconUI>());
                count += 1;
                // If num is 0 or less, count never equals it, so every free slot is filled.
                if (count == num)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 荆棘伤害
    /// </summary>
    public static void thornybucket(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        // Works like truedamage, with the amount taken from the caster's thorns instead of a fixed
        // value.
        currentDamageUI = new damageUI();
        //伤害判断
        bool isHero = true;
        List<petIconUI> targetList = new List<petIconUI>();
        int target = skillEffect.target;
        switch (target)
        {
            case 1:
                // Integer arithmetic: thorns times effectParam1, divided by 100 and truncated.
                // Thorny 7 with 150 gives 1050/100 = 10.
                damage = cm.theMonster.currentThorny*int.Parse(skillEffect.effectParam1) /100;
                truedamageHero(cm, skillEffect);
                break;
            case 2:
                damage = cm.theMonster.currentThorny * int.Parse(skillEffect.effectParam1) / 100;
                truedamageHero(cm, skillEffect);

                // Recomputed because truedamageHero subtracted the hero's shield from damage in
                // place.
                damage = cm.theMonster.currentThorny * int.Parse(skillEffect.effectParam1) / 100;
                targetList = new List<petIconUI>(petControl.instance.petIconList);
                truedamagePet((int)damage, cm, targetList, skillEffect);

                break;
            case 3:
                damage = cm.theMonster.currentThorny * int.Parse(skillEffect.effectParam1) / 100;
                float ra = petControl.instance.petIconList.Count + 1;
                isHero = true;
                // Same weighted roll as truedamage: the hero is picked at 1 or less, and always
                // when there are no pets.
                if (UnityEngine.Random.Range(0, ra) <= 1)
                {
                    isHero = true;
                }
                else
                {
                    isHero = false;
                }
                if (petControl.instance.petIconList.Count > 0)
                {
                    targetList.Clear();
                    pet = petControl.instance.petIconList[UnityEngine.Random.Range(0, petControl.instance.petIconList.Count)];
                    targetList.Add(pet);
                }

                if (isHero)
                {
                    truedamageHero(cm, skillEffect);
                }
                else
                {
                    truedamagePet((int)damage, cm, targetList, skillEffect);
                }

                break;
        }
        // One batch is queued, then lifesteal and the caster's afterAttack run, in the same order
        // as in the other damage handlers.
        BattleUIcontrol.instance.damageUIList.Add(currentDamageUI);

        //修改怪物吸血
        xixue(cm);
        //攻击后自己怪物被动程序的触发
        cm.gameObject.GetComponent<passiveMControl>().afterAttack(true);
    }

    /// <summary>
    /// 怪物的X（真）伤害技能
    /// </summary>
    public static void xenergy(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        //伤害判断

        currentDamageUI = new damageUI();
        // The damage scales with the hero's current energy: MP 3 with effectParam1 4 gives 12.
        // With MP 0 the product is 0 and is raised to 1.
        damage = hero.theHero.currentMP *  int.Parse(skillEffect.effectParam1);
        if(damage<1)
        {
            damage = 1;
        }
        // Always aimed at the hero. Target codes are not read.
        truedamageHero(cm, skillEffect);
        BattleUIcontrol.instance.damageUIList.Add(currentDamageUI);

        //修改怪物吸血
        xixue(cm);
        //攻击后自己怪物被动程序的触发
        cm.gameObject.GetComponent<passiveMControl>().afterAttack(true);
    }

    public static void discardlimit(cardEffectInformation skillEffect)
    {
        // Sets the static limit read by discardStage. int.Parse throws if effectParam1 is not an
        // integer.
        discardStage.limit = int.Parse(skillEffect.effectParam1);
    }

    public static void bleedingheal(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        bool isHas = false;
        // Only the first hero buff of type "blood" counts. Heal equals its attrValue times
        // effectParam1, so 3 times 2 heals 6. Without bleeding on the hero nothing happens.
        for (int i=0;i< buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].type == "blood")
            {
                isHas = true;
                damage = buffControl.instance.buffAll[i].attrValue*int.Parse(skillEffect.effectParam1);
                break;
            }
        }
        if (!isHas)
        {
            return;
        }

        //对自己回血
        List<monsterIconUI> targetList = new List<monsterIconUI>();
        // The heal always goes to the casting monster and reuses addhpMonster, so it is capped at
        // basicHP and shown as one batch.
        targetList.Add(cm);
        addhpMonster(targetList, skillEffect);
    }

    public static void suckenergy(cardEffectInformation skillEffect)
    {
        // MP before the change is kept so changeEnergy receives both values.
        int preMP = hero.theHero.currentMP;
        int e = int.Parse(skillEffect.effectParam1);
        hero.theHero.currentMP -= e;
        // MP never goes below 0. MP 2 drained by 3 becomes 0, not -1.
        if (hero.theHero.currentMP < 0)
        {
            hero.theHero.currentMP = 0;
        }

        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeEnergy(preMP, hero.theHero.currentMP);

        // Hand cards are rechecked because their playability depends on the hero's current energy.
        discardStage.checkHandCardUsability();
    }

    /// <summary>
    /// 随机消耗
    /// </summary>
    public static void randomconsumption()
    {
        // Every card in the draw pile, discard pile and hand gets a new random cost, except cards
        // whose energy is "-X", which keep it. The integer Random.Range excludes 3, so costs run
        // from -3 to 2 and are stored as strings.
        for(int i=0;i< deckManager.drawDeck.Count;i++)
        {
            cardInformation c = deckManager.drawDeck[i];
            if (c.energy == "-X")
            {
                continue;
            }
            int rv = UnityEngine.Random.Range(-3, 3);
            c.energy = rv.ToString();
        }
        for (int i = 0; i < deckManager.dropDeck.Count; i++)
        {
            cardInformation c = deckManager.dropDeck[i];
            if (c.energy == "-X")
            {
                continue;
            }
            int rv = UnityEngine.Random.Range(-3, 3);
            c.energy = rv.ToString();
        }
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            // Hand cards are changed through the card data behind each UI card.
            cardInformation c = handField.instance.cardList[i].myUIcard.card;
            if (c.energy == "-X")
            {
                continue;
            }
            int rv = UnityEngine.Random.Range(-3, 3);
            c.energy = rv.ToString();
        }
        // Playability is rechecked after all costs change.
        discardStage.checkHandCardUsability();
    }

    /// <summary>
    /// 删除牌
    /// </summary>
    public static void deletecard(cardEffectInformation skillEffect)
    {
        // Removes up to effectParam1 random cards from the draw pile. The loop stops early when
        // the pile empties, so asking for 5 from a 3-card pile removes 3.
        int num = int.Parse(skillEffect.effectParam1);
        for (int i=0;i< num; i++)
        {
            if (deckManager.drawDeck.Count == 0)
            {
                break;
            }
            int rv= UnityEngine.Random.Range(0,deckManager.drawDeck.Count);
            deckManager.drawDeck.Remove(deckManager.drawDeck[rv]);
        }
    }

    /// <summary>
    /// 生成牌
    /// </summary>
    public static void addcard(cardEffectInformation skillEffect)
    {
        int addC;
        // effectParam1 is the number of cards to add and defaults to 0 when unparsable, which adds
        // none.
        int.TryParse(skillEffect.effectParam1, out addC);
        List<cardInformation> hList = new List<cardInformation>();
        List<cardInformation> cList = new List<cardInformation>();
        List<cardInformation> allList = new List<cardInformation>();
        cardInformation zzc = new cardInformation();
        // Builds three pools from the loaded cards: the hero's profession (hero.p), profession 0,
        // and both together. The card with ID "zz" is kept separately.
        for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
        {
            if (loadJson.allCard.allCardInformation[i].profession == hero.p)
            {
                hList.Add(loadJson.allCard.allCardInformation[i]);
                allList.Add(loadJson.allCard.allCardInformation[i]);
            }
            if (loadJson.allCard.allCardInformation[i].profession == 0)
            {
                cList.Add(loadJson.allCard.allCardInformation[i]);
                allList.Add(loadJson.allCard.allCardInformation[i]);
            }
            if (loadJson.allCard.allCardInformation[i].ID == "zz")
            {
                zzc = loadJson.allCard.allCardInformation[i];
            }
        }

        // effectParam2 picks the source: "1" copies the "zz" card, "2" draws from the hero pool,
        // "3" from the profession-0 pool, "4" from the combined pool. New cards go to the end of
        // the draw pile.
        for (int i = 0; i < addC; i++)
        {
            if (skillEffect.effectParam2 == "1")
            {
                cardInformation card = new cardInformation(zzc);
                deckManager.drawDeck.Add(card);
            }
            if (skillEffect.effectParam2 == "2")
            {
                int rv = UnityEngine.Random.Range(0, hList.Count);
                cardInformation card = new cardInformation(hList[rv]);
                // The chosen card is removed from its pool, so one call never adds the same pool
                // entry twice.
                hList.Remove(hList[rv]);
                deckManager.drawDeck.Add(card);
            }
            if (skillEffect.effectParam2 == "3")
            {
                int rv = UnityEngine.Random.Range(0, cList.Count);
                cardInformation card = new cardInformation(cList[rv]);
                cList.Remove(cList[rv]);
                deckManager.drawDeck.Add(card);
            }
            if (skillEffect.effectParam2 == "4")
            {
                int rv = UnityEngine.Random.Range(0, allList.Count);
                cardInformation card = new cardInformation(allList[rv]);
                allList.Remove(allList[rv]);
                deckManager.drawDeck.Add(card);
            }
        }
    }

    public static void poisondebuff(cardEffectInformation skillEffect)
    {
        damageUI currentDU = new damageUI();
        currentDU.colorType = 1;
        // Poison is always applied to the hero, with effectParam1 passed to addPoison. A notice
        // entry with number 1 and type 4 is queued.
        heroIconUI.instance.heroIcon.gameObject.GetComponent<buffControl>().addPoison(skillEffect.effectParam1);
        currentDU.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
        currentDU.damage.Add(1);
        currentDU.type.Add(4);
        currentDU.effectList.Add("particle/中毒");
        BattleUIcontrol.instance.damageUIList.Add(currentDU);
    }

    public static void doublepoison()
    {
        damageUI currentDU = new damageUI();
        currentDU.colorType = 1;
        // The notice is queued before the buff changes, and it is queued even when the hero has no
        // poison.
        currentDU.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition + new Vector3(0, 0, 0));
        currentDU.damage.Add(1);
        currentDU.type.Add(4);
        currentDU.effectList.Add("particle/中毒");
        BattleUIcontrol.instance.damageUIList.Add(currentDU);

        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            // Only the first poison buff is doubled. Value 3 lasting 2 turns becomes 6 lasting 4.
            if (buffControl.instance.buffAll[i].type == "poison")
            {
                buffControl.instance.buffAll[i].attrValue *= 2;
                buffControl.instance.buffAll[i].duration *= 2;
                break;
            }
        }
        heroIconUI.instance.showBuff();
    }
    public static void poisonburst(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        // Damage equals the first hero poison buff's attrValue times effectParam1. Without poison
        // the method returns before any batch, lifesteal or hook. Unlike imprintburst there is no
        // minimum of 1.
        bool isHas = false;
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].type == "poison")
            {
                damage = buffControl.instance.buffAll[i].attrValue * int.Parse(skillEffect.effectParam1);
                isHas = true;
                break;
            }
        }
        if (!isHas)
        {
            return;
        }
        //伤害判断

        currentDamageUI = new damageUI();
        // The burst is applied to the hero as true damage, then lifesteal and the caster's
        // afterAttack follow.
        truedamageHero(cm, skillEffect);
        BattleUIcontrol.instance.damageUIList.Add(currentDamageUI);

        //修改怪物吸血
        xixue(cm);
        //攻击后自己怪物被动程序的触发
        cm.gameObject.GetComponent<passiveMControl>().afterAttack(true);
    }

    public static void imprintburst(monsterIconUI cm, cardEffectInformation skillEffect)
    {
        bool isHas = false;
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].type == "imprint")
            {
                // Uses the first "imprint" buff's attrValue times effectParam1, raised to at least
                // 1. Without an imprint buff nothing happens.
                damage = buffControl.instance.buffAll[i].attrValue * int.Parse(skillEffect.effectParam1);
                if (damage < 1)
                {
                    damage = 1;
                }
                isHas = true;
                break;
            }
        }
        if (!isHas)
        {
            return;
        }
        //伤害判断

        currentDamageUI = new damageUI();
        truedamageHero(cm, skillEffect);
        BattleUIcontrol.instance.damageUIList.Add(currentDamageUI);

        //修改怪物吸血
        xixue(cm);
        //攻击后自己怪物被动程序的触发
        cm.gameObject.GetComponent<passiveMControl>().afterAttack(true);
    }
    public static void discard(cardEffectInformation skillEffect)
    {
        // effectParam1 is the number to discard and defaults to 0 when unparsable.
        int discardV = 0;
        int.TryParse(skillEffect.effectParam1, out discardV);
        // When the hand holds no more cards than requested, the whole hand is discarded.
        if (handField.instance.cardList.Count <= discardV)
        {
            // Iterating from the end means each removal does not shift the cards not yet visited.
            for (int i = handField.instance.cardList.Count - 1; i >= 0; i--)
            {
                GameObject go = handField.instance.cardList[i].gameObject;//得到未修改值的所有的go，将文本改掉
                deckManager.dropDeck.Add(handField.instance.cardList[i].myUIcard.card);//将后加入的放入弃牌堆
                handField.instance.cardList.Remove(handField.instance.cardList[i]);//手牌中除掉这个值
                // The card's data goes to the discard pile and its GameObject is destroyed, so the
                // hand list and the scene stay in step.
                Destroy(go);
            }
        }
        else
        {
            // Otherwise discardV cards are chosen at random. Each pick is removed before the next,
            // so no card is discarded twice.
            for (int i = 0; i < discardV; i++)
            {
                int rv = UnityEngine.Random.Range(0, handField.instance.cardList.Count);
                GameObject go = handField.instance.cardList[rv].gameObject;//得到未修改值的所有的go，将文本改掉
                deckManager.dropDeck.Add(handField.instance.cardList[rv].myUIcard.card);//将后加入的放入弃牌堆
                handField.instance.cardList.Remove(handField.instance.cardList[rv]);//手牌中除掉这个值
                Destroy(go);
            }
        }
    }

    public static void drawcard(cardEffectInformation skillEffect)
    {
        int drawV = 0;
        // effectParam1 defaults to 0 when unparsable. The count is passed to handField.drawCard.
        int.TryParse(skillEffect.effectParam1, out drawV);
        handField.instance.drawCard(drawV);
    }
}
