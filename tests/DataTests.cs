/*
 * Checks the tools that turn Excel workbooks into the game's data. Each fact points
 * Application.dataPath at a fresh temporary folder and puts the shared data path back in finally,
 * so other tests still read the shipped files. One fact runs the whole converter over copies of
 * the shipped workbooks and compares its output with the shipped json; the other writes small
 * workbooks and calls two readers directly.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    // the converter writes the nine json files from the nine workbooks; they load and equal the shipped ones
    [Fact]
    public void ConverterMakesTheShippedJson()
    {
        string old = TestGame.data;
        // A random temp folder keeps the converter from writing over the shipped json.
        Application.dataPath = Path.Combine(Path.GetTempPath(), "cardgame-data-" + Path.GetRandomFileName());
        try
        {
            Directory.CreateDirectory(Application.dataPath + "/Excel");
            Directory.CreateDirectory(Application.dataPath + "/Resources/json");
            foreach (string f in Directory.GetFiles(old + "/Excel")) File.Copy(f, Application.dataPath + "/Excel/" + Path.GetFileName(f));
            saveJson.saveAsJson();
            string[] json = Directory.GetFiles(Application.dataPath + "/Resources/json");
            // One json file for each of the nine workbooks, each equal in text to the shipped file
            // of the same name.
            Assert.Equal(9, json.Length);
            foreach (string f in json)
                Assert.Equal(File.ReadAllText(old + "/Resources/json/" + Path.GetFileName(f)), File.ReadAllText(f));
            // Loading from the new path proves the written files load, not only that they match.
            loadJson.loadjson();
            Assert.NotEmpty(loadJson.allMonster.allMonsterInformation);
        }
        finally { Application.dataPath = old; }
    }

    // the readers: field names from row 0 in any order, row 1 skipped, path prefixes, "+" names coloured, "true"/"false"
    [Fact]
    public void ReadersTakeFieldsFromTheHeaderRow()
    {
        string old = TestGame.data;
        Application.dataPath = Path.Combine(Path.GetTempPath(), "cardgame-data-" + Path.GetRandomFileName());
        try
        {
            // Row 0 names the fields in a different order from the record, and row 1 holds a
            // second header that the reader skips; a second sheet, "tips", fills allTips.
            Xlsx.Write(Application.dataPath + "/Excel/card.xlsx",
                ("card", new[] {
                    new[] { "picture", "name", "ID", "inherent", "up" },
                    new[] { "图片", "名字", "编号", "固有", "升级" },
                    new[] { "fire", "火球+", "c1+", "true", "" },
                    new[] { "ice", "冰", "c2", "false", "c1+" } }),
                ("tips", new[] { new[] { "desc", "ID" }, new[] { "说明", "编号" }, new[] { "烧伤", "t1" } }));
            Xlsx.Write(Application.dataPath + "/Excel/buff.xlsx",
                ("buff", new[] { new[] { "ID", "dispel" }, new[] { "编号", "驱散" }, new[] { "b1", "false" }, new[] { "b2", "" } }));

            cardExcel cards = new cardExcel();
            cards.readCardEcxel();
            Assert.Equal(2, cards.allCardInformation.Count);
            cardInformation c = cards.allCardInformation[0];
            Assert.Equal("c1+", c.ID);
            // A name ending in "+" is wrapped in a colour tag, and the picture gets a "card/" path
            // prefix.
            Assert.Equal("<color=#9f0037>火球+</color>", c.name);
            Assert.Equal("card/fire", c.picture);
            Assert.True(c.inherent);
            Assert.False(cards.allCardInformation[1].inherent);
            Assert.Equal("c1+", cards.allCardInformation[1].up);
            Assert.Equal("烧伤", cards.allTips[0].desc);

            buffExcel buffs = new buffExcel();
            buffs.readBuffEcxel();
            Assert.False(buffs.allBuffInformation[0].dispel);
            // An empty dispel cell reads as true, while "false" reads as false.
            Assert.True(buffs.allBuffInformation[1].dispel);
        }
        finally { Application.dataPath = old; }
    }
}
