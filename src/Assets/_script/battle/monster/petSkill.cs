/*
 * Carries out a pet's battle skills through static helpers. skillEffectExecute looks up an effect
 * record by ID, checks its condition for petStage.currentPet, and action dispatches on the
 * record's actionType to damage, healing, shield, buff, attribute, energy or damage-modifier code.
 * The damage paths share static fields (damage, def, critbool) with the passive hooks they call,
 * so those hooks can change a hit while it is being worked out. Each effect collects popup entries
 * in a damageUI and appends it to BattleUIcontrol.instance.damageUIList. Heals queued by suckblood
 * wait in BattleUIcontrol.instance.suckblood until xixue applies them at the end of an attack.
 */
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;

/// <summary>
/// Start and Update are empty; every other member is static, so callers use the class without an
/// instance.
/// </summary>
public class petSkill : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }


    /// <summary>
    /// Attacks with pet cm. target 1 hits monsterInBattle's targetMonster, 2 hits every monster
    /// icon, and 3 hits one random icon. Any other value leaves the list empty, so only an empty
    /// damageUI, xixue and afterAttack run. value is added flat to each hit, and a non-empty
    /// particle replaces the default hit effect.
    /// </summary>
    public static void attack(petIconUI cm, int target, int value, string particle)
    {
        var tl = new List<monsterIconUI>();
        switch (target)
        {
            case 1:
                tl.Add(monsterInBattle.instance.targetMonster);
                break;
            case 2:
                // Iterating a copy means changes made to monsterIconList while the loop runs do
                // not shift its indices.
                tl = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 3:
                // Integer Random.Range excludes the upper bound, so g is a valid index whenever at
                // least one monster exists. With an empty list, indexing at 0 fails.
                var g = Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                tl.Add(monsterInBattle.instance.monsterIconList[g]);
                break;
        }

        var p = cm.theMonster;

        var pGameObject = cm.gameObject;


        var dl = new damageUI();

        for (var i = 0; i < tl.Count; i++)
        {
            // Null entries are skipped and get no popup.
            if (tl[i] == null) continue;
            var m = tl[i].theMonster;
            var mGameObject = tl[i].gameObject;
            // Hit chance in percent is HIT minus DODGE. With HIT 95 and DODGE 20 it is 75, so a
            // roll above 75 is a dodge. A result of 100 or more always hits, because the float
            // roll never exceeds 100.
            var outHit = p.currentHIT - m.currentDODGE;
            if (Random.Range(0f, 100f) > outHit)
            {
                //闪避
                hitbool = false;
                // A dodge triggers the target's passive hook and adds a type-3 popup with the
                // dodge effect. The number recorded is whatever the static damage holds, truncated
                // to int.
                mGameObject.GetComponent<passiveMControl>().afterDodge();
                dl.position.Add(tl[i].gameObject.transform.localPosition +
                                tl[i].gameObject.transform.parent.localPosition);
                dl.damage.Add((int) damage);
                dl.type.Add(3);
                dl.effectList.Add("particle/闪避");
            }
            else
            {
                //命中
                var ct = 1.0f;

                // critbool is true when the roll is at most currentCRIT, so a CRIT of 25 crits
                // about a quarter of the time.
                if (Random.Range(0f, 100f) > p.currentCRIT)
                    critbool = false;
                else
                    critbool = true;
                if (critbool)
                {
                    // On a crit the attack term is multiplied by critDamage, which starts at 2.0.
                    ct = critDamage;
                    pGameObject.GetComponent<passivePControl>().afterCrit(mGameObject);
                    //暴击伤害
                }
                else
                {
                    ct = 1.0f;
                }

                // def is set before beforeComputeDamage and read right after it, so anything that
                // hook changes in def (such as ignoredefence) applies to this hit.
                def = m.currentDEF;
                pGameObject.GetComponent<passivePControl>().beforeComputeDamage();
                // Example: ATK 10 with a crit (×2), DEF 5 and value 3 gives 10*2-5+3 = 18. Any
                // result of 1 or less becomes 1, so a landed hit always starts at least at 1.
                damage = p.currentATK * ct - def + value;
                if (damage <= 1) damage = 1;

                //hp damage;
                pGameObject.GetComponent<passivePControl>().beforeHPm(true);
                mGameObject.GetComponent<passiveMControl>().beforeHPm(false);


                // damage is read here only after both beforeHPm hooks. Changes those hooks make to
                // the static damage (for example through increasedamage) reach the popup and the
                // HP loss, after the minimum-1 step.
                dl.position.Add(tl[i].gameObject.transform.localPosition +
                                tl[i].gameObject.transform.parent.localPosition);
                dl.damage.Add((int) damage);
                // Popup type 2 marks a crit and type 1 a normal hit.
                if (critbool)
                    dl.type.Add(2);
                else
                    dl.type.Add(1);
                // The shield absorbs first. Shield 5 against damage 18 leaves shield 0 and takes
                // 13 HP. If the shield is larger, only the shield shrinks and the afterHPm hooks
                // do not run. An equal shield still takes this branch, losing 0 HP with the hooks
                // firing.
                if (m.shield <= damage)
                {
                    if (particle == "")
                        dl.effectList.Add("particle/攻击伤害");
                    else
                        dl.effectList.Add(particle);
                    // hm holds the HP before the hit so changeHp can animate from the old value to
                    // the new one.
                    var hm = m.currentHP;
                    damage -= m.shield;
                    m.shield = 0;
                    // The cast drops any fractional part of damage.
                    m.currentHP -= (int) damage;
                    pGameObject.GetComponent<passivePControl>().afterHPm(pGameObject, mGameObject);
                    mGameObject.GetComponent<passiveMControl>().afterHPm(pGameObject, mGameObject);

                    mGameObject.GetComponent<passiveMControl>().changeHp(hm, m.currentHP, m.basicHP);
                }
                else
                {
                    m.shield -= (int) damage;
                    dl.effectList.Add("particle/护盾格挡");
                }

                // The target's afterAttack runs whether the shield or HP took the hit.
                mGameObject.GetComponent<passiveMControl>().afterAttack(false);

                //可能死亡////////////////////////////////////////////

                //荆棘反伤
                var damageThorny = 0;
                // Thorns reflect the target's currentThorny as flat damage to the pet. The
                // reflected damage gets its own popup in the same damageUI and passes through the
                // pet's shield the same way, but no before/after HP hooks run for it.
                damageThorny = m.currentThorny;
                if (damageThorny > 0)
                {
                    dl.position.Add(pGameObject.transform.localPosition + pGameObject.gameObject.transform.parent.localPosition);
                    dl.damage.Add(damageThorny);
                    dl.type.Add(1);
                    var hm = p.currentHP;
                    if (p.shield <= damageThorny)
                    {
                        dl.effectList.Add("particle/攻击伤害");
                        damageThorny -= p.shield;
                        p.shield = 0;
                        p.currentHP -= damageThorny;
                        pGameObject.GetComponent<passivePControl>().changeHp(hm, p.currentHP, p.basicHP);
                    }
                    else
                    {
                        p.shield -= damageThorny;
                        dl.effectList.Add("particle/护盾格挡");
                    }
                }

                // Death is checked after thorns, so a monster killed by this hit still reflects
                // its thorns.
                if (m.currentHP <= 0)
                    monsterInBattle.instance.monsterDie(mGameObject);
            }
        }

        // One damageUI holds the popups for every target of this call.
        BattleUIcontrol.instance.damageUIList.Add(dl);
        // Any heal queued during this attack is applied after the damage, so its popup follows the
        // damage popups in the list.
        xixue(cm);
        pGameObject.GetComponent<passivePControl>().afterAttack(true);

        // The pet's death check comes last so that thorn damage from any target can kill it.
        if (p.currentHP <= 0)
            petControl.instance.petDie(pGameObject);
    }


    /// <summary>
    /// Applies the pending lifesteal heal. The first amount in suckblood.damage is added to the
    /// pet's HP, capped at basicHP, so HP 40/50 with 15 queued becomes 50. The queued damageUI then
    /// moves into the display list and is replaced with a fresh one, so the next batch starts
    /// empty. Nothing happens when no position has been queued.
    /// </summary>
    public static void xixue(petIconUI cm)
    {
        var p = cm.theMonster;
        var pGameObject = cm.gameObject;
        if (BattleUIcontrol.instance.suckblood.position.Count > 0)
        {
            var hm = p.currentHP;
            p.currentHP += BattleUIcontrol.instance.suckblood.damage[0];
            if (p.currentHP > p.basicHP)
                p.currentHP = p.basicHP;
            pGameObject.GetComponent<passivePControl>().changeHp(hm, p.currentHP, p.basicHP);
            BattleUIcontrol.instance.damageUIList.Add(BattleUIcontrol.instance.suckblood);
            BattleUIcontrol.instance.suckblood = new damageUI();
        }
    }


    /// <summary>
    /// Searches allMonsterSkill linearly for effectID and stops at the first match. When nothing
    /// matches, ef stays the freshly constructed record; the ID check only logs, and execution
    /// continues with that record.
    /// </summary>
    public static void skillEffectExecute(string effectID)
    {
        var ef = new cardEffectInformation();
        for (var i = 0; i < loadJson.allCardEffect.allMonsterSkill.Count; i++)
            if (loadJson.allCardEffect.allMonsterSkill[i].ID == effectID)
            {
                ef = loadJson.allCardEffect.allMonsterSkill[i];
                break;
            }

        if (ef.ID == "") Debug.Log("skillEffect.ID is Null!");

        // trigger is static, so it is reset to true on every call. An empty cond skips
        // conditionJudge, and the effect always runs.
        trigger = true;
        if (ef.cond != "")
            trigger = triggerPControl.conditionJudge(ef, petStage.currentPet, monsterInBattle.instance.targetMonster);

        if (!trigger) return;
        action(petStage.currentPet, ef, monsterInBattle.instance.targetMonster);
    }


    /// <summary>
    /// Dispatches one effect record. Unknown actionType strings do nothing. For attack, int.Parse
    /// on effectParam1 throws on non-numeric text, and attack picks its own single target from
    /// monsterInBattle rather than the monster argument.
    /// </summary>
    public static void action(petIconUI cp, cardEffectInformation skillEffect, monsterIconUI monster)
    {
        var actionType = skillEffect.actionType;
        switch (actionType)
        {
            case "attack":
                petSkill.attack(cp, skillEffect.target, int.Parse(skillEffect.effectParam1), skillEffect.particle);
                break;
            case "truedamage":
                truedamage(cp, monster, skillEffect);
                break;
            case "suckblood":
                suckblood(cp);
                break;
            case "addhp":
                addhp(cp, skillEffect);
                break;
            case "addshield":
                addshield(cp, skillEffect);
                break;
            case "addbuff":
                addbuff(cp, monster, skillEffect);
                break;
            case "changeattr":
                changeattr(cp, skillEffect);
                break;
            case "energyplus":
                energyplus(skillEffect);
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
        }
    }


    //truedamage______________________________________________
    public static void truedamage(petIconUI cm, monsterIconUI monster, cardEffectInformation skillEffect)
    {
        // Selects targets the same way as attack, except that target 1 uses the monster argument.
        // effectParam1 becomes the fixed damage passed to trueD.
        var tl = new List<monsterIconUI>();
        var tg = skillEffect.target;

        switch (tg)
        {
            case 1:
                tl.Add(monster);
                break;
            case 2:
                tl = new List<monsterIconUI>(monsterInBattle.instance.monsterIconList);
                break;
            case 3:
                var g = Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                tl.Add(monsterInBattle.instance.monsterIconList[g]);
                break;
        }

        var da = int.Parse(skillEffect.effectParam1);


        trueD(da, skillEffect, cm, tl);
    }

    /// <summary>
    /// Deals fixed damage da to each target with no hit roll, crit, defence or thorns, using the
    /// same shield-first rule as attack. One damageUI is collected for all targets, and then the
    /// queued lifesteal and the pet's afterAttack run.
    /// </summary>
    public static void trueD(int da, cardEffectInformation cardEffect, petIconUI pet, List<monsterIconUI> targetList)
    {
        var pGameObject = pet.gameObject;

        var dam = new damageUI();

        for (var i = 0; i < targetList.Count; i++)
        {
            // damage is reset to da for every target, so changes a hook makes for one target do
            // not carry over to the next.
            damage = da;
            if (targetList[i] == null) continue;
            var m = targetList[i].theMonster;
            var mGameObject = targetList[i].gameObject;

            //血量damage
            pGameObject.GetComponent<passivePControl>().beforeHPm(true);
            mGameObject.GetComponent<passiveMControl>().beforeHPm(false);

            dam.position.Add(targetList[i].gameObject.transform.localPosition +
                             targetList[i].gameObject.transform.parent.localPosition);
            dam.damage.Add((int) damage);
            dam.type.Add(1);
            if (m.shield <= damage)
            {
                if (cardEffect.particle == "")
                    dam.effectList.Add("particle/攻击伤害");
                else
                    dam.effectList.Add(cardEffect.particle);
                var hm = m.currentHP;
                damage -= m.shield;
                m.shield = 0;
                m.currentHP -= (int) damage;
                // tmpMhp records the HP right after the hit, before the afterHPm hooks. The bar
                // animates to that value even if a hook changes HP afterwards.
                var tmpMhp = m.currentHP;
                pGameObject.GetComponent<passivePControl>().afterHPm(pGameObject, mGameObject);
                mGameObject.GetComponent<passiveMControl>().afterHPm(pGameObject, mGameObject);

                //血量显示
                mGameObject.GetComponent<passiveMControl>().changeHp(hm, tmpMhp, m.basicHP);
            }
            else
            {
                dam.effectList.Add("particle/护盾格挡");
                m.shield -= (int) damage;
            }

            mGameObject.GetComponent<passiveMControl>().afterAttack(false);

            //可能死亡////////////////////////////////////////////

            if (m.currentHP <= 0) monsterInBattle.instance.monsterDie(targetList[i].gameObject);
        }

        BattleUIcontrol.instance.damageUIList.Add(dam);
        xixue(pet);
        pGameObject.GetComponent<passivePControl>().afterAttack(true);
    }

    /// <summary>
    /// Queues a heal equal to the current static damage into the shared suckblood entry. The first
    /// call in a batch creates a single popup at the pet; later calls add to its one amount. Hits
    /// of 8 and 5 queue 13, which xixue then applies and clears.
    /// </summary>
    public static void suckblood(petIconUI cm)
    {
        var d = BattleUIcontrol.instance.suckblood;
        d.colorType = 2;
        if (d.position.Count == 0)
        {
            d.position.Add(cm.gameObject.transform.localPosition + cm.gameObject.transform.parent.localPosition);
            d.damage.Add((int) damage);
            d.type.Add(1);
            d.effectList.Add("particle/回血");
        }
        else
        {
            d.damage[0] += (int) damage;
        }
    }

    /// <summary>
    /// Heals by effectParam1, truncated to int and capped at basicHP. Target 4 heals only cm, and
    /// target 5 heals the hero and every pet in petControl's list; any other target does nothing.
    /// The popup shows the full amount, so HP 48/50 healed by 10 shows 10 but gains 2.
    /// </summary>
    public static void addhp(petIconUI cm, cardEffectInformation cardEffect)
    {
        var dam = new damageUI();

        switch (cardEffect.target) //special====
        {
            case 4: //self
                damage = System.Convert.ToSingle(cardEffect.effectParam1);
                dam = new damageUI();
                dam.colorType = 2;
                var hpm = cm.theMonster.currentHP;
                cm.theMonster.currentHP += (int) damage;
                if (cm.theMonster.currentHP > cm.theMonster.basicHP)
                    cm.theMonster.currentHP = cm.theMonster.basicHP;
                cm.gameObject.GetComponent<passivePControl>().changeHp(hpm, cm.theMonster.currentHP,
                    cm.theMonster.basicHP);

                dam.position.Add(cm.gameObject.transform.localPosition + cm.gameObject.transform.parent.localPosition);
                dam.damage.Add((int) damage);
                dam.type.Add(1);
                if (cardEffect.particle == "")
                    dam.effectList.Add("particle/回血");
                else
                    dam.effectList.Add(cardEffect.particle);
                BattleUIcontrol.instance.damageUIList.Add(dam);
                break;

            case 5:
                damage = System.Convert.ToSingle(cardEffect.effectParam1);
                dam = new damageUI();
                dam.colorType = 2;
                var heroHp = hero.theHero.currentHP;
                hero.theHero.currentHP += (int) damage;
                if (hero.theHero.currentHP > hero.theHero.basicHP)
                    hero.theHero.currentHP = hero.theHero.basicHP;
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(heroHp,
                    hero.theHero.currentHP, hero.theHero.basicHP);
                // Only the hero gets the afterHpp hook with the heal amount; the pets in the loop
                // below do not.
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp((int) damage);

                // The hero's popup uses its own localPosition only, while pet popups add the
                // parent's localPosition.
                dam.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);
                dam.damage.Add((int) damage);
                dam.type.Add(1);
                if (cardEffect.particle == "")
                    dam.effectList.Add("particle/回血");
                else
                    dam.effectList.Add(cardEffect.particle);
                for (var i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    hpm = petControl.instance.petIconList[i].theMonster.currentHP;
                    damage = System.Convert.ToSingle(cardEffect.effectParam1);
                    petControl.instance.petIconList[i].theMonster.currentHP += (int) damage;
                    if (petControl.instance.petIconList[i].theMonster.currentHP >
                        petControl.instance.petIconList[i].theMonster.basicHP)
                        petControl.instance.petIconList[i].theMonster.currentHP =
                            petControl.instance.petIconList[i].theMonster.basicHP;
                    petControl.instance.petIconList[i].gameObject.GetComponent<passivePControl>().changeHp(
                        hpm,
                        petControl.instance.petIconList[i].theMonster.currentHP,
                        petControl.instance.petIconList[i].theMonster.basicHP);
                    dam.position.Add(petControl.instance.petIconList[i].gameObject.transform.localPosition +
                                     petControl.instance.petIconList[i].gameObject.transform.parent.localPosition);
                    dam.damage.Add((int) damage);
                    dam.type.Add(1);
                    if (cardEffect.particle == "")
                        dam.effectList.Add("particle/回血");
                    else
                        dam.effectList.Add(cardEffect.particle);
                }

                BattleUIcontrol.instance.damageUIList.Add(dam);
                break;
        }
    }


    /// <summary>
    /// Adds effectParam1 as shield; non-numeric text leaves s at 0. Target 4 shields cm, and target
    /// 5 shields the hero and every pet. For any other target, an empty damageUI is still appended.
    /// </summary>
    public static void addshield(petIconUI cm, cardEffectInformation cardEffect)
    {
        var dam = new damageUI();
        var s = 0;
        dam.colorType = 3;
        int.TryParse(cardEffect.effectParam1, out s);
        switch (cardEffect.target)
        {
            case 4: //self
                cm.theMonster.shield += s;
                dam.position.Add(cm.gameObject.transform.localPosition + cm.gameObject.transform.parent.localPosition);
                dam.damage.Add(s);
                dam.type.Add(1);
                dam.effectList.Add("particle/加护盾");
                break;
            case 5:
                hero.theHero.shield += s;
                dam.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);
                dam.damage.Add(s);
                dam.type.Add(1);
                dam.effectList.Add("particle/加护盾");
                for (var i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    petControl.instance.petIconList[i].theMonster.shield += s;
                    dam.position.Add(petControl.instance.petIconList[i].gameObject.transform.localPosition +
                                     petControl.instance.petIconList[i].gameObject.transform.parent.localPosition);
                    dam.damage.Add(s);
                    dam.type.Add(1);
                    dam.effectList.Add("particle/加护盾");
                }

                break;
        }

        BattleUIcontrol.instance.damageUIList.Add(dam);
    }


    /// <summary>
    /// Adds buff effectParam1. Target 1 buffs the given monster, 2 every monster, 3 a random
    /// monster, 4 this pet, and 5 the hero and every pet. Monsters use buffMControl, pets
    /// buffPControl and the hero buffControl. Popups with amount 1 and type 4 are added only when a
    /// particle is set.
    /// </summary>
    public static void addbuff(petIconUI cm, monsterIconUI monster, cardEffectInformation cardEffect)
    {
        var dam = new damageUI();
        dam.colorType = 1;
        switch (cardEffect.target)
        {
            case 1: //敌方单体
                monster.gameObject.GetComponent<buffMControl>().addBuff(cardEffect.effectParam1);
                if (cardEffect.particle != "")
                {
                    dam.position.Add(monster.gameObject.transform.localPosition +
                                     monster.gameObject.transform.parent.localPosition);
                    dam.damage.Add(1);
                    dam.type.Add(4);
                    dam.effectList.Add(cardEffect.particle);
                }

                break;

            case 2: //敌方全发
                for (var i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
                {
                    var tmp = monsterInBattle.instance.monsterIconList[i].gameObject
                        .GetComponent<buffMControl>();
                    tmp.addBuff(cardEffect.effectParam1);
                    if (cardEffect.particle != "")
                    {
                        dam.position.Add(tmp.gameObject.transform.localPosition +
                                         tmp.gameObject.transform.parent.localPosition);
                        dam.damage.Add(1);
                        dam.type.Add(4);
                        dam.effectList.Add(cardEffect.particle);
                    }
                }

                break;

            case 3: //敌方随机
                // As in attack, the index is valid only while at least one monster is in the list.
                var g = Random.Range(0, monsterInBattle.instance.monsterIconList.Count);
                var tmp1 = monsterInBattle.instance.monsterIconList[g].gameObject
                    .GetComponent<buffMControl>();
                tmp1.addBuff(cardEffect.effectParam1);
                if (cardEffect.particle != "")
                {
                    dam.position.Add(tmp1.gameObject.transform.localPosition + tmp1.gameObject.transform.parent.localPosition);
                    dam.damage.Add(1);
                    dam.type.Add(4);
                    dam.effectList.Add(cardEffect.particle);
                }

                break;

            case 4: //self
                cm.gameObject.GetComponent<buffPControl>().addBuff(cardEffect.effectParam1);
                if (cardEffect.particle != "")
                {
                    dam.position.Add(cm.gameObject.transform.localPosition + cm.gameObject.transform.parent.localPosition);
                    dam.damage.Add(1);
                    dam.type.Add(4);
                    dam.effectList.Add(cardEffect.particle);
                }

                break;

            case 5:
                heroIconUI.instance.heroIcon.GetComponent<buffControl>().addBuff(cardEffect.effectParam1);
                if (cardEffect.particle != "")
                {
                    dam.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);
                    dam.damage.Add(1);
                    dam.type.Add(4);
                    dam.effectList.Add(cardEffect.particle);
                }

                for (var i = 0; i < petControl.instance.petIconList.Count; i++)
                {
                    var tmp = petControl.instance.petIconList[i].gameObject
                        .GetComponent<buffPControl>();
                    tmp.addBuff(cardEffect.effectParam1);
                    if (cardEffect.particle != "")
                    {
                        dam.position.Add(tmp.gameObject.transform.localPosition + tmp.gameObject.transform.parent.localPosition);
                        dam.damage.Add(1);
                        dam.type.Add(4);
                        dam.effectList.Add(cardEffect.particle);
                    }
                }

                break;
        }

        BattleUIcontrol.instance.damageUIList.Add(dam);
    }


    /// <summary>
    /// Points the static attrControl target at this pet as a non-hero before calling changeAttr, so
    /// the change applies to cm's stats.
    /// </summary>
    public static void changeattr(petIconUI cm, cardEffectInformation cardEffect)
    {
        attrControl.isHero = false;
        attrControl.targetMonster = cm.theMonster;
        attrControl.changeAttr(cardEffect.effectParam1, cardEffect.effectParam2, true);
    }

    /// <summary>
    /// Adds effectParam1 to the hero's MP with no cap here. The hand is then rechecked because the
    /// new energy can change which cards are playable.
    /// </summary>
    public static void energyplus(cardEffectInformation cardEffect)
    {
        var em = hero.theHero.currentMP;
        hero.theHero.currentMP += int.Parse(cardEffect.effectParam1);
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeEnergy(em, hero.theHero.currentMP);
        discardStage.checkHandCardUsability();
    }

    /// <summary>
    /// Raises the shared damage by a flat amount in mode "1" or by a percent in mode "2". With
    /// damage 20 and value 25, mode 2 gives 25. A non-numeric effectParam2 counts as 0.
    /// </summary>
    public static void increasedamage(cardEffectInformation skillEffect)
    {
        var value = 0;
        int.TryParse(skillEffect.effectParam2, out value);
        if (skillEffect.effectParam1 == "1") damage += value;

        if (skillEffect.effectParam1 == "2") damage += damage * value / 100f;
    }

    /// <summary>
    /// Lowers monsterSkill.damage rather than this class's damage: flat in mode "1", by percent in
    /// mode "2", never below 1. With 20 and 30%, mode 2 gives 14.
    /// </summary>
    public static void decreasedamage(cardEffectInformation skillEffect)
    {
        var value = 0;
        int.TryParse(skillEffect.effectParam2, out value);
        if (skillEffect.effectParam1 == "1")
        {
            monsterSkill.damage -= value;
            if (monsterSkill.damage < 1) monsterSkill.damage = 1;
        }

        if (skillEffect.effectParam1 == "2")
        {
            monsterSkill.damage -= monsterSkill.damage * value / 100f;
            if (monsterSkill.damage < 1) monsterSkill.damage = 1;
        }
    }

    /// <summary>
    /// Zeroes def. It affects attack only when it runs between def being set and the damage
    /// formula, that is, during beforeComputeDamage.
    /// </summary>
    public static void ignoredefence()
    {
        def = 0;
    }

    private static readonly damageUI d = new damageUI();
    /// <summary>
    /// Working value of the current hit. It is shared with hooks and read by the popup code and
    /// suckblood.
    /// </summary>
    public static float damage;
    public static bool hitbool = true;
    public static bool critbool = false;
    public static float critDamage = 2.0f;


    /// <summary>
    /// Defence used in attack's formula; it is set per target from currentDEF.
    /// </summary>
    public static int def;
    /// <summary>
    /// Result of the last condition check in skillEffectExecute.
    /// </summary>
    public static bool trigger = true;
}
