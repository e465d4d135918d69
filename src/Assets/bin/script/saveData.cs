/*
 * Writes five static objects, each to its own JSON file under persistentDataPath, for loadData to
 * read back under the same names. saveAllData runs the writers in a fixed order: hero, deck,
 * battle award, monster, map. Each writer deletes any existing file, serializes with
 * JsonMapper.ToJson and writes the text in one piece.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class saveData //保存数据（因为程序中使用的是类、列表等字典可以使用的数据类型，可以直接赋值，不需要额外的JSON存储，
                          //在这里保存数据是为了继续游戏 而要用到这些数据，所以保存到本地）
{
    public static hero heroInfo = new hero();//角色信息
    public static deckManager heroDeck = new deckManager();//卡牌组
    public static battleAwardData battleAward = new battleAwardData();//打怪奖励
    public static monsterManager battleMonsterInfo = new monsterManager();//打怪_怪物数据
    public static allBrickData allBrickInfo = new allBrickData();//方块状态数据

    /// <summary>
    /// If one writer throws, the writers after it do not run, so the files on disk can come from
    /// different saves.
    /// </summary>
    public static void saveAllData()//保存所有数据
    {
        //保存自己写的json数据
        saveHeroInfo();
        saveHeroDeck();
        saveBattleAward();
        saveBattleMonster();
        saveAllBrick();
    }

    public static void saveHeroInfo()//保存角色的数据
    {
        string json;

        // Deletion happens before serialization, so a ToJson failure leaves no heroInfo.json; the
        // other four writers follow the same order.
        string path = Application.persistentDataPath+"/heroInfo.json";
        if(File.Exists(path))
        {File.Delete(path);}

        json = JsonMapper.ToJson(heroInfo);
        // CreateText makes a new UTF-8 file, and Close flushes the text before the writer is
        // released.
        StreamWriter sw = new FileInfo(path).CreateText();
        sw.Write(json);
        sw.Close();
        sw.Dispose();
    }

    public static void saveHeroDeck()//保存角色牌组
    {
        string json;

        string path = Application.persistentDataPath+"/heroDeck.json";
        if(File.Exists(path))
        {File.Delete(path);}

        json = JsonMapper.ToJson(heroDeck);
        StreamWriter sw = new FileInfo(path).CreateText();
        sw.Write(json);
        sw.Close();
        sw.Dispose();
    }

    public static void saveBattleAward()//保存战斗奖励
    {
        string json;

        string path = Application.persistentDataPath+"/battleAward.json";
        if(File.Exists(path))
        {File.Delete(path);}

        json = JsonMapper.ToJson(battleAward);
        StreamWriter sw = new FileInfo(path).CreateText();
        sw.Write(json);
        sw.Close();
        sw.Dispose();
    }

    public static void saveBattleMonster()//保存战斗怪物
    {
        string json;
        string path = Application.persistentDataPath + "/battleMonsterInfo.json";
        if (File.Exists(path))
        {File.Delete(path);}

        json = JsonMapper.ToJson(battleMonsterInfo);
        StreamWriter sw = new FileInfo(path).CreateText();
        sw.Write(json);
        sw.Close();
        sw.Dispose();
    }

    public static void saveAllBrick()//保存整张地图方块
    {
        string json;

        string path = Application.persistentDataPath+"/allBrickInfo.json";
        if(File.Exists(path))
        {File.Delete(path);}

        json = JsonMapper.ToJson(allBrickInfo);
        StreamWriter sw = new FileInfo(path).CreateText();
        sw.Write(json);
        sw.Close();
        sw.Dispose();
    }
}
