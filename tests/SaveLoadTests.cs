/*
 * Checks a save and load round trip: it sets hero, deck and brick statics, saves them, overwrites
 * each with other values, then loads and expects the saved values back.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class SaveLoadTests
{
    // the static state written by saveAllData comes back from loadGameData
    [Fact]
    public void SavedStateComesBack()
    {
        // The save folder belongs to this TestGame and its name has a random part, so each run
        // writes into a new directory.
        TestGame g = new TestGame();
        hero.theHero.basicHP = 77;
        hero.gold = 321;
        hero.p = 2;
        deckManager.deck = new List<cardInformation> { new cardInformation { ID = "a1" }, new cardInformation { ID = "a2" } };
        allBrickData.haveSave = true;
        allBrickData.chapter = 2;
        allBrickData.allBrick[5] = new brickClass { state = 2 };
        saveData.saveAllData();
        Assert.True(File.Exists(Path.Combine(g.folder, "heroInfo.json")));

        // Each field gets a value unlike the saved one, so a load that skipped it would fail
        // below.
        hero.theHero.basicHP = 1;
        hero.gold = 0;
        hero.p = 1;
        deckManager.deck = new List<cardInformation>();
        allBrickData.haveSave = false;
        allBrickData.chapter = 1;
        allBrickData.allBrick[5] = null;
        loadData.loadGameData();

        Assert.Equal(77, hero.theHero.basicHP);
        Assert.Equal(321, hero.gold);
        Assert.Equal(2, hero.p);
        Assert.Equal(new[] { "a1", "a2" }, deckManager.deck.ConvertAll(c => c.ID));
        Assert.True(allBrickData.haveSave);
        Assert.Equal(2, allBrickData.chapter);
        Assert.Equal(2, allBrickData.allBrick[5].state);
    }
}
