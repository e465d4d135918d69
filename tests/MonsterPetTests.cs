using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle, monster and pet side, in scene Battlefield reached from a monster brick.
public class MonsterPetTests
{
    TestGame g;
    static List<monsterIconUI> monsters => monsterInBattle.instance.monsterIconList;
    static List<petIconUI> pets => petControl.instance.petIconList;

    // a new game to the map, then a monster brick holding the given monsters clicked, as the player does;
    // nobody dodges and monsters do not crit, so the numbers come from the rules alone
    void Battle(params string[] ids)
    {
        // The loop has no bound: it walks the bricks in order and stops at the first one of type 1
        // that is still in state 0.
        g = new TestGame();
        g.NewGame();
        for (int i = 0; ; i++)
        {
            brickAll b = TestGame.Get<brickAll>(i);
            if (b.brick.type != 1 || b.brick.state != 0) continue;
            // The brick's monster list is replaced by the entries of the loaded monster data whose
            // IDs were asked for, in the given order.
            b.GetComponent<monsterBrick>().mb.monsterList = ids.Select(id => loadJson.allMonster.allMonsterInformation.Find(m => m.ID == id)).ToList();
            // Two clicks are sent to the same brick, and only after both is the Battlefield scene
            // expected.
            g.Run("call brickAll[" + i + "].clickBrick", "call brickAll[" + i + "].clickBrick");
            break;
        }
        Assert.Equal("Battlefield", g.Run("scene"));
        // With dodge, crit and shields at 0, every hit in these tests goes straight to HP.
        hero.theHero.currentDODGE = 0;
        hero.theHero.shield = 0;
        foreach (monsterIconUI m in monsters) m.theMonster.currentCRIT = m.theMonster.currentDODGE = 0;
    }

    // a pet placed as the summonpet effect places it
    petIconUI Pet(string id)
    {
        petControl.instance.createPet(id, 1, true);
        g.Run("wait 0.1");
        // Last picks the newest pet of that ID when several share it.
        petIconUI p = pets.Last(x => x.theMonster.ID == id);
        p.theMonster.currentCRIT = p.theMonster.currentDODGE = 0;
        return p;
    }

    // a card of the data put in hand and dragged up to be played
    void Play(string id)
    {
        handField.instance.addCard(loadJson.allCard.allCardInformation.Find(c => c.ID == id));
        handField.instance.adjustPosition();
        // The index is that of the last card in hand, which is the one addCard just put there.
        g.Run("wait 0.1", "drag cardDrag[" + (handField.instance.cardList.Count - 1) + "]", "wait 1");
    }

    // a row of the monsterSkill sheet (monster and pet skills and passives)
    static cardEffectInformation Effect(string id, string action, int target, string p1 = "", string p2 = "", string p3 = "", string cond = "", string condParam = "")
    {
        cardEffectInformation e = new cardEffectInformation { ID = id, cond = cond, condParam = condParam, target = target, actionType = action,
            effectParam1 = p1, effectParam2 = p2, effectParam3 = p3, effectParam4 = "", particle = "" };
        // Added to the shared monster skill list, so a later lookup by ID finds it.
        loadJson.allCardEffect.allMonsterSkill.Add(e);
        return e;
    }

    static passiveInformation Passive(string eventType, string eventParam, string effect)
    {
        // The ID is built from the event type, e.g. "pbeforeHp-"; two passives of one event type
        // get the same ID.
        return new passiveInformation { ID = "p" + eventType, desc = "", eventType = eventType, eventParam = eventParam, actionEffect = effect, picture = "" };
    }

    // over the hand limit the discard choice comes first; then the pet acts, then the monster, then the hero's turn again
    [Fact]
    public void EndTurn()
    {
        Battle("m1");
        monsterClass m = monsters[0].theMonster;
        m.skillList.Clear();
        m.basicHP = m.currentHP = 100;
        Pet("wolf").theMonster.skillList.Clear();
        int cards = handField.instance.cardList.Count, hp = hero.theHero.currentHP;
        // The limit is set two below the hand size, so two cards must go.
        hero.theHero.currentHandCardNum = cards - 2;
        // Confirming before anything is chosen leaves the panel open with the count still needed.
        g.Run("call systemControl.heroTurnEnd", "call selectCardPanel.confirm");
        Assert.Contains("selectCardPanel/panel/tip: 尚需选择弃掉的牌数：2", g.Run("show"));
        g.Run("click selectCardPrefab[0]", "click selectCardPrefab[1]", "call selectCardPanel.confirm");
        Assert.False(selectCardPanel.instance.panel.activeSelf);
        Assert.Equal(cards - 2, handField.instance.cardList.Count);
        g.Run("wait 1.5");
        // After 1.5 s only the pet has acted: the monster lost 5 and the hero nothing yet.
        Assert.Equal(100 - 5, m.currentHP);
        Assert.Equal(hp, hero.theHero.currentHP);
        g.Run("wait 2");
        // The monster's plain hit costs its ATK minus the hero's DEF.
        Assert.Equal(hp - (m.currentATK - hero.theHero.currentDEF), hero.theHero.currentHP);
        Assert.False(systemControl.instance.heroTurn);
        g.Run("wait 1");
        Assert.True(systemControl.instance.heroTurn);
        // Back in the hero's turn, new cards have been drawn.
        Assert.True(handField.instance.cardList.Count > cards - 2);
    }

    // at the monster's turn start: turn HP, then bleed and poison (poison drops by 1)
    [Fact]
    public void MonsterTurnStart()
    {
        Battle("m5");
        monsterIconUI m = monsters[0];
        m.theMonster.currentHP = 20;
        m.theMonster.shield = 0;
        m.GetComponent<buffMControl>().addBleeding("3");
        m.GetComponent<buffMControl>().addPoison("2");
        monsterStage.currentMonster = m;
        g.Run("call monsterStage.monsterTurnStart", "wait 1");
        // 20 + 2 turn HP - 3 bleed - 2 poison = 17.
        Assert.Equal(20 + 2 - 3 - 2, m.theMonster.currentHP);
        // Poison applied once drops from 2 to 1.
        Assert.Equal(1, m.GetComponent<buffMControl>().buffAll.Find(b => b.type == "poison").attrValue);

        // killed by its bleed, it takes no poison after
        m.theMonster.currentHP = 1;
        m.theMonster.shield = 0;
        g.Run("call monsterStage.monsterTurnStart", "wait 1");
        // 1 + 2 - 3 = 0, so the poison step does not run and its value stays 1.
        Assert.Equal(1 + 2 - 3, m.theMonster.currentHP);
        Assert.Equal(1, m.GetComponent<buffMControl>().buffAll.Find(b => b.type == "poison").attrValue);
    }

    // increasedamage "2" before a hit raises it by that percent: the hero's, a monster's and a pet's passive
    [Fact]
    public void PercentIncreaseRaisesDamage()
    {
        Battle("m1");
        monsterIconUI m = monsters[0];
        petIconUI wolf = Pet("wolf");
        // The same ID "inc" goes into both the skill list and the passive action list, so either
        // lookup finds it.
        Effect("inc", "increasedamage", 4, "2", "50");
        loadJson.allCardEffect.allPassiveAction.Add(new cardEffectInformation { ID = "inc", cond = "", target = 4, actionType = "increasedamage", effectParam1 = "2", effectParam2 = "50" });
        passiveControl.instance.passiveList = new List<passiveInformation> { Passive("beforeHp-", "1", "inc") };
        m.GetComponent<passiveMControl>().passiveList = new List<passiveInformation> { Passive("beforeHp-", "1", "inc") };
        wolf.GetComponent<passivePControl>().passiveList = new List<passiveInformation> { Passive("beforeHp-", "1", "inc") };
        m.theMonster.basicHP = m.theMonster.currentHP = 500;
        m.theMonster.currentDEF = m.theMonster.currentThorny = m.theMonster.shield = 0;
        m.theMonster.currentATK = 10;
        hero.theHero.currentATK = 10;
        hero.theHero.currentHIT = 100;
        // A crit chance of -1 means the hero never crits.
        hero.theHero.currentCRIT = -1;
        hero.theHero.currentDEF = 0;
        wolf.theMonster.currentATK = 10;

        effectExecuteStage.action(new cardEffectInformation { ID = "hit", cond = "", target = 1, actionType = "attack", effectParam1 = "0", effectParam2 = "0" }, m);
        // 10 raised by 50 percent is 15, for the hero, the pet and the monster alike.
        Assert.Equal(500 - 15, m.theMonster.currentHP);
        petSkill.attack(wolf, 1, 0, "");
        Assert.Equal(485 - 15, m.theMonster.currentHP);
        int hp = hero.theHero.currentHP;
        monsterSkill.attack(m, 1, 0, "");
        Assert.Equal(hp - 15, hero.theHero.currentHP);
    }

    // in its turn the monster uses a ready skill by weight (here summon), which then cools down
    [Fact]
    public void MonsterUsesSkill()
    {
        Battle("m5");
        mSkill summon = monsters[0].theMonster.skillList.Find(s => s.ID == "sk_summon");
        // As the only skill, with weight 1000, summon is sure to be picked.
        monsters[0].theMonster.skillList = new List<mSkill> { summon };
        summon.weight = 1000;
        g.Run("call systemControl.heroTurnEnd", "wait 4");
        Assert.Equal(new[] { "m1", "m5" }, monsters.Select(m => m.theMonster.ID).OrderBy(id => id));
        // The cooldown has already counted down once by the time the turn is back.
        Assert.Equal(summon.cold - 1, summon.cold2);
        Assert.Contains("skillIcon(Clone)/cold: " + summon.cold2, g.Run("show"));
    }

    // each skill family of the data, as the monster in its turn uses it
    [Fact]
    public void SkillFamilies()
    {
        Battle("b1");
        monsterIconUI b = monsters[0];
        monsterStage.currentMonster = b;
        int hp = hero.theHero.currentHP, atk = hero.theHero.currentATK, batk = b.theMonster.currentATK;
        monsterSkill.skillEffectExecute("ms_true");
        Assert.Equal(hp - 5, hero.theHero.currentHP);
        monsterSkill.skillEffectExecute("ms_atk");
        // ms_atk hits for the boss's ATK + 2, less the hero's DEF.
        Assert.Equal(hp - 5 - (batk + 2 - hero.theHero.currentDEF), hero.theHero.currentHP);
        foreach (string id in new[] { "ms_blood", "ms_poison", "ms_nodraw", "ms_weak", "ms_shield", "ms_shieldall", "ms_rage", "ms_curse" })
            monsterSkill.skillEffectExecute(id);
        Assert.Equal(new[] { "blood", "poison", "nodraw", "attr" }, buffControl.instance.buffAll.Select(x => x.type));
        Assert.Equal(atk - 2, hero.theHero.currentATK);
        // 6 from ms_shield plus 3 from ms_shieldall.
        Assert.Equal(6 + 3, b.theMonster.shield);
        Assert.Equal(batk + 2, b.theMonster.currentATK);
        // ms_curse puts a card "zz" at the end of the draw deck.
        Assert.Equal("zz", deckManager.drawDeck.Last().ID);
        b.theMonster.currentHP -= 10;
        monsterSkill.action(b, loadJson.allCardEffect.allMonsterSkill.Find(e => e.ID == "ms_heal"));
        // 80 - 10 + 5: ms_heal gives back 5.
        Assert.Equal(80 - 10 + 5, b.theMonster.currentHP);

        monsterSkill.skillEffectExecute("ms_summon");
        monsterSkill.skillEffectExecute("ms_summon");
        // Two casts of ms_summon still leave a single m1 beside the boss.
        Assert.Equal(new[] { "b1", "m1" }, monsters.Select(m => m.theMonster.ID).OrderBy(id => id));
        monsterSkill.skillEffectExecute("ms_transform");
        Assert.Equal("b2", monsterStage.currentMonster.theMonster.ID);
        Assert.Contains(monsterStage.currentMonster, monsters);
        // The transformed form takes the boss's place in the list.
        Assert.DoesNotContain(b, monsters);
    }

    // a skill of weight 0 is never chosen; a used skill cools for `cold` turns, meanwhile the monster attacks
    [Fact]
    public void WeightsAndCooldowns()
    {
        Battle("m1");
        monsterIconUI m = monsters[0];
        monsterStage.currentMonster = m;
        mSkill guard = m.theMonster.skillList[0];
        guard.weight = 0;
        // Ten tries with weight 0 never give the shield.
        for (int i = 0; i < 10; i++) monsterStage.monsterAction();
        Assert.Equal(0, m.theMonster.shield);
        guard.weight = 1000;
        monsterStage.monsterAction();
        Assert.Equal(6, m.theMonster.shield);
        Assert.Equal(guard.cold - 1, guard.cold2);
        int hp = hero.theHero.currentHP;
        // While guard cools, the monster attacks the hero instead.
        monsterStage.monsterAction();
        Assert.Equal(6, m.theMonster.shield);
        Assert.True(hero.theHero.currentHP < hp);
        // One more action brings cold2 down to 0.
        Assert.Equal(0, guard.cold2);
    }

    // a stunned pet or monster skips its action; the stun wears off at its turn end
    [Fact]
    public void StunSkipsTheTurn()
    {
        Battle("m1");
        monsterIconUI m = monsters[0];
        petIconUI wolf = Pet("wolf");
        m.GetComponent<buffMControl>().addBuff("stun");
        wolf.GetComponent<buffPControl>().addBuff("stun");
        int hp = hero.theHero.currentHP, mhp = m.theMonster.currentHP;
        // 4.5 s covers the pet's and the monster's turns and the return to the hero.
        g.Run("call systemControl.heroTurnEnd", "wait 4.5");
        Assert.True(systemControl.instance.heroTurn);
        Assert.Equal(hp, hero.theHero.currentHP);
        Assert.Equal(mhp, m.theMonster.currentHP);
        Assert.Empty(m.GetComponent<buffMControl>().buffAll);
        Assert.Empty(wolf.GetComponent<buffPControl>().buffAll);
    }

    // target codes: a monster attack 2 hits the hero and every pet, 3 the hero or one pet; monster shields 5 all, 6 one,
    // 7 the boss; a pet attack 2 hits every monster, a pet shield 5 goes to the hero and every pet
    [Fact]
    public void TargetCodes()
    {
        Battle("m1", "b1");
        monsterIconUI m = monsters[0], boss = monsters[1];
        petIconUI fat = Pet("fat"), wolf = Pet("wolf");
        List<int> hps = new[] { hero.theHero.currentHP, fat.theMonster.currentHP, wolf.theMonster.currentHP }.ToList();
        monsterSkill.action(m, Effect("t1", "attack", 2, "0"));
        Assert.True(hero.theHero.currentHP < hps[0] && fat.theMonster.currentHP < hps[1] && wolf.theMonster.currentHP < hps[2]);
        hps = new[] { hero.theHero.currentHP, fat.theMonster.currentHP, wolf.theMonster.currentHP }.ToList();
        monsterSkill.action(m, Effect("t2", "attack", 3, "0"));
        // Exactly one of the three lost HP, so two values are unchanged.
        Assert.Equal(2, new[] { hero.theHero.currentHP, fat.theMonster.currentHP, wolf.theMonster.currentHP }.Where((hp, i) => hp == hps[i]).Count());

        monsterSkill.action(m, Effect("t3", "addshield", 5, "1"));
        monsterSkill.action(m, Effect("t4", "addshield", 7, "10"));
        monsterSkill.action(m, Effect("t5", "addshield", 6, "100"));
        // 1 to all, 10 to the boss, 100 to one of them: 112 in all.
        Assert.Equal(1 + 11 + 100, m.theMonster.shield + boss.theMonster.shield);
        // The remainders mod 100 show 1 on m and 11 on the boss, whichever of them took the 100.
        Assert.Equal((1, 11), (m.theMonster.shield % 100, boss.theMonster.shield % 100));

        int mhp = m.theMonster.currentHP, bhp = boss.theMonster.currentHP;
        // Shields cleared so the wolf's hit reaches HP.
        m.theMonster.shield = boss.theMonster.shield = 0;
        petSkill.attack(wolf, 2, 0, "");
        Assert.True(m.theMonster.currentHP < mhp && boss.theMonster.currentHP < bhp);
        hero.theHero.shield = fat.theMonster.shield = wolf.theMonster.shield = 0;
        // The boss is passed as target, yet shield 5 goes to the hero and every pet.
        petSkill.action(fat, Effect("t6", "addshield", 5, "4"), boss);
        Assert.Equal(new[] { 4, 4, 4 }, new[] { hero.theHero.shield, fat.theMonster.shield, wolf.theMonster.shield });
    }

    // monster conditions (triggerMControl): 1 chance, 2 buff IDs on itself, 3 a monster of that ID present; codes combine
    [Fact]
    public void MonsterConditions()
    {
        Battle("m1");
        monsterIconUI m = monsters[0];
        // With chance 100 the check passes; with -1 it fails.
        cardEffectInformation e = Effect("c1", "addshield", 4, "1", cond: "1", condParam: "100");
        Assert.True(triggerMControl.conditionJudge(e, m));
        e.condParam = "-1";
        Assert.False(triggerMControl.conditionJudge(e, m));
        e.cond = "2,3";
        // Conditions are separated by ';' and buff IDs by '|'; the leading 1 means "must have", 0
        // "must not have".
        e.condParam = "1,atkup|stun;1,m1";
        Assert.False(triggerMControl.conditionJudge(e, m));
        m.GetComponent<buffMControl>().addBuff("stun");
        Assert.True(triggerMControl.conditionJudge(e, m));
        e.condParam = "0,atkup|stun;1,m1";
        Assert.False(triggerMControl.conditionJudge(e, m));
        e.condParam = "1,stun;0,m1";
        Assert.False(triggerMControl.conditionJudge(e, m));
        e.condParam = "1,stun;0,b1";
        // No b1 is in battle, so "0,b1" holds.
        Assert.True(triggerMControl.conditionJudge(e, m));
    }

    // pet conditions (triggerPControl): 2 by buff ID, 3 by buff type, side 0 the target monster / 1 the pet, has 1 or 0;
    // a pet skill judges them on the pet and the target monster
    [Fact]
    public void PetConditions()
    {
        Battle("m1", "m2");
        monsterIconUI target = monsterInBattle.instance.targetMonster;
        petIconUI wolf = Pet("wolf");
        wolf.GetComponent<buffPControl>().addBuff("stun");
        target.GetComponent<buffMControl>().addBleeding("2");
        // The parameters read side, buff ID(s), has.
        cardEffectInformation e = Effect("c2", "addshield", 4, "5", cond: "2", condParam: "1,atkup|stun,1");
        Assert.True(triggerPControl.conditionJudge(e, wolf, target));
        e.condParam = "0,stun,1";
        Assert.False(triggerPControl.conditionJudge(e, wolf, target));
        e.cond = "3";
        e.condParam = "0,blood,1";
        Assert.True(triggerPControl.conditionJudge(e, wolf, target));
        e.condParam = "1,blood,0";
        Assert.True(triggerPControl.conditionJudge(e, wolf, target));

        petStage.currentPet = wolf;
        // The current monster is the other one, yet c3 below still judges the bleeding of the
        // target.
        monsterStage.currentMonster = monsters.Find(m => m != target);
        e.cond = "2";
        e.condParam = "1,stun,1";
        petSkill.skillEffectExecute("c2");
        Assert.Equal(5, wolf.theMonster.shield);
        Effect("c3", "addshield", 4, "5", cond: "3", condParam: "0,blood,0");
        petSkill.skillEffectExecute("c3");
        // The target bleeds, so "0,blood,0" fails and the shield stays at 5.
        Assert.Equal(5, wolf.theMonster.shield);
    }

    // the boss's die passive turns it into its second form instead of dying, and the battle goes on
    [Fact]
    public void DiePassiveTransforms()
    {
        Battle("b1");
        // 1 HP and 3 MP, so j01 can be played and kills.
        monsters[0].theMonster.currentHP = 1;
        hero.theHero.currentMP = 3;
        Play("j01");
        Assert.Equal("b2", monsters.Single().theMonster.ID);
        Assert.Same(monsters[0], monsterInBattle.instance.targetMonster);
        Assert.False(systemControl.instance.successPanel.activeSelf);
        // The second form starts at full HP.
        Assert.Contains("monster(Clone)/hpText: 50/50", g.Run("show"));
    }

    // monster passives fire at their points: battleBegin, changeHp (fell to 50%), afterAttack "1" (its own attack),
    // beforeHp-/afterHp- "2" (when hit), afterUseCard, turnBegin and turnEnd
    [Fact]
    public void PassiveTriggerPoints()
    {
        Battle("m5", "m4", "m3");
        monsterIconUI m5 = monsters[0], m4 = monsters[1], m3 = monsters[2];
        // battleBegin gave each monster 3 shield.
        Assert.All(monsters, m => Assert.Equal(3, m.theMonster.shield));
        // Going to 30 of 45 stays above half; going to 20 falls below it and adds 6.
        m4.GetComponent<passiveMControl>().changeHp(45, 30, 45);
        Assert.Equal(3, m4.theMonster.shield);
        m4.GetComponent<passiveMControl>().changeHp(30, 20, 45);
        Assert.Equal(3 + 6, m4.theMonster.shield);
        monsterSkill.attack(m3, 1, 0, "");
        // m3's own attack poisons the hero.
        Assert.Contains(buffControl.instance.buffAll, b => b.type == "poison");

        // each passive below raises m5's ATK by 1
        Effect("up", "changeattr", 4, "31", "1");
        m5.GetComponent<passiveMControl>().passiveList = new[] { Passive("afterUseCard", "", "up"), Passive("beforeHp-", "2", "up"),
            Passive("afterHp-", "2", "up"), Passive("afterAttack", "1", "up"), Passive("turnBegin", "", "up"), Passive("turnEnd", "", "up") }.ToList();
        m5.theMonster.skillList.Clear();
        monsterInBattle.instance.targetMonster = m5;
        int atk = m5.theMonster.currentATK;
        hero.theHero.currentMP = 9;
        Play("j02");
        // j02 fires only afterUseCard: +1.
        Assert.Equal(atk + 1, m5.theMonster.currentATK);
        Play("j01");
        // j01 hits m5: beforeHp-, afterHp- and afterUseCard, +3 more.
        Assert.Equal(atk + 4, m5.theMonster.currentATK);
        monsterStage.currentMonster = m5;
        g.Run("call monsterStage.monsterTurnStart", "wait 1.5");
        // Its turn fires turnBegin and turnEnd, and with no skills it attacks, firing afterAttack
        // "1": +3 more.
        Assert.Equal(atk + 7, m5.theMonster.currentATK);
    }

    // monster buffs: sameID 0 stacks value and duration, 1 refreshes the duration, 2 only once; resist blocks a debuff;
    // turn ends count durations down and remove what expires with its attribute; endType 2 ends after being hit that often
    [Fact]
    public void MonsterBuffRules()
    {
        Battle("m5");
        monsterIconUI m = monsters[0];
        buffMControl b = m.GetComponent<buffMControl>();
        monsterStage.currentMonster = m;
        int atk = m.theMonster.currentATK;
        b.addBuff("atkdown");
        // Resist blocks atkdown and is itself used up.
        Assert.Empty(b.buffAll);
        Assert.Equal(0, m.theMonster.currentResist);
        b.addBuff("atkup");
        b.addBuff("atkup");
        b.addBuff("stun");
        // The stun's duration is set to 5 so that the refresh can be seen bringing it back to 1.
        b.buffAll[1].duration = 5;
        b.addBuff("stun");
        b.addBuff("guard");
        b.addBuff("guard");
        Assert.Equal(new[] { "atkup", "stun", "guard" }, b.buffAll.Select(x => x.ID));
        // Two atkups stack to value 4 and duration 4, and the second guard is refused.
        Assert.Equal((4, 4, 1), (b.buffAll[0].attrValue, b.buffAll[0].duration, b.buffAll[1].duration));
        Assert.Equal(atk + 4, m.theMonster.currentATK);

        // The stun expires at the first turn end.
        monsterStage.monsterTurnEnd();
        Assert.Equal(new[] { "atkup", "guard" }, b.buffAll.Select(x => x.ID));
        for (int i = 0; i < 3; i++) monsterStage.monsterTurnEnd();
        Assert.Equal(new[] { "guard" }, b.buffAll.Select(x => x.ID));
        // After three more turn ends atkup expires and its ATK is taken back.
        Assert.Equal(atk, m.theMonster.currentATK);
        m.GetComponent<passiveMControl>().afterAttack(false);
        Assert.Single(b.buffAll);
        m.GetComponent<passiveMControl>().afterAttack(false);
        // Guard ends after being hit twice.
        Assert.Empty(b.buffAll);
    }

    // a monster made to attack outside its own turn is itself hurt by the hero's thorns and dies of them,
    // not the monster whose turn was last
    [Fact]
    public void PassiveAttackHurtsTheAttacker()
    {
        Battle("m1", "m2");
        monsterIconUI first = monsters[0], second = monsters[1];
        monsterStage.currentMonster = first;
        Effect("hit", "attack", 1, "0");
        second.GetComponent<passiveMControl>().passiveList.Add(Passive("afterUseCard", "", "hit"));
        // 2 HP, below the hero's 5 thorns, so its own attack kills it.
        second.theMonster.currentHP = 2;
        hero.theHero.currentThorny = 5;
        hero.theHero.currentMP = 3;
        Play("j02");
        Assert.Equal(new[] { "m1" }, monsters.Select(m => m.theMonster.ID));
        // The first monster, whose turn was set, keeps all 18 HP.
        Assert.Equal(18, first.theMonster.currentHP);
    }

    // each summoned copy has its own HP
    [Fact]
    public void SummonedCopiesHaveTheirOwnHp()
    {
        Battle("m5");
        monsterStage.currentMonster = monsters[0];
        // m1 summoned twice.
        monsterSkill.action(monsters[0], Effect("two", "summon", 4, "m1", "2", "1"));
        List<monsterIconUI> slimes = monsters.Where(m => m.theMonster.ID == "m1").ToList();
        Assert.Equal(2, slimes.Count);
        slimes[0].theMonster.currentHP -= 10;
        // Lowering one copy's HP leaves the other at 18.
        Assert.Equal(18, slimes[1].theMonster.currentHP);
    }

    // a summonpet card places its pet (not when the MP is short); petIconUI.showInfoPanel shows it,
    // toRight/toLeft go round the pets, closePanel closes
    [Fact]
    public void CardSummonsPet()
    {
        Battle("m1");
        hero.theHero.currentMP = 1;
        Play("s07");
        // With MP short, the card stays in hand and no pet appears.
        Assert.Empty(pets);
        hero.theHero.currentMP = 3;
        g.Run("drag cardDrag[" + (handField.instance.cardList.Count - 1) + "]", "wait 1");
        Assert.Equal("wolf", pets.Single().theMonster.ID);
        Pet("fat");
        g.Run("call petIconUI[0].showInfoPanel");
        Assert.Contains("petInfoPanel/mName: 野狼", g.Run("show"));
        g.Run("call petInfoUI.toRight");
        Assert.Contains("petInfoPanel/mName: 胖胖", g.Run("show"));
        g.Run("call petInfoUI.toLeft", "call petInfoUI.toLeft");
        Assert.Contains("petInfoPanel/hp: 生命: 30 / 30", g.Run("show"));
        g.Run("call petInfoUI.closePanel");
        Assert.False(petControl.instance.petInfoPanel.activeSelf);
        // Closing the panel brings the game speed back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    // pets use their skills by weight, their passives fire (girl: +1 MP at turn begin; bear: shield at half HP),
    // and a pet at 0 HP dies, from a monster's attack or its own bleeding (then no poison)
    [Fact]
    public void PetSkillsPassivesAndDeath()
    {
        Battle("m1");
        monsterIconUI m = monsters[0];
        petIconUI wolf = Pet("wolf"), girl = Pet("girl"), bear = Pet("bear");
        wolf.theMonster.skillList[0].weight = 1000;
        petStage.currentPet = wolf;
        petStage.petAction();
        Assert.Contains(m.GetComponent<buffMControl>().buffAll, b => b.type == "blood");
        Assert.Equal(1, wolf.theMonster.skillList[0].cold2);

        int mp = hero.theHero.currentMP;
        girl.GetComponent<passivePControl>().turnBegin();
        Assert.Equal(mp + 1, hero.theHero.currentMP);
        // 21 HP, so the hit below takes the bear to half and fires its shield passive.
        bear.theMonster.currentHP = 21;
        monsterSkill.attack(m, 2, 0, "");
        Assert.Equal(6, bear.theMonster.shield);

        wolf.theMonster.currentHP = 1;
        monsterSkill.attack(m, 2, 0, "");
        // The pet hit at 1 HP leaves the pet list.
        Assert.DoesNotContain(wolf, pets);
        girl.theMonster.currentHP = 2;
        buffPControl girlBuffs = girl.GetComponent<buffPControl>();
        girlBuffs.addBuff("blood");
        girlBuffs.addPoison("2");
        petStage.currentPet = girl;
        g.Run("call petStage.petTurnStart", "wait 1");
        Assert.Equal(new[] { bear }, pets);
        // The girl died of bleeding, so poison was neither applied nor lowered.
        Assert.Equal(2, girlBuffs.buffAll.Find(b => b.type == "poison").attrValue);
    }
}
