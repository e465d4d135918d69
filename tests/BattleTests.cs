/*
 * Checks the hero side of a battle in the Battlefield scene through a TestGame driver, mixing
 * scripted player input ("drag", "click", "hold", "call", "wait") with direct calls on the game's
 * static singletons. Most facts start with Battle or BattleWith to reach a live fight, then call
 * Quiet so that stray passives, buffs, thorns, dodge and shields do not disturb the expected
 * numbers. The Effect, Card and Buff helpers add records to the loaded data lists, so effects and
 * buffs can be found by ID exactly as data-defined ones are. The state lives in statics shared
 * across the game, so each fact builds a new TestGame before it touches them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The battle, hero side, in scene Battlefield reached from a monster brick.
public class BattleTests
{
    /// <summary>
    /// The driver for the current fact; Battle and BattleWith replace it, so every fact works on a
    /// fresh game.
    /// </summary>
    TestGame g;
    /// <summary>
    /// Read each time it is used, so it follows target changes made by clicks during a fact.
    /// </summary>
    monsterIconUI target => monsterInBattle.instance.targetMonster;
    /// <summary>
    /// The live list of cards in hand; its count is how most facts measure draws, discards and
    /// cards coming back.
    /// </summary>
    List<cardDrag> hand => handField.instance.cardList;

    // a new game to the map, then a monster brick opened and clicked, as the player does
    void Battle(int seed = 1, System.Action beforeBattle = null)
    {
        g = new TestGame(seed);
        g.NewGame();
        // Runs after the new game exists but before the battle starts, so it can change the deck
        // that the first hand is drawn from.
        beforeBattle?.Invoke();
        for (int i = 0; ; i++)
        {
            brickAll b = TestGame.Get<brickAll>(i);
            // Skips every brick that is not type 1 in state 0; only the first brick that passes is
            // clicked.
            if (b.brick.type != 1 || b.brick.state != 0) continue;
            // clickBrick is sent twice: the first click opens the brick and the second starts the
            // fight.
            g.Run("call brickAll[" + i + "].clickBrick", "call brickAll[" + i + "].clickBrick");
            break;
        }
        Assert.Equal("Battlefield", g.Run("scene"));
    }

    // no passives or buffs from the data, so the numbers below come from the rules alone
    void Quiet()
    {
        // Clearing the hero passives and buffs keeps turn and attack hooks from changing the
        // numbers the facts assert.
        passiveControl.instance.passiveList.Clear();
        buffControl.instance.buffAll.Clear();
        foreach (monsterIconUI m in monsterInBattle.instance.monsterIconList)
        {
            m.GetComponent<passiveMControl>().passiveList.Clear();
            m.GetComponent<buffMControl>().buffAll.Clear();
            // Every monster gets 500 basic and current HP, which is why expected values are
            // written as 500 minus the damage.
            m.theMonster.basicHP = m.theMonster.currentHP = 500;
            // Zero thorns, dodge and shield, so the attacks in later facts land in full unless a
            // fact sets these itself.
            m.theMonster.currentThorny = m.theMonster.currentDODGE = m.theMonster.shield = 0;
        }
        hero.theHero.shield = 0;
    }

    /// <summary>
    /// The effect is both registered in the global effect list, where a card's effectList ID finds
    /// it, and returned for direct calls to effectExecuteStage.action or effectAction. Unused
    /// parameters are set to empty strings.
    /// </summary>
    static cardEffectInformation Effect(string id, string action, int target, string p1 = "", string p2 = "", string p3 = "")
    {
        cardEffectInformation e = new cardEffectInformation { ID = id, cond = "", condParam = "", target = target, actionType = action,
            effectParam1 = p1, effectParam2 = p2, effectParam3 = p3, effectParam4 = "" };
        // Registering the same ID again appends another entry; the facts that call Effect("e", …)
        // several times pass the returned object directly.
        loadJson.allCardEffect.allEffectInformation.Add(e);
        return e;
    }

    // a card put in hand; its index among the live cardDrag is the last
    string Card(string energy, string effects, int action = 0)
    {
        // The ID is "t" plus the hand count before the add. With 5 cards in hand the new card is
        // "t5", and that is the ID the facts later look for in the drop pile or in hand.
        handField.instance.addCard(new cardInformation { ID = "t" + hand.Count, name = "t", desc = "", energy = energy, word = "",
            effectList = effects, up = "", condParam = "", action = action, picture = "" });
        handField.instance.adjustPosition();
        // The short wait gives the new card a frame to start before a drag reaches it.
        g.Run("wait 0.1");
        // Taken after the add, so hand.Count - 1 addresses the card just added.
        return "cardDrag[" + (hand.Count - 1) + "]";
    }

    /// <summary>
    /// Registered in the global buff list, so addBuff can find it by ID; type defaults to "t"
    /// unless a fact needs a special type such as "nodraw".
    /// </summary>
    static buffInformation Buff(string id, int buffclass, int sameID, int duration, string attrID = "", int value = 0, string type = "t")
    {
        buffInformation b = new buffInformation { ID = id, desc = "", type = type, buffclass = buffclass, duration = duration,
            sameID = sameID, attrID = attrID, attrValue = value, passive = "", picture = "buff/" + id };
        loadJson.allBuff.allBuffInformation.Add(b);
        return b;
    }

    // hero reset, monsters placed, deck in the draw pile, the first hand drawn
    [Fact]
    public void BattleStarts()
    {
        cardInformation inherent = null;
        // An inherent card copied into the deck before the battle starts must show up in the first
        // hand.
        Battle(1, () => deckManager.deck.Add(inherent = new cardInformation(loadJson.allCard.allCardInformation.Find(c => c.inherent))));
        Assert.Contains(hand, c => c.myUIcard.card.ID == inherent.ID);
        Assert.Equal(monsterManager.mList.Count, monsterInBattle.instance.monsterIconList.Count);
        Assert.True(allBrickData.inBattle);
        // Every deck card is either in hand or in the draw pile right after the opening draw.
        Assert.Equal(deckManager.deck.Count, hand.Count + deckManager.drawDeck.Count);
        // The opening hand holds at least the draw number of cards, or the whole deck when the
        // deck is smaller.
        Assert.True(hand.Count >= System.Math.Min(hero.theHero.currentDrawCardNum, deckManager.deck.Count));
        Assert.Equal(0, hero.theHero.shield);
        Assert.Contains("heroIcon/hpText: " + hero.theHero.currentHP + "/" + hero.theHero.basicHP, g.Run("show"));
    }

    // turn HP, bleed, poison, turn MP and the draw; nothing drawn under a nodraw buff
    [Fact]
    public void HeroTurnStarts()
    {
        Battle();
        Quiet();
        // HP is set 20 below max so the turn heal of 6 is not clipped by basicHP.
        hero.theHero.currentHP = hero.theHero.basicHP - 20;
        hero.theHero.currentTurnHP = 6;
        hero.theHero.currentTurnMP = 2;
        buffControl.instance.addBleeding("3");
        buffControl.instance.addPoison("2");
        int hp = hero.theHero.currentHP, mp = hero.theHero.currentMP, cards = hand.Count;
        // Refilling the draw pile with the whole deck keeps the draw from being cut short by an
        // empty pile.
        deckManager.drawDeck.AddRange(deckManager.deck);
        g.Run("call systemControl.heroTurnStart");
        // Expected 6 turn HP, minus 3 bleed, minus 2 poison.
        Assert.Equal(hp + 6 - 3 - 2, hero.theHero.currentHP);
        Assert.Equal(mp + 2, hero.theHero.currentMP);
        Assert.Equal(cards + hero.theHero.currentDrawCardNum, hand.Count);

        // A buff with type "nodraw" (buffclass 1, sameID 0, one turn) must stop the next turn's
        // draw.
        buffControl.instance.buffAll.Add(Buff("nd", 1, 0, 1, type: "nodraw"));
        cards = hand.Count;
        g.Run("call systemControl.heroTurnStart");
        Assert.Equal(cards, hand.Count);
    }

    // the first drag right after entering a battle: the cards just drawn are started before input reaches them
    [Fact]
    public void FirstDragInABattle()
    {
        Battle();
        cardDrag first = TestGame.Get<cardDrag>();
        // The card is dragged straight after the battle opens, with no wait, to check that input
        // reaches a card that has already started.
        g.Run("drag cardDrag[0]");
        // The card has left the hand, so it was played and not dropped back.
        Assert.DoesNotContain(first, hand);
    }

    // a drag plays a card it can pay for; let go low or too dear, it goes back to hand
    [Fact]
    public void CardIsPlayedByDrag()
    {
        Battle();
        Quiet();
        // Target 4 with goldaward "1": playing the card adds 1 gold, which shows whether the card
        // was played.
        Effect("tg", "goldaward", 4, "1");
        hero.theHero.currentMP = 1;
        int gold = hero.gold, cards = hand.Count;
        // The cost "-2" is more than the 1 MP held, so the card must come back to hand with MP and
        // gold unchanged.
        g.Run("drag " + Card("-2", "tg"), "wait 1");
        Assert.Equal(cards + 1, hand.Count);
        Assert.Equal(1, hero.theHero.currentMP);
        Assert.Equal(gold, hero.gold);

        hero.theHero.currentMP = 3;
        // Offset 0 -400 lets go low on the screen, which returns the card even though it can now
        // be paid for.
        g.Run("drag cardDrag[" + (hand.Count - 1) + "] 0 -400", "wait 1");
        Assert.Equal(cards + 1, hand.Count);
        Assert.Equal(3, hero.theHero.currentMP);
        Assert.Equal(gold, hero.gold);
        // A normal drag plays it: 3 MP minus 2 leaves 1, gold rises by 1 and the card lands last
        // in the drop pile.
        g.Run("drag cardDrag[" + (hand.Count - 1) + "]", "wait 1");
        Assert.Equal(cards, hand.Count);
        Assert.Equal(1, hero.theHero.currentMP);
        Assert.Equal(gold + 1, hero.gold);
        Assert.Equal("t" + cards, deckManager.dropDeck.Last().ID);
    }

    // energy: "-X" pays all and xenergy deals that much; a positive cost gains
    [Fact]
    public void EnergyRules()
    {
        Battle();
        Quiet();
        // xenergy with params "2","1" on target 1 deals 2 per energy spent.
        Effect("tx", "xenergy", 1, "2", "1");
        hero.theHero.currentMP = 3;
        // "-X" takes all 3 MP and deals 3 × 2 = 6 to the target, so MP is 0 and HP is 494.
        g.Run("drag " + Card("-X", "tx"), "wait 1");
        Assert.Equal(0, hero.theHero.currentMP);
        Assert.Equal(500 - 6, target.theMonster.currentHP);

        Effect("tg", "goldaward", 4, "1");
        // A positive cost adds energy: 0 + 2 = 2 MP.
        g.Run("drag " + Card("2", "tg"), "wait 1");
        Assert.Equal(2, hero.theHero.currentMP);
    }

    // attack: DEF, shield first, thorns back, crit x2, "1" ignores DEF, dodge takes nothing
    [Fact]
    public void AttackRules()
    {
        Battle();
        Quiet();
        monsterClass m = target.theMonster;
        hero.theHero.currentATK = 10;
        hero.theHero.currentHIT = 100;
        // Crit set to -1 keeps the first hit from critting.
        hero.theHero.currentCRIT = -1;
        hero.theHero.shield = 0;
        m.currentDEF = 2;
        m.shield = 3;
        m.currentThorny = 4;
        int hp = hero.theHero.currentHP;
        // attack params "5","0": 5 is added to ATK and "0" keeps DEF in play.
        cardEffectInformation hit = Effect("ta", "attack", 1, "5", "0");
        effectExecuteStage.action(hit, target);
        // 10 ATK - 2 DEF + 5 = 13, and the 3 shield absorbs 3, so 10 damage and the shield is used
        // up; thorns 4 cost the hero 4 HP.
        Assert.Equal(500 - (10 - 2 + 5 - 3), m.currentHP);
        Assert.Equal(0, m.shield);
        Assert.Equal(hp - 4, hero.theHero.currentHP);

        m.currentThorny = 0;
        hero.theHero.currentCRIT = 100;
        effectExecuteStage.action(hit, target);
        // A crit at 100 doubles ATK and bonus: 20 + 10 - 2 DEF = 28, so 490 → 462.
        Assert.Equal(490 - (20 - 2 + 10), m.currentHP);

        hero.theHero.currentCRIT = -1;
        // Second param "1" ignores DEF: 10 + 5 = 15, so 462 → 447.
        effectExecuteStage.action(Effect("ti", "attack", 1, "5", "1"), target);
        Assert.Equal(462 - 15, m.currentHP);

        hero.theHero.currentHIT = 0;
        m.currentDODGE = 100;
        // With HIT 0 against DODGE 100 the hit misses and HP stays at 447.
        effectExecuteStage.action(hit, target);
        Assert.Equal(447, m.currentHP);
    }

    // triggerControl: buff type, HP range, MP, and several codes all needed
    [Fact]
    public void CardConditions()
    {
        Battle();
        Quiet();
        // Two condition codes, "2" and "5", with their params split by ";"; both must hold for
        // conditionJudge to return true.
        cardEffectInformation c = new cardEffectInformation { cond = "2,5", condParam = "1,0,50;3,1" };
        hero.theHero.currentHP = hero.theHero.basicHP * 4 / 10;
        hero.theHero.currentMP = 3;
        // At 40% of basicHP and 3 MP both conditions hold.
        Assert.True(triggerControl.conditionJudge(c, target));
        hero.theHero.currentMP = 2;
        // At 2 MP the MP condition fails and so does the whole check.
        Assert.False(triggerControl.conditionJudge(c, target));
        hero.theHero.currentMP = 3;
        hero.theHero.currentHP = hero.theHero.basicHP * 6 / 10;
        // At 60% of basicHP the HP condition fails even though MP is 3 again.
        Assert.False(triggerControl.conditionJudge(c, target));

        // Code 1 checks for a buff of type "blood" on the target; it is false until bleeding is
        // added.
        c = new cardEffectInformation { cond = "1", condParam = "0,blood,1" };
        Assert.False(triggerControl.conditionJudge(c, target));
        target.GetComponent<buffMControl>().addBleeding("2");
        Assert.True(triggerControl.conditionJudge(c, target));
        // With the last field "0" the check expects the buff to be absent, so it fails while the
        // bleed is on.
        c.condParam = "0,blood,0";
        Assert.False(triggerControl.conditionJudge(c, target));
    }

    // card fate by action: 0 to the discard pile, 1 exhausted, 2 back to hand
    [Fact]
    public void CardFate()
    {
        Battle();
        Effect("tg", "goldaward", 4, "1");
        hero.theHero.currentMP = 5;
        int cards = hand.Count;
        // action 1 exhausts the card: it leaves the hand and never reaches the drop pile.
        g.Run("drag " + Card("0", "tg", 1), "wait 1");
        Assert.Equal(cards, hand.Count);
        Assert.DoesNotContain(deckManager.dropDeck, c => c.ID == "t" + cards);
        // The hand count is back to cards, so this card also gets the ID "t" + cards; action 2
        // sends it back to hand as the last card.
        g.Run("drag " + Card("0", "tg", 2), "wait 1");
        Assert.Equal(cards + 1, hand.Count);
        Assert.Equal("t" + cards, hand.Last().myUIcard.card.ID);
    }

    // each effect family changes what it names
    [Fact]
    public void CardEffectFamilies()
    {
        Battle();
        Quiet();
        // HP is lowered by 30 so the heal below is not clipped by basicHP.
        hero.theHero.currentHP = hero.theHero.basicHP - 30;
        hero.theHero.currentCRIT = -1;
        // currentCardHP is added to card heals, so a heal of 5 restores 3 + 5 = 8.
        hero.theHero.currentCardHP = 3;
        int hp = hero.theHero.currentHP, atk = hero.theHero.currentATK, gold = hero.gold, cards = hand.Count;
        deckManager.drawDeck.AddRange(deckManager.deck);
        // "tb" must be registered before the addbuff action looks it up.
        Buff("tb", 1, 0, 2);
        // Each call registers a fresh effect and runs it at once against the current target.
        void Act(string action, int t, string p1, string p2 = "", string p3 = "") =>
            effectExecuteStage.action(Effect("e", action, t, p1, p2, p3), target);

        // truedamage 7 ignores the monster's defences: 500 → 493.
        Act("truedamage", 1, "7");
        Assert.Equal(493, target.theMonster.currentHP);
        Act("heal", 4, "5");
        Assert.Equal(hp + hero.theHero.currentCardHP + 5, hero.theHero.currentHP);
        // With params "1","6" the hero ends with a shield of 6, starting from 0.
        Act("addshield", 4, "1", "6");
        Assert.Equal(6, hero.theHero.shield);
        Act("addbuff", 1, "tb");
        Assert.Equal("tb", target.GetComponent<buffMControl>().buffAll.Single().ID);
        // As this assertion shows, attribute code 31 maps to currentATK, raised here by 3.
        Act("changeattr", 4, "31", "3");
        Assert.Equal(atk + 3, hero.theHero.currentATK);
        Act("drawcard", 4, "2");
        Assert.Equal(cards + 2, hand.Count);
        // Discarding one card after drawing two leaves the hand one above where it started.
        Act("discard", 4, "1", "1");
        Assert.Equal(cards + 1, hand.Count);
        Act("goldaward", 4, "9");
        Assert.Equal(gold + 9, hero.gold);
        // Exactly one pet with monster ID "wolf" must exist after the summon.
        Act("summonpet", 4, "wolf", "1", "1");
        Assert.Equal("wolf", petControl.instance.petIconList.Single().theMonster.ID);
    }

    // a battle against the given count of the first common monster, started as a monster brick does
    void BattleWith(int count)
    {
        g = new TestGame();
        g.NewGame();
        // The battle starts from the brick object directly, without the map click path that Battle
        // uses.
        monsterBrick b = new monsterBrick();
        monsterInformation mi = loadJson.allMonster.allMonsterInformation.First(x => x.type == 1);
        // The same monster record is added count times, so every monster in the fight has the same
        // ID.
        for (int i = 0; i < count; i++) b.mb.monsterList.Add(mi);
        b.startBattle();
        // A short wait gives the new monster icons a frame to start.
        g.Run("wait 0.1");
    }

    // a click picks the target; a hold opens the monster info, which pages and closes
    [Fact]
    public void TargetAndMonsterInfo()
    {
        BattleWith(2);
        List<monsterIconUI> ms = monsterInBattle.instance.monsterIconList;
        g.Run("click monsterIconUI[1]");
        Assert.Same(ms[1], target);
        // xzk is active only on the clicked monster, which marks it as the target.
        Assert.True(ms[1].xzk.activeSelf);
        Assert.False(ms[0].xzk.activeSelf);
        // A hold, unlike a click, opens the info panel for that monster.
        g.Run("hold monsterIconUI[0]");
        Assert.Contains("monsterInfoPanel/mName: " + ms[0].theMonster.name, g.Run("show"));
        // toRight moves the panel to the next monster; toLeft brings it back to the first.
        g.Run("call monsterInfoUI.toRight");
        Assert.Same(ms[1], monsterInBattle.instance.currentMonster);
        g.Run("call monsterInfoUI.toLeft", "call monsterInfoUI.closePanel");
        Assert.Same(ms[0], monsterInBattle.instance.currentMonster);
        Assert.False(monsterInBattle.instance.monsterInfoPanel.activeSelf);
        // Time runs at normal speed again once the panel is closed.
        Assert.Equal(1f, Time.timeScale);
    }

    // each monster takes the dead one's bleed, whatever the shield of those before
    [Fact]
    public void BleedingBurstHitsEachMonsterFully()
    {
        BattleWith(3);
        Quiet();
        List<monsterIconUI> ms = monsterInBattle.instance.monsterIconList;
        // ms[0] carries 10 bleed, its HP is set to 0, and it is named as the dead object, so the
        // burst spreads its bleed.
        ms[0].GetComponent<buffMControl>().addBleeding("10");
        ms[0].theMonster.currentHP = 0;
        ms[1].theMonster.shield = 4;
        passiveControl.instance.deadObj = ms[0].gameObject;
        effectAction.bleedingburst(Effect("e", "bleedingburst", 2));
        // ms[1] has a shield of 4, so it takes 10 - 4 = 6.
        Assert.Equal(500 - 6, ms[1].theMonster.currentHP);
        // ms[2] still takes the full 10; the shield of ms[1] does not lower the amount passed on.
        Assert.Equal(500 - 10, ms[2].theMonster.currentHP);
    }

    // the choice panel confirms only with the asked number, then does what its mode says
    [Fact]
    public void ChoicePanel()
    {
        Battle();
        Quiet();
        deckManager.drawDeck.AddRange(deckManager.deck);
        int cards = hand.Count, drop = deckManager.dropDeck.Count;
        // Confirming with one of the two required picks must keep the panel open.
        g.Run("call selectCardPanel.showDropCard 2", "click selectCardPrefab[0]", "call selectCardPanel.confirm");
        Assert.True(selectCardPanel.instance.panel.activeSelf);
        // The panel text shows that one more pick is still needed.
        Assert.Contains("尚需选择弃掉的牌数：1", g.Run("show"));
        g.Run("click selectCardPrefab[1]", "call selectCardPanel.confirm");
        Assert.False(selectCardPanel.instance.panel.activeSelf);
        // Two picked cards leave the hand and both land in the drop pile.
        Assert.Equal(cards - 2, hand.Count);
        Assert.Equal(drop + 2, deckManager.dropDeck.Count);

        // Opens the panel (or waits for it), picks the first card, confirms, and expects the panel
        // to close.
        void Pick(string show)
        {
            g.Run(show, "click selectCardPrefab[0]", "call selectCardPanel.confirm");
            Assert.False(selectCardPanel.instance.panel.activeSelf);
        }
        cards = hand.Count;
        Pick("call selectCardPanel.showCopyCard 1");
        // A copy adds one card; the consume that follows takes one away again.
        Assert.Equal(cards + 1, hand.Count);
        Pick("call selectCardPanel.showConsumeCard 1");
        Assert.Equal(cards, hand.Count);
        // findcard opens its panel after a delay, so Pick only waits before clicking.
        effectAction.findcard(Effect("e", "findcard", 4, "1"));
        Pick("wait 0.04");
        Assert.Equal(cards + 1, hand.Count);
        Pick("call selectCardPanel.turnToConsume");
        // turnToConsume sets action 1 (exhaust) on the picked card, here hand[0].
        Assert.Equal(1, hand[0].myUIcard.card.action);
        int draw = deckManager.drawDeck.Count;
        effectAction.choosecard(Effect("e", "choosecard", 4, "1", "1"));
        Pick("wait 0.04");
        // choosecard takes the pick from the draw pile into hand: draw - 1 and cards + 2 in all.
        Assert.Equal(draw - 1, deckManager.drawDeck.Count);
        Assert.Equal(cards + 2, hand.Count);

        string up = loadJson.allCard.allCardInformation.First(c => c.up != "").up;
        // All other cards get no upgrade target, so only hand[0] and hand[1] can be offered.
        foreach (cardDrag c in hand) c.myUIcard.card.up = "";
        hand[0].myUIcard.card.up = hand[1].myUIcard.card.up = up;
        effectAction.cardlevelup(Effect("e", "cardlevelup", 4, "2", "1"));
        Pick("wait 0.04");
        Assert.Equal(up, hand[0].myUIcard.card.ID);
        // Only the picked card, hand[0], becomes its upgrade; hand[1] keeps its ID.
        Assert.NotEqual(up, hand[1].myUIcard.card.ID);
    }

    // stacking, refresh, once only, resist, expiry by turns and by endType; attributes given and taken back
    [Fact]
    public void HeroBuffs()
    {
        Battle();
        Quiet();
        buffControl b = buffControl.instance;
        int atk = hero.theHero.currentATK;
        // sameID 0 stacks: two adds of value 2 and duration 2 give value 4, duration 4 and ATK +
        // 4.
        Buff("tA", 0, 0, 2, "31", 2);
        b.addBuff("tA");
        b.addBuff("tA");
        Assert.Equal(4, b.buffAll.Single().attrValue);
        Assert.Equal(4, b.buffAll.Single().duration);
        Assert.Equal(atk + 4, hero.theHero.currentATK);
        b.buffAll.Single().duration = 1;
        // At duration 1 a tick removes the buff and gives its ATK back.
        b.buffDurationMinus();
        Assert.Empty(b.buffAll);
        Assert.Equal(atk, hero.theHero.currentATK);

        Buff("tR", 0, 1, 3);
        b.addBuff("tR");
        b.buffAll.Single().duration = 1;
        // sameID 1 refreshes: the second add sets duration back to 3 instead of stacking.
        b.addBuff("tR");
        Assert.Equal(3, b.buffAll.Single().duration);
        Buff("tO", 0, 2, 3);
        // sameID 2 is once only: "tO,tO" adds one copy, so with "tR" the list holds 2.
        b.addBuff("tO,tO");
        Assert.Equal(2, b.buffAll.Count);

        Buff("tD", 1, 0, 3);
        hero.theHero.currentResist = 1;
        // A buffclass 1 buff is blocked by one point of resist, which is used up; the next add
        // then lands.
        b.addBuff("tD");
        Assert.Equal(0, hero.theHero.currentResist);
        Assert.DoesNotContain(b.buffAll, x => x.ID == "tD");
        b.addBuff("tD");
        Assert.Contains(b.buffAll, x => x.ID == "tD");

        // Duration -1 with endType and endTypeParam set to 1: the buff lasts until
        // afterAttack(true), and afterAttack(false) does not remove it.
        buffInformation e = Buff("tE", 0, 0, -1);
        e.endType = e.endTypeParam = 1;
        b.addBuff("tE");
        passiveControl.instance.afterAttack(false);
        Assert.Contains(b.buffAll, x => x.ID == "tE");
        passiveControl.instance.afterAttack(true);
        Assert.DoesNotContain(b.buffAll, x => x.ID == "tE");
    }

    // passives fire at their trigger point, higher priority first, and only when their condition holds
    [Fact]
    public void HeroPassives()
    {
        Battle();
        Quiet();
        // These effects go in the passive action list, which a passive finds through its
        // actionEffect ID.
        loadJson.allCardEffect.allPassiveAction.Add(new cardEffectInformation { ID = "pd", cond = "", target = 4, actionType = "addshield", effectParam1 = "2" });
        loadJson.allCardEffect.allPassiveAction.Add(new cardEffectInformation { ID = "pa", cond = "", target = 4, actionType = "addshield", effectParam1 = "1", effectParam2 = "5" });
        loadJson.allCardEffect.allPassiveAction.Add(new cardEffectInformation { ID = "pg", cond = "", target = 4, actionType = "goldaward", effectParam1 = "1" });
        loadJson.allPassive.allPassiveInformation.Add(new passiveInformation { ID = "low", desc = "", eventType = "turnBegin", eventParam = "", actionEffect = "pd", priority = 1, sameID = 1 });
        loadJson.allPassive.allPassiveInformation.Add(new passiveInformation { ID = "high", desc = "", eventType = "turnBegin", eventParam = "", actionEffect = "pa", priority = 2, sameID = 1 });
        // Fires on an HP change with eventParam "1,50", tested below as a drop from above 50% to
        // below it.
        loadJson.allPassive.allPassiveInformation.Add(new passiveInformation { ID = "half", desc = "", eventType = "changeHp", eventParam = "1,50", actionEffect = "pg", priority = 1, sameID = 1 });
        // "high" is listed twice but has sameID 1, so only 3 passives are kept.
        effectAction.addpassive(4, "low,high,half,high");
        Assert.Equal(3, passiveControl.instance.passiveList.Count);
        hero.theHero.shield = 0;
        passiveControl.instance.turnBegin();
        // Both turnBegin passives run; the expected 10 rests on the priority 2 shield effect
        // running before the priority 1 one.
        Assert.Equal(10, hero.theHero.shield);

        int gold = hero.gold;
        // 60 → 40 of 100 crosses 50% downwards and pays 1 gold; 40 → 30 stays below and 40 → 60
        // rises, so neither pays.
        passiveControl.instance.changeHp(60, 40, 100);
        passiveControl.instance.changeHp(40, 30, 100);
        passiveControl.instance.changeHp(40, 60, 100);
        Assert.Equal(gold + 1, hero.gold);
    }

    // the last monster dies -> success panel; battleEnd -> the map with the reward
    [Fact]
    public void Win()
    {
        Battle();
        Quiet();
        // truedamage 9999 on target 2 takes every monster down from its 500 HP, so the battle is
        // won.
        Effect("tk", "truedamage", 2, "9999");
        g.Run("drag " + Card("0", "tk"), "wait 1");
        Assert.True(systemControl.instance.successPanel.activeSelf);
        Assert.Contains("successPanel", g.Run("show"));
        // battleEnd leaves for the map, marks a reward as pending and clears the in-battle flag.
        g.Run("call systemControl.battleEnd");
        Assert.Equal("gameLevel", g.Run("scene"));
        Assert.True(battleAwardData.haveAward);
        Assert.False(allBrickData.inBattle);
    }

    // HP 0 -> failure panel; restart replays the battle from its save; back -> menu
    [Fact]
    public void Loss()
    {
        Battle();
        int hp = hero.theHero.currentHP;
        string first = target.theMonster.ID;
        hero.theHero.currentHP = 1;
        // 5 self-damage from 1 HP brings the hero to 0 and shows the failure panel.
        effectAction.hurtself(Effect("e", "hurtself", 4, "5"));
        Assert.True(systemControl.instance.failurePanel.activeSelf);
        // restart reloads the battle save: HP as at the start of the fight and the same first
        // target.
        g.Run("call bottomInfoUI.restart");
        Assert.Equal("Battlefield", g.Run("scene"));
        Assert.Equal(hp, hero.theHero.currentHP);
        Assert.Equal(first, target.theMonster.ID);
        Assert.False(systemControl.instance.failurePanel.activeSelf);
        g.Run("call bottomInfoUI.back");
        Assert.Equal("mainMenu", g.Run("scene"));
    }

    // hero info, equipment, deck, buff/passive info, skill info and card info
    [Fact]
    public void InfoPanels()
    {
        Battle();
        g.Run("call bottomInfoUI.openHeroInfoPanel");
        // The hero panel lists the current HP.
        Assert.Contains("生命: " + hero.theHero.currentHP, g.Run("show"));
        g.Run("call heroInfoUI.closePanel", "call bottomInfoUI.openDeckPanel");
        // The deck panel shows the draw pile count in brackets.
        Assert.Contains("抽牌(" + deckManager.drawDeck.Count + ")", g.Run("show"));
        g.Run("call heroDeckUI.closePanel", "call bottomInfoUI.openEquipmentPanel", "call heroEquipUI.setInfo 0", "call heroEquipUI.closePanel");
        // Opening and closing the equipment panel must leave time at normal speed.
        Assert.Equal(1f, Time.timeScale);

        // The "{0}" in the description is filled in when the buff icon is clicked; the text must
        // show the 2-turn duration.
        Buff("tS", 0, 0, 2).desc = "测试{0}";
        buffControl.instance.addBuff("tS");
        // The wait lets the new buff icon appear; the last icon found is the one just added.
        g.Run("wait 0.04", "click buffIconUI[" + (Engine.FindAll<buffIconUI>().Count() - 1) + "]");
        Assert.Contains("持续2回合", g.Run("show"));

        // showTips on the first hand card opens the card info panel with that card's name.
        g.Run("call cardInBattleUI[0].showTips");
        Assert.True(cardInfoUI.instance.cardInfoPanel.activeSelf);
        Assert.Contains("cardInfoPanel/card/cardName: " + hand[0].myUIcard.card.name, g.Run("show"));
    }

    // popups come one by one, 0.3 s apart
    [Fact]
    public void Popups()
    {
        Battle();
        Quiet();
        // Waiting first lets popups from the battle start finish before the two under test.
        g.Run("wait 1");
        effectAction.truedamage(Effect("e", "truedamage", 1, "7"), target);
        effectAction.hurtself(Effect("e", "hurtself", 4, "2"));
        g.Run("wait 0.04");
        string shown = g.Run("show");
        Assert.Contains(">7<", shown);
        // 0.04 s after both hits only the first popup is shown; the second appears once the 0.3 s
        // gap has passed.
        Assert.DoesNotContain(">2<", shown);
        g.Run("wait 0.4");
        Assert.Contains(">2<", g.Run("show"));
    }
}
