// The map jobs (scene gameLevel) through the host, then the rules they rest on.
// Bricks are live in row order (brickAll[column + 6 * row]), the boss last (brickAll[24]).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Reads allBrickData.allBrick on every access, so after the array is replaced (as before a
    /// restart) it shows the reloaded map, not the old one.
    /// </summary>
    static brickClass[] map { get { return allBrickData.allBrick; } }

    /// <summary>
    /// Every map test starts here. Changing the seed changes which bricks the FindIndex and First
    /// searches pick.
    /// </summary>
    static TestGame Map(int seed = 1)
    {
        TestGame g = new TestGame(seed);
        g.NewGame();
        Assert.Equal("gameLevel", g.Run("scene"));
        return g;
    }

    // opens brick n as reaching it would, then clicks it
    static void Open(TestGame g, int n)
    {
        // State 1 skips the reveal step, so the single click runs the brick's own effect (shop,
        // drop, event and so on).
        map[n].state = 1;
        g.Run("call brickAll[" + n + "].clickBrick");
    }

    // gameLevel loaded again, saved first as systemControl.battleEnd leaves it
    static void Reload(TestGame g)
    {
        // Saving first makes the reloaded gameLevel read the current statics back from the save
        // files. The short wait lets the scene's start-up run before any assertion.
        saveData.saveAllData();
        Engine.LoadNow("gameLevel");
        g.Run("wait 0.1");
    }

    static string Layout()
    {
        // A string fingerprint of each brick's type, state, monster type, monster level and event
        // type, compared to tell a kept map from a new one.
        return string.Join(";", map.Select(b => b.type + "," + b.state + "," + b.mbc.type + "," + b.mbc.level + "," + b.rbc.eventType));
    }

    // the new map's brick counts and the HUD; the same map after a host restart
    [Fact]
    public void NewMapComesBackAfterRestart()
    {
        TestGame g = Map();
        // 8 to 12 monsters, of which 2 or 3 are elites (mbc.type 2).
        Assert.InRange(map.Count(b => b.type == 1), 8, 12);
        Assert.InRange(map.Count(b => b.type == 1 && b.mbc.type == 2), 2, 3);
        // Types 2 to 5 in order: exactly 2 shops, 1 upgrade brick, 1 delete brick and 2 drops.
        Assert.Equal(new[] { 2, 1, 1, 2 }, new[] { 2, 3, 4, 5 }.Select(t => map.Count(b => b.type == t)));
        Assert.InRange(map.Count(b => b.type == 6), 3, 5);
        Assert.Equal(3, allBrickData.bossBrick.mbc.type);
        // 24 grid bricks plus the boss, 25 in all.
        Assert.Equal(25, gameLevelControl.instance.content.GetComponentsInChildren<brickAll>().Length);
        string shown = g.Run("show");
        Assert.Contains("gameLevelControl/hp: " + hero.theHero.currentHP + "/" + hero.theHero.basicHP, shown);
        Assert.Contains("gameLevelControl/atk: " + hero.theHero.basicATK, shown);
        Assert.Contains("gameLevelControl/gold: " + hero.gold, shown);

        string before = Layout();
        // The array is emptied so that an equal layout can only come from what continueGame loads.
        allBrickData.allBrick = new brickClass[24];
        g.host = new Host(g.folder);
        TestGame.Ok(g.host.Start());
        g.Run("call mainMenuControl.continueGame");
        Assert.Equal("gameLevel", g.Run("scene"));
        Assert.Equal(before, Layout());
    }

    // a state-0 brick opens itself and its right neighbour; a closed brick does nothing
    [Fact]
    public void ClickOpensTheBrickAndItsNeighbour()
    {
        TestGame g = Map();
        // Takes the first column-0 brick that is not a monster. Column 0 starts at state 0. For
        // example, if row 0 holds a monster and row 1 does not, n is 6.
        int n = Enumerable.Range(0, 4).Select(r => 6 * r).First(i => map[i].type != 1);
        // allBrickPrefab is indexed [row, column], so n / 6 is the row (6 gives row 1) and columns
        // 0 and 1 are the brick and its right neighbour.
        brickAll b = gameLevelControl.instance.allBrickPrefab[n / 6, 0].GetComponent<brickAll>();
        brickAll next = gameLevelControl.instance.allBrickPrefab[n / 6, 1].GetComponent<brickAll>();
        Assert.True(next.mask3.activeSelf);
        // Clicking n + 2 first does nothing because it is still closed (state 3). Clicking n then
        // opens it and moves n + 1 from 3 to 0.
        g.Run("call brickAll[" + (n + 2) + "].clickBrick", "call brickAll[" + n + "].clickBrick");
        Assert.Equal(1, map[n].state);
        Assert.False(b.mask1.activeSelf);
        Assert.Equal(0, map[n + 1].state);
        Assert.False(next.mask3.activeSelf);
        Assert.Equal(3, map[n + 2].state);
    }

    // a monster brick sets the monsters and the reward, saves in battle and loads Battlefield
    [Fact]
    public void MonsterBrickStartsTheBattle()
    {
        TestGame g = Map();
        // The first column-0 monster. The first click reveals it but, unlike other bricks, leaves
        // its neighbour closed.
        int n = Enumerable.Range(0, 4).Select(r => 6 * r).First(i => map[i].type == 1);
        g.Run("call brickAll[" + n + "].clickBrick");
        Assert.Equal(1, map[n].state);
        Assert.Equal(3, map[n + 1].state);
        // The second click on the revealed monster starts the fight.
        g.Run("call brickAll[" + n + "].clickBrick");

        Assert.Equal("Battlefield", g.Run("scene"));
        Assert.NotEmpty(monsterManager.mList);
        Assert.Equal(map[n].mbc.monsterList.Select(m => m.ID), monsterManager.mList.Select(m => m.ID));
        Assert.True(allBrickData.inBattle);
        // Entering battle marks the monster used (2), only now opens its neighbour, and marks
        // column 0 as fought.
        Assert.Equal(2, map[n].state);
        Assert.Equal(0, map[n + 1].state);
        Assert.True(allBrickData.eachColumn[0]);
        awardInformation a = battleAwardData.awardInfo;
        Assert.Equal((1, map[n].mbc.type, map[n].mbc.level), (a.chapter, a.type, a.level));
        // Battle gold is drawn within gold1 plus or minus gold2 of the award row chosen by
        // chapter, monster type and level.
        Assert.InRange(battleAwardData.gold, a.gold1 - a.gold2, a.gold1 + a.gold2);
        Assert.Contains("\"inBattle\":true", File.ReadAllText(Application.persistentDataPath + "/allBrickInfo.json"));
        Assert.Contains("\"mList\":[{", File.ReadAllText(Application.persistentDataPath + "/battleMonsterInfo.json"));
    }

    // six priced cards, the discount marked, red when too dear; buying spends gold and adds the card
    [Fact]
    public void ShopSellsCardsForGold()
    {
        TestGame g = Map();
        int n = Array.FindIndex(map, b => b.type == 2);
        shopBrickClass sb = map[n].sbc;
        // 60 gold covers slot 0, a white card at 45 to 55, but not slot 4, a blue card at 90 to
        // 110, so slot 4's price is red.
        hero.gold = 60;
        Open(g, n);
        shopUI s = TestGame.Get<shopUI>();
        Assert.True(s.shopPanel.activeSelf);
        Assert.EndsWith("(-50%)</color>", s.priceText[sb.discountIndex].text);
        Assert.StartsWith("<color=#cc0000>", s.priceText[4].text);
        Assert.StartsWith(sb.cardPrice[0].ToString(), s.priceText[0].text);
        Assert.Equal(sb.cardInShop[0].name, s.cardInShop[0].cardName.text);

        int deck = deckManager.deck.Count;
        // A purchase takes the slot's price, adds the card to the deck, and empties and hides the
        // slot.
        g.Run("call shopUI.chooseCard 0", "call shopUI.buy");
        Assert.Equal(60 - sb.cardPrice[0], hero.gold);
        Assert.Equal(deck + 1, deckManager.deck.Count);
        Assert.Null(sb.cardInShop[0]);
        Assert.False(s.cardInShop[0].gameObject.activeSelf);

        // Only 5 to 15 gold is left, below any blue price, so this purchase changes nothing and
        // the card stays.
        g.Run("call shopUI.chooseCard 4", "call shopUI.buy");
        Assert.Equal(60 - sb.cardPrice[0], hero.gold);
        Assert.Equal(deck + 1, deckManager.deck.Count);
        Assert.NotNull(sb.cardInShop[4]);
    }

    // upgrade lists the upgradable cards and turns the picked one into its `up` card; delete
    // lists all and removes it; each price rises by 50 and too little gold does nothing
    [Fact]
    public void UpgradeAndDeleteCards()
    {
        TestGame g = Map();
        UpDeleteUI u = TestGame.Get<UpDeleteUI>();
        int up = Array.FindIndex(map, b => b.type == 3), del = Array.FindIndex(map, b => b.type == 4);
        hero.gold = 100;
        Open(g, up);
        // The upgrade list holds only cards whose up is not empty.
        Assert.Equal(deckManager.deck.Count(c => c.up != ""), u.deck.childCount);
        // Confirming with no card picked spends nothing and keeps the price at 0.
        g.Run("call UpDeleteUI.UpDeleteCard");
        Assert.Equal(0, map[up].udbc.levelUpPrice);

        cardInformation picked = TestGame.Get<udCard>(1).GetComponent<UIcard>().card;
        int count = deckManager.deck.Count(c => c.ID == picked.ID);
        // The first upgrade is free: one copy of the picked ID becomes its up card and the price
        // goes from 0 to 50.
        g.Run("click udCard[1]", "call UpDeleteUI.UpDeleteCard");
        Assert.Equal(count - 1, deckManager.deck.Count(c => c.ID == picked.ID));
        Assert.Contains(deckManager.deck, c => c.ID == picked.up);
        Assert.Equal(50, map[up].udbc.levelUpPrice);
        Assert.Contains("<color=#ffff00>50</color>", u.title.text);
        // The second upgrade costs 50, so gold goes from 100 to 50 and the next price is 100.
        g.Run("click udCard[0]", "call UpDeleteUI.UpDeleteCard");
        Assert.Equal(50, hero.gold);
        Assert.Equal(100, map[up].udbc.levelUpPrice);

        Open(g, del);
        int deck = deckManager.deck.Count;
        // The delete list shows the whole deck.
        Assert.Equal(deck, u.deck.childCount);
        // The two deletions cost 0 and then 50, which takes the remaining 50 gold down to 0.
        g.Run("click udCard[0]", "call UpDeleteUI.UpDeleteCard", "click udCard[0]", "call UpDeleteUI.UpDeleteCard");
        Assert.Equal(deck - 2, deckManager.deck.Count);
        Assert.Equal(0, hero.gold);
        // The third deletion would cost 100 with 0 gold, so the deck stays the same.
        g.Run("click udCard[0]", "call UpDeleteUI.UpDeleteCard");
        Assert.Equal(deck - 2, deckManager.deck.Count);
        Assert.Equal(100, map[del].udbc.deleteCardPrice);
    }

    // a drop heals half of max HP, capped at max, and is used up
    [Fact]
    public void DropHealsHalfOfMaxHp()
    {
        TestGame g = Map();
        int max = hero.theHero.basicHP;
        int[] drops = Enumerable.Range(0, 24).Where(i => map[i].type == 5).ToArray();
        hero.theHero.currentHP = 1;
        Open(g, drops[0]);
        // The heal uses integer half of max HP. For example, with max 100 and HP 1 the result is
        // 51.
        Assert.Equal(1 + max / 2, hero.theHero.currentHP);
        Assert.Equal(2, map[drops[0]].state);
        hero.theHero.currentHP = max - 1;
        // At max - 1 the same heal is capped at max.
        Open(g, drops[1]);
        Assert.Equal(max, hero.theHero.currentHP);
        // drops[1] / 6 and drops[1] % 6 give row and column. A used brick shows mask2.
        Assert.True(gameLevelControl.instance.allBrickPrefab[drops[1] / 6, drops[1] % 6].GetComponent<brickAll>().mask2.activeSelf);
    }

    // type 1 needs one bad and one good choice; confirm applies both and floats the tips
    [Fact]
    public void RandomEventAppliesOneBadAndOneGoodChoice()
    {
        TestGame g = Map();
        int n = Array.FindIndex(map, b => b.type == 6);
        // The event type and option indexes are fixed so the shown texts and effects are known.
        map[n].rbc.eventType = 1;
        map[n].rbc.badOptions = new[] { 8, 7 };
        map[n].rbc.goodOptions = new[] { 4, 3 };
        hero.gold = 50;
        Open(g, n);
        randomEventUI r = TestGame.Get<randomEventUI>();
        string shown = g.Run("show");
        Assert.Contains("chooseP/bad1: 失去80金币", shown);
        Assert.Contains("chooseP/good2: 获得一张随机卡牌", shown);

        int deck = deckManager.deck.Count;
        // A bad choice alone does not confirm: the panel stays open and gold is unchanged.
        g.Run("call randomEventUI.choose b1", "call randomEventUI.confirm");
        Assert.True(r.randomEventPanel.activeSelf);
        Assert.Equal(50, hero.gold);
        // With a good choice as well, both apply. The gold loss leaves 0 out of 50 rather than
        // going negative, and a card is added.
        g.Run("call randomEventUI.choose g2", "call randomEventUI.confirm");
        Assert.False(r.randomEventPanel.activeSelf);
        Assert.Equal(0, hero.gold);
        Assert.Equal(deck + 1, deckManager.deck.Count);
        // The new card is last in the deck, and the tip naming it disappears within a second.
        Assert.Contains("Canvas/tipText(Clone): <color=#ffc100>获得 " + deckManager.deck[deck].name + "</color>", g.Run("show"));
        g.Run("wait 1");
        Assert.DoesNotContain("tipText", g.Run("show"));

        // every gold item handed out: the random item is a suit item
        hero.goldEquipment.Clear();
        // r.rb still holds this event's options after the panel closes, so the same event can be
        // confirmed again with new option pairs.
        r.rb.badOptions = new[] { 9, 9 };
        r.rb.goodOptions = new[] { 8, 8 };
        int items = hero.knapsack.Count + hero.heroEquipment.Count(e => e != null);
        // Each round picks b1 and g1 and confirms, and the item count grows by exactly one per
        // round, five in all.
        for (int i = 0; i < 5; i++) g.Run("call randomEventUI.choose b1", "call randomEventUI.choose g1", "call randomEventUI.confirm");
        Assert.Equal(items + 5, hero.knapsack.Count + hero.heroEquipment.Count(e => e != null));
    }

    // type 2 opens chests, each once; the panel closes after three
    [Fact]
    public void ChestsCloseAfterThree()
    {
        TestGame g = Map();
        int n = Array.FindIndex(map, b => b.type == 6);
        map[n].rbc.eventType = 2;
        Open(g, n);
        randomEventUI r = TestGame.Get<randomEventUI>();
        Assert.True(r.chestP.activeSelf);
        Assert.False(r.chooseP.activeSelf);
        int items = deckManager.deck.Count + hero.knapsack.Count + hero.heroEquipment.Count(e => e != null);
        // Chest 0 opened twice counts once, so with chest 4 only two are open and the panel stays.
        g.Run("call randomEventUI.openChest 0", "call randomEventUI.openChest 0", "call randomEventUI.openChest 4");
        Assert.Same(r.chestImage2, r.cList[0].sprite);
        g.Run("wait 1");
        Assert.True(r.randomEventPanel.activeSelf);
        // The third chest closes the panel after the wait and resets the chest sprites to
        // chestImage1.
        g.Run("call randomEventUI.openChest 8", "wait 1");
        Assert.False(r.randomEventPanel.activeSelf);
        Assert.Same(r.chestImage1, r.cList[0].sprite);
        int gained = deckManager.deck.Count + hero.knapsack.Count + hero.heroEquipment.Count(e => e != null) - items;
        // 0 to 3 gained, because a chest may give nothing.
        Assert.InRange(gained, 0, 3);
    }

    // after a won battle the panel shows gold, attributes, cards and equipment; confirmAward
    // applies the choices and saves
    [Fact]
    public void RewardAfterAWonBattle()
    {
        TestGame g = Map();
        hero.gold = 0;
        // Award for chapter 1, type 1, level 1. haveAward makes the reloaded map show the award
        // panel.
        battleAwardData.setAward(1, 1, 1);
        battleAwardData.haveAward = true;
        Reload(g);
        awardInfoUI a = TestGame.Get<awardInfoUI>();
        Assert.True(a.awardInfoPanel.activeSelf);
        Assert.Contains("goldNum: +" + battleAwardData.gold, g.Run("show"));
        Assert.Equal(battleAwardData.cardList.Select(c => c.name), a.cardAward.Select(c => c.cardName.text));
        Assert.Equal(battleAwardData.haveAttr, a.attrPart.activeSelf);
        Assert.Equal(battleAwardData.haveEquip, a.equipPart.activeSelf);
        // The checks below need both the attribute and the equipment parts, which depends on the
        // seed.
        Assert.True(battleAwardData.haveAttr && battleAwardData.haveEquip, "seed 1 rolls both; pick another");
        Assert.NotEqual("", a.textAttr[2].text);

        int deck = deckManager.deck.Count;
        // The hero's stats are kept as JSON to detect any change after confirming.
        string stats = LitJson.JsonMapper.ToJson(hero.theHero);
        g.Run("call awardInfoUI.chooseCard 1", "call awardInfoUI.chooseAttr 1", "call awardInfoUI.chooseEquip 2");
        Assert.Equal(battleAwardData.attrList[1], a.attrType);
        Assert.True(a.des.activeSelf);
        g.Run("call awardInfoUI.confirmAward");
        // Gold was 0, so after confirming it equals the award gold.
        Assert.Equal(battleAwardData.gold, hero.gold);
        Assert.Equal(deck + 1, deckManager.deck.Count);
        // The chosen card (index 1) is appended at the end of the deck.
        Assert.Equal(battleAwardData.cardList[1].ID, deckManager.deck[deck].ID);
        Assert.NotEqual(stats, LitJson.JsonMapper.ToJson(hero.theHero));
        Assert.Contains(hero.heroEquipment.Concat(hero.knapsack), e => e != null && e.ID == battleAwardData.equipList[2].ID);
        Assert.False(a.awardInfoPanel.activeSelf);
        Assert.Contains("\"haveAward\":false", File.ReadAllText(Application.persistentDataPath + "/battleAward.json"));
    }

    // the bottom icons open attributes, the deck and equipment (put on, suits, take off, pages)
    [Fact]
    public void HeroPanels()
    {
        TestGame g = Map();
        g.Run("call bottomIconUI.openHeroInfoPanel");
        Assert.Contains("heroAttrPanel/hp: 生命: " + hero.theHero.currentHP + " / " + hero.theHero.basicHP, g.Run("show"));
        g.Run("call bottomIconUI.openDeckPanel");
        Assert.Equal(deckManager.deck.Count, bottomIconUI.instance.heroCardPanel.GetComponent<heroCardUI>().deck.childCount);

        // Two items from the first suit that has at least two members.
        var suit = hero.suitEquipment.GroupBy(e => e.suitID).First(s => s.Count() >= 2).Take(2);
        for (int i = 0; i < 6; i++) hero.heroEquipment[i] = null;
        hero.knapsack.Clear();
        // Nothing worn and five knapsack items (the suit pair first, then three gold items),
        // enough for a second page, so the right arrow shows.
        hero.knapsack.AddRange(suit.Concat(hero.goldEquipment.Take(3)));
        string stats = LitJson.JsonMapper.ToJson(hero.theHero);
        g.Run("call bottomIconUI.openEquipmentPanel");
        heroItemUI h = TestGame.Get<heroItemUI>();
        Assert.True(h.rightButton.activeSelf);
        Assert.False(h.equipButton[0].transform.parent.gameObject.activeSelf);
        g.Run("call heroItemUI.switchKnapsack true");
        Assert.True(h.leftButton.activeSelf);
        Assert.False(h.rightButton.activeSelf);
        g.Run("call heroItemUI.switchKnapsack false", "call heroItemUI.setInfo2 0");
        Assert.Equal("装备", h.knapsackButton[0].text);

        // putOn 0 twice wears both suit items, because the second one moves up to index 0. The
        // knapsack goes from 5 to 3 and the suit counts 2.
        g.Run("call heroItemUI.putOn 0", "call heroItemUI.putOn 0");
        Assert.Equal(3, hero.knapsack.Count);
        Assert.Equal(2, hero.suitList.Single(s => s.id == hero.heroEquipment[0].suitID).sum);
        Assert.Contains("<color=#077a07>2件套", h.equipInfo.text);
        Assert.Equal("卸下", h.equipButton[1].text);
        // Taking off both returns the knapsack to 5, restores the stats exactly and empties
        // suitList.
        g.Run("call heroItemUI.takeOff 1", "call heroItemUI.takeOff 0");
        Assert.Equal(5, hero.knapsack.Count);
        Assert.Equal(stats, LitJson.JsonMapper.ToJson(hero.theHero));
        Assert.Empty(hero.suitList);
    }

    // the map's rules: monsters in every column (levels 1 then 2), elites at the end, column 0 open
    [Fact]
    public void MapPlacesMonstersByColumn()
    {
        new TestGame();
        for (int seed = 1; seed <= 30; seed++)
        {
            // Seeding Unity's random makes each createAllBrick run repeatable. 30 seeds cover many
            // layouts.
            UnityEngine.Random.InitState(seed);
            allBrickData.createAllBrick();
            for (int i = 0; i < 24; i++)
            {
                brickClass b = map[i];
                // Column 0 (i % 6 == 0) starts open at state 0. All other bricks start closed at
                // state 3.
                Assert.Equal(i % 6 == 0 ? 0 : 3, b.state);
                // Normal monsters are level 1 in columns 0 to 2 and level 2 in columns 3 to 5.
                // Elites appear only in columns 3 to 5.
                if (b.type == 1 && b.mbc.type == 1) Assert.Equal(i % 6 < 3 ? 1 : 2, b.mbc.level);
                if (b.type == 1 && b.mbc.type == 2) Assert.True(i % 6 >= 3);
            }
            // Each column c has a normal monster in some row r, at index c + 6 * r.
            for (int c = 0; c < 6; c++) Assert.Contains(Enumerable.Range(0, 4), r => map[c + 6 * r].type == 1 && map[c + 6 * r].mbc.type == 1);
            // At most one chest event per map.
            Assert.True(map.Count(b => b.type == 6 && b.rbc.eventType == 2) <= 1);
            Assert.Equal(3, allBrickData.bossBrick.state);
        }
    }

    // a state-0 monster opens only itself; the last column has no neighbour; a used brick stays used
    [Fact]
    public void BrickStatesAndNeighbours()
    {
        TestGame g = Map();
        // m is a column-0 monster, so m + 1 is its right neighbour and stays closed when m is
        // revealed.
        int m = Array.FindIndex(map, b => b.type == 1 && b.state == 0);
        // A non-monster brick in column 5, which has no right neighbour. It is set to 0 as if it
        // had been reached.
        int last = Enumerable.Range(0, 4).Select(r => 5 + 6 * r).First(i => map[i].type != 1);
        map[last].state = 0;
        g.Run("call brickAll[" + m + "].clickBrick", "call brickAll[" + last + "].clickBrick");
        Assert.Equal(1, map[m].state);
        Assert.Equal(3, map[m + 1].state);
        Assert.Equal(1, map[last].state);

        int drop = Array.FindIndex(map, b => b.type == 5);
        Open(g, drop);
        hero.theHero.currentHP = 1;
        // A used drop does not heal a second time.
        g.Run("call brickAll[" + drop + "].clickBrick");
        Assert.Equal(1, hero.theHero.currentHP);
    }

    // the boss opens when every column holds a fought monster; the signs show on the next load
    [Fact]
    public void BossOpensWhenEveryColumnHasAFoughtMonster()
    {
        TestGame g = Map();
        brickAll boss = gameLevelControl.instance.boss.GetComponent<brickAll>();
        // The boss starts with mask1 and mask3 shown.
        Assert.Equal((true, false, true), (boss.mask1.activeSelf, boss.mask2.activeSelf, boss.mask3.activeSelf));
        for (int c = 0; c < 6; c++)
        {
            // The boss stays closed until the sixth column has been checked.
            Assert.Equal(3, allBrickData.bossBrick.state);
            g.Run("call brickAll[" + c + "].checkColumnSign", "call brickAll[" + c + "].checkColumnSign");
        }
        Assert.Equal(1, allBrickData.bossBrick.state);
        g.Run("call brickAll[24].checkColumnSign");
        // After the reload every column sign shows its first child and the boss has no mask.
        Reload(g);
        Assert.All(gameLevelControl.instance.eachColumnSign, s => Assert.True(s.transform.GetChild(0).gameObject.activeSelf));
        boss = gameLevelControl.instance.boss.GetComponent<brickAll>();
        Assert.Equal((false, false, false), (boss.mask1.activeSelf, boss.mask2.activeSelf, boss.mask3.activeSelf));
    }

    // after the boss's reward: full HP, the next chapter and a new map
    [Fact]
    public void BossRewardOpensTheNextChapter()
    {
        TestGame g = Map();
        // The boss is set as opened, so one click starts its fight.
        allBrickData.bossBrick.state = 1;
        g.Run("call brickAll[24].clickBrick");
        Assert.Equal("Battlefield", g.Run("scene"));
        // The boss fight takes its award from award type 3. finalBoss stays false in chapter 1, so
        // a new chapter follows.
        Assert.Equal(3, battleAwardData.awardInfo.type);
        Assert.False(allBrickData.finalBoss);
        string old = Layout();
        // HP 1 makes the full heal visible. Out of battle with an award pending, the reload shows
        // the award panel.
        hero.theHero.currentHP = 1;
        allBrickData.inBattle = false;
        battleAwardData.haveAward = true;
        Reload(g);
        // Confirming the boss award moves to chapter 2, heals to full and builds a new map whose
        // monsters belong to chapter 2.
        g.Run("call awardInfoUI.confirmAward", "wait 0.1");
        Assert.Equal(2, allBrickData.chapter);
        Assert.Equal("gameLevel", g.Run("scene"));
        Assert.Equal(hero.theHero.basicHP, hero.theHero.currentHP);
        Assert.NotEqual(old, Layout());
        Assert.All(map.Where(b => b.type == 1), b => Assert.Equal(2, b.mbc.chapter));
        Assert.Equal(3, allBrickData.bossBrick.state);
    }

    // shop prices: white 45-55, blue 90-110, purple 225-275, one of slots 1, 3, 5 at half; the pools
    [Fact]
    public void ShopPricesAndPools()
    {
        new TestGame();
        hero.p = 1;
        // Price bounds per slot: slots 0 to 2 are white, slots 3 and 4 blue, slot 5 purple.
        int[] low = { 45, 45, 45, 90, 90, 225 }, high = { 55, 55, 55, 110, 110, 275 };
        for (int i = 0; i < 40; i++)
        {
            shopBrick s = new shopBrick();
            s.sb.shopType = i % 2;
            s.createShop();
            Assert.Contains(s.sb.discountIndex, new[] { 1, 3, 5 });
            for (int k = 0; k < 6; k++)
            {
                cardInformation c = s.sb.cardInShop[k];
                // The discounted slot stores half its price, so it is doubled back. A halved odd
                // price comes back one off (for example 45 stored as 22 gives 44), hence the
                // margin of one.
                int price = s.sb.cardPrice[k] * (k == s.sb.discountIndex ? 2 : 1);
                Assert.InRange(price, low[k] - 1, high[k] + 1);
                // With hero.p 1, shop type 0 sells profession 1 cards and type 1 sells profession
                // 0 cards.
                Assert.Equal(i % 2 == 0 ? 1 : 0, c.profession);
                Assert.Equal(k < 3 ? 1 : k < 5 ? 2 : 3, c.quality);
                // Slots 0 to 4 hold only cards whose up is empty.
                if (k < 5) Assert.Equal("", c.up);
            }
            Assert.Equal(3, s.sb.cardInShop.Take(3).Select(c => c.ID).Distinct().Count());
        }
    }

    // rewards: gold in its range, three distinct attributes of one tier, the hero's cards, distinct equipment
    [Fact]
    public void RewardPools()
    {
        TestGame g = new TestGame();
        // Profession 2, so every card reward must belong to profession 2.
        g.NewGame(2);
        foreach (awardInformation a in loadJson.allAward.allAwardInformation)
            for (int i = 0; i < 5; i++)
            {
                // Each award row is rolled five times, because gold, attributes, cards and
                // equipment are random.
                battleAwardData.setAward(a.chapter, a.type, a.level);
                Assert.InRange(battleAwardData.gold, a.gold1 - a.gold2, a.gold1 + a.gold2);
                if (battleAwardData.haveAttr)
                {
                    Assert.Equal(3, battleAwardData.attrList.Distinct().Count());
                    // The three attributes all come from one tier: ids 1 to 6, or ids 7 to 12.
                    Assert.True(battleAwardData.attrList.All(x => x >= 1 && x <= 6) || battleAwardData.attrList.All(x => x >= 7 && x <= 12));
                }
                Assert.All(battleAwardData.cardList, c => Assert.Equal(2, c.profession));
                Assert.Equal(3, battleAwardData.cardList.Select(c => c.ID).Distinct().Count());
                if (battleAwardData.haveEquip)
                {
                    Assert.Equal(3, battleAwardData.equipList.Select(e => e.ID).Distinct().Count());
                    Assert.All(battleAwardData.equipList, e => Assert.Contains(e, hero.goldEquipment.Concat(hero.suitEquipment)));
                }
            }
    }
}
