using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The card book, the run history, music and sound, the game end
public class MetaTests : IDisposable
{
    // history's statics as a new process has them (history.json of an earlier test may have changed them)
    public MetaTests() { Dispose(); }
    /// <summary>
    /// Runs before and after every test, and inside tests to stand in for a fresh process before a
    /// restart.
    /// </summary>
    public void Dispose()
    {
        history.storeList = new List<store>();
        history.musicOn = true;
        history.voiceOn = true;
    }

    static List<T> Shown<T>(Transform content) where T : Component
    {
        // Children are read in hierarchy order, which is the order the book lists them.
        return content.Cast<Transform>().Select(t => t.GetComponent<T>()).ToList();
    }

    // the cards the book lists for profession p, quality q (0 = all): without the upgrade toggle the base
    // cards (gold ones and those with an upgrade), with it the final ones (no further upgrade)
    static List<string> BookCards(int p, int q, bool up)
    {
        // For example, a quality-1 card with no upgrade is listed only with the toggle on.
        return loadJson.allCard.allCardInformation
            .Where(c => c.profession == p && (q == 0 || c.quality == q) && (up ? c.up == "" : c.quality == 3 || c.up != ""))
            .Select(c => c.ID).ToList();
    }

    // the book opens on profession 1's cards of every quality; a card's tips show it and, with the toggle, its upgrade; back
    [Fact]
    public void CardBook()
    {
        TestGame g = new TestGame();
        g.Run("call mainMenuControl.book");
        Assert.Equal("AllCardShow", g.Run("scene"));
        List<UIcard> cards = Shown<UIcard>(UIcontrol.instance.cardContent);
        Assert.Equal(BookCards(1, 0, false), cards.Select(c => c.card.ID));

        // The card needs an upgrade so that upToggle is shown, and tips so that tip has text.
        UIcard c = cards.First(x => x.card.up != "" && x.card.tips != "");
        g.Run("call UIcard[" + cards.IndexOf(c) + "].showTips");
        cardTipsUI tips = cardTipsUI.instance;
        Assert.True(tips.cardTipsPanel.activeSelf);
        Assert.Contains("cardTipsPanel/card/cardName: " + c.card.name, g.Run("show"));
        // The first tip, up to its comma, starts the text and is followed by two spaces.
        Assert.StartsWith(c.card.tips.Split(',')[0] + "  ", tips.tip.text);
        Assert.True(tips.upToggle.gameObject.activeSelf);

        g.Run("click upToggle");
        Assert.Equal(c.card.up, tips.card.card.ID);
        Assert.Contains("+", tips.card.cardName.text);
        g.Run("click upToggle");
        // A second click on the toggle shows the base card again.
        Assert.Equal(c.card.ID, tips.card.card.ID);

        g.Run("call UIcontrol.back");
        Assert.Equal("mainMenu", g.Run("scene"));
    }

    // the book's card list by the profession, quality and upgrade toggles
    [Fact]
    public void CardBookFilters()
    {
        TestGame g = new TestGame();
        g.Run("call mainMenuControl.book");
        foreach (int p in new[] { 1, 2 })
            foreach (bool up in new[] { false, true })
                for (int q = 0; q <= 3; q++)
                {
                    // The profession is clicked before the quality, because a profession click
                    // turns "all qualities" on again.
                    g.Run("click p" + p + "Toggle", q == 0 ? "click allQualityToggle" : "click quality" + q + "Toggle");
                    // A click flips isUpToggle, so it is clicked only when the toggle differs from
                    // up.
                    if (UIcontrol.instance.isUpToggle.isOn != up) g.Run("click isUpToggle");
                    Assert.Equal(BookCards(p, q, up), Shown<UIcard>(UIcontrol.instance.cardContent).Select(c => c.card.ID));
                }
    }

    // a toggle turned on turns the others of its group off: quality 2 then profession 2 lists all of profession 2's
    // cards (switchProfessionToggle turns "all" on again); clicking the one that is on changes nothing
    [Fact]
    public void ToggleGroups()
    {
        TestGame g = new TestGame();
        bool on(string toggle) { return Host.Find(toggle).GetComponent<Toggle>().isOn; }
        g.Run("call mainMenuControl.book", "click quality2Toggle");
        Assert.False(on("allQualityToggle"));
        Assert.Equal(BookCards(1, 2, false), Shown<UIcard>(UIcontrol.instance.cardContent).Select(c => c.card.ID));
        g.Run("click p2Toggle");
        Assert.True(on("allQualityToggle"));
        Assert.False(on("quality2Toggle"));
        Assert.False(on("p1Toggle"));
        Assert.Equal(BookCards(2, 0, false), Shown<UIcard>(UIcontrol.instance.cardContent).Select(c => c.card.ID));
        // Clicking the toggle that is already on leaves it on.
        g.Run("click p2Toggle");
        Assert.True(on("p2Toggle"));
    }

    // the book's equipment: the profession's gold items, its suit items (one per suit, attrID 10); the toggle picks the list
    [Fact]
    public void EquipmentBookFilters()
    {
        TestGame g = new TestGame();
        g.Run("call mainMenuControl.book");
        UIcontrol u = UIcontrol.instance;
        foreach (int p in new[] { 1, 2 })
        {
            g.Run("click equipToggle", "click p" + p + "Toggle");
            List<equipmentInformation> all = loadJson.allEquipment.allEquipmentInformation;
            Assert.Equal(all.Where(e => e.profession == p && e.quality == 3).Select(e => e.name),
                Shown<goldEquipmentInShow>(u.equipContent).Select(e => e.name.text));
            // attrID is compared as text, so only "10" matches.
            Assert.Equal(all.Where(e => e.profession == p && e.quality == 4 && e.attrID == "10").Select(e => e.name),
                Shown<greenEquipmentInShow>(u.suitContent).Select(e => e.name.text));
        }
        Assert.NotEmpty(Shown<greenEquipmentInShow>(u.suitContent));
        Assert.Contains("件套:", Shown<greenEquipmentInShow>(u.suitContent)[0].des.text);
        g.Run("click suitEquipToggle");
        Assert.True(u.suitContent.parent.gameObject.activeSelf);
        Assert.False(u.equipContent.parent.gameObject.activeSelf);
    }

    // a finished run is listed in the history tab, also after a restart; a click shows its stats, deck, equipment
    [Fact]
    public void History()
    {
        TestGame g = new TestGame();
        hero.p = 2;
        g.Run("call hero.afterChooseProfession", "call deckManager.afterChooseProfession");
        hero.knapsack.Add(loadJson.allEquipment.allEquipmentInformation[0]);
        // Dispose then clears storeList and the host is restarted, so the record must be read back
        // from history.json.
        g.Run("call historyData.saveHistory");
        Dispose();
        g.host = new Host(g.folder);
        TestGame.Ok(g.host.Start());

        g.Run("call mainMenuControl.book", "click historyToggle");
        // 德鲁伊 is the name shown for the run made with hero.p = 2.
        Assert.Contains("storeContent/storeInShow(Clone)/name: 德鲁伊", g.Run("show"));
        g.Run("click storeInShow[0]");
        UIcontrol u = UIcontrol.instance;
        Assert.False(u.hListUI.activeSelf);
        Assert.Contains("characterPanel/hp: 生命：" + hero.theHero.basicHP, g.Run("show"));
        g.Run("click deckToggle");
        Assert.True(u.deckPanel.activeSelf);
        Assert.Equal(deckManager.deck.Select(c => c.ID), Shown<UIcard>(u.cardContent2).Select(c => c.card.ID));
        g.Run("click equipmentToggle");
        Assert.True(u.equipmentPanel.activeSelf);
        // Only the one knapsack item added above is shown.
        Assert.Single(Shown<goldEquipmentInShow>(u.equipContent2));
        g.Run("call UIcontrol.toHList");
        Assert.True(u.hListUI.activeSelf);
        Assert.Single(Shown<storeInShow>(u.storeContent));
    }

    // the menu's music plays; the toggles stop and start music and voices
    [Fact]
    public void MusicAndSound()
    {
        TestGame g = new TestGame();
        musicControl m = TestGame.Get<musicControl>();
        Assert.True(m.bgMusic.isPlaying);
        Assert.Equal("voice/主界面", m.bgMusic.clip.name);
        // With both toggles off, the menu music stops and playVoice plays nothing.
        g.Run("click mt", "click vt", "call musicControl.playVoice 1");
        Assert.False(m.bgMusic.isPlaying);
        Assert.False(m.voice.isPlaying);
        g.Run("click mt", "click vt", "call musicControl.playVoice 1");
        Assert.True(m.bgMusic.isPlaying);
        Assert.True(m.voice.isPlaying);
        // playVoice 1 plays voice/胜利.
        Assert.Equal("voice/胜利", m.voice.clip.name);
    }

    // the toggles are kept in history.json: a restarted host starts with them off and plays nothing
    [Fact]
    public void SoundTogglesSurviveARestart()
    {
        TestGame g = new TestGame();
        g.Run("click mt", "click vt");
        // Dispose sets musicOn and voiceOn back to true, so the off state after restart can only
        // come from history.json.
        Dispose();
        g.host = new Host(g.folder);
        TestGame.Ok(g.host.Start());
        musicControl m = TestGame.Get<musicControl>();
        Assert.False(m.mt.isOn);
        Assert.False(m.vt.isOn);
        Assert.False(m.bgMusic.isPlaying);
    }

    // the final boss beaten (battleEnd) clears the save, records the run, gameEnd reveals its parts;
    // back -> menu without continue. Each scene on the way plays its music.
    [Fact]
    public void GameEnd()
    {
        TestGame g = new TestGame();
        g.NewGame(1);
        Assert.Equal("voice/关卡界面", TestGame.Get<musicControl>().bgMusic.clip.name);
        int b = 0;
        while (TestGame.Get<brickAll>(b).brick.state != 0 || TestGame.Get<brickAll>(b).brick.type != 1) b++;
        g.Run("call brickAll[" + b + "].clickBrick", "call brickAll[" + b + "].clickBrick");
        Assert.Equal("Battlefield", g.Run("scene"));
        Assert.Equal("voice/战斗音乐", TestGame.Get<musicControl>().bgMusic.clip.name);
        Assert.True(allBrickData.haveSave);
        // Marks this fight as the final boss, so battleEnd ends the game instead of returning to
        // the map.
        allBrickData.finalBoss = true;

        g.Run("call systemControl.battleEnd");
        Assert.Equal("gameEnd", g.Run("scene"));
        Assert.Single(history.storeList);
        gameEnd e = TestGame.Get<gameEnd>();
        Assert.True(e.bgm.isPlaying);
        Assert.False(e.reButton.activeSelf);
        // The parts and the return button appear only after the reveal, within four seconds.
        g.Run("wait 4");
        Assert.All(e.part, x => Assert.True(x.activeSelf));
        Assert.True(e.reButton.activeSelf);
        g.Run("call gameEnd.back");
        Assert.Equal("mainMenu", g.Run("scene"));
        Assert.False(TestGame.Get<mainMenuControl>().continueButton.activeSelf);
        // Going back records nothing more; the run is stored exactly once.
        Assert.Single(history.storeList);
    }
}
