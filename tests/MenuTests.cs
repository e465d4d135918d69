/*
 * Drives the main menu through the test host: start-up table loading and the continue button,
 * choosing a profession, the start bonus, continuing in a second process and quitting. Each test
 * builds a TestGame, sends it text commands through Run, and checks scene names, the static hero,
 * deckManager and allBrickData state, UI objects and save files. A restart is simulated in two
 * ways: a new Host on the same save folder followed by Start, or a separate dotnet process given
 * that folder with --save.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // start-up loads the tables; continue shows only with a saved map, also after a restart
    [Fact]
    public void StartUpShowsContinueOnlyWithASave()
    {
        // Reset before the TestGame is built, because the assertion on the continue button reads
        // it right after start-up.
        allBrickData.haveSave = false; // as in a fresh process
        TestGame g = new TestGame();
        Assert.NotEmpty(loadJson.allCard.allCardInformation);
        Assert.NotEmpty(loadJson.allAward.allAwardInformation);
        Assert.False(TestGame.Get<mainMenuControl>().continueButton.activeSelf);

        // NewGame writes a save into g.folder, so the host restarted on that folder must now show
        // continue.
        g.NewGame();
        g.host = new Host(g.folder);
        TestGame.Ok(g.host.Start());
        Assert.True(TestGame.Get<mainMenuControl>().continueButton.activeSelf);
    }

    // choosing a profession shows it, confirm builds the hero and the starter deck from the tables
    [Fact]
    public void NewGameBuildsTheChosenHero()
    {
        TestGame g = new TestGame();
        mainMenuControl m = TestGame.Get<mainMenuControl>();
        // Moving left from the first profession lands on list index 1, which is the last one, so
        // the right arrow hides.
        g.Run("call mainMenuControl.newGame", "call mainMenuControl.leftright false");
        professionInformation p2 = loadJson.allProfession.allProfessionInformation[1];
        Assert.Equal(p2.name, m.pName.text);
        Assert.False(m.rightButton.activeSelf);
        // Right then left returns to index 1 before confirming, which checks that the arrows step
        // back and forth.
        g.Run("call mainMenuControl.leftright true", "call mainMenuControl.leftright false", "call mainMenuControl.confirm");

        Assert.Equal("gameStart", g.Run("scene"));
        // The profession number is one more than its list index: index 1 is profession 2.
        Assert.Equal(2, hero.p);
        Assert.Equal(p2.hp, hero.theHero.basicHP);
        Assert.Equal(p2.atk, hero.theHero.basicATK);
        Assert.Equal(100, hero.gold);
        // The starter deck size is the sum of initialDeck over profession 2's cards, so a card
        // counted twice adds two copies.
        int starters = loadJson.allCard.allCardInformation.Where(c => c.profession == 2).Sum(c => c.initialDeck);
        Assert.Equal(starters, deckManager.deck.Count);
        Assert.All(deckManager.deck, c => Assert.Equal(2, c.profession));
        Assert.True(File.Exists(Application.persistentDataPath + "/heroDeck.json"));
    }

    // the start bonus reveals its parts, then the chosen option applies and the map follows
    [Fact]
    public void StartBonusAppliesTheChosenOption()
    {
        TestGame g = new TestGame();
        g.NewGame(1, false);
        gameStart s = TestGame.Get<gameStart>();
        Assert.False(s.options.activeSelf);
        // After five seconds every part and the option row are revealed.
        g.Run("wait 5");
        Assert.True(s.options.activeSelf && s.part.All(p => p.activeSelf));

        // Finds the first option whose text is one of the four fixed bonuses, so each stat below
        // changes only for the one chosen.
        int i = s.text.ToList().FindIndex(t => t.text == "金币+20" || t.text == "攻击+1" || t.text == "最大生命+10" || t.text == "异常抵抗+1");
        string chosen = s.text[i].text;
        int gold = hero.gold, atk = hero.theHero.basicATK, hp = hero.theHero.basicHP, resist = hero.theHero.basicResist;
        g.Run("call gameStart.confirm " + i);
        Assert.Equal("gameLevel", g.Run("scene"));
        Assert.Equal(chosen == "金币+20" ? gold + 20 : gold, hero.gold);
        Assert.Equal(chosen == "攻击+1" ? atk + 1 : atk, hero.theHero.basicATK);
        Assert.Equal(chosen == "最大生命+10" ? hp + 10 : hp, hero.theHero.basicHP);
        Assert.Equal(chosen == "异常抵抗+1" ? resist + 1 : resist, hero.theHero.basicResist);
    }

    // a second host process with the same save folder continues on the same map with the same hero
    [Fact]
    public void ContinueInANewProcessRebuildsTheMap()
    {
        TestGame g = new TestGame();
        g.NewGame(2);
        string map = string.Join(",", allBrickData.allBrick.Select(b => b.type + ":" + b.state));
        string hud = TestGame.Get<gameLevelControl>().hp.text + " " + TestGame.Get<gameLevelControl>().gold.text;

        // The child process runs the Host assembly on the same save folder. Its commands go in
        // through standard input, and closing that input ends them.
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = TestGame.data };
        start.ArgumentList.Add(typeof(Host).Assembly.Location);
        start.ArgumentList.Add("--save");
        start.ArgumentList.Add(g.folder);
        using Process p = Process.Start(start);
        p.StandardInput.WriteLine("call mainMenuControl.continueGame");
        p.StandardInput.WriteLine("scene");
        p.StandardInput.WriteLine("show");
        p.StandardInput.Close();
        // Output is read to the end before WaitForExit, so a full output pipe cannot block the
        // child while this test waits for it.
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.DoesNotContain("error", output);
        Assert.Contains("gameLevel", output);
        // The show dump prints each text as "path: value", so the HP text must follow ": ".
        Assert.Contains(": " + TestGame.Get<gameLevelControl>().hp.text, output);

        // The bricks and gold are cleared, so the matching values below can only come from the
        // save that continueGame reads.
        allBrickData.allBrick = new brickClass[24];
        hero.gold = 0;
        g.host = new Host(g.folder);
        TestGame.Ok(g.host.Start());
        g.Run("call mainMenuControl.continueGame");
        Assert.Equal(map, string.Join(",", allBrickData.allBrick.Select(b => b.type + ":" + b.state)));
        Assert.Equal(hud, TestGame.Get<gameLevelControl>().hp.text + " " + TestGame.Get<gameLevelControl>().gold.text);
    }

    // quit ends the program
    [Fact]
    public void QuitEndsTheGame()
    {
        TestGame g = new TestGame();
        bool quit = false;
        System.Action a = () => quit = true;
        Application.quitting += a;
        g.Run("call mainMenuControl.quit");
        // The handler is removed so that it does not stay on the static event for later tests.
        Application.quitting -= a;
        Assert.True(quit);
    }
}
