/*
 * Records a finished hero as a store snapshot and keeps these snapshots in a list written to
 * history.json under persistentDataPath. saveHistory fills the snapshot from hero and deckManager,
 * appends it to history.storeList and then calls save. loadHistory reads the file back into hl.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System.IO;
public class store//一个角色对象信息
{
    public int profession;//职业
    public List<equipmentInformation> equipment = new List<equipmentInformation>();//装备栏和背包
    public int hp;//血量上限
    public int mp;//法力上限
    public int atk;//攻击
    public int def;//防御
    public int dodge;//闪避
    public int crit;//暴击
    public int thorny;//荆棘
    public int cardHP;//卡牌血量
    public int turnHP;//回合开始血量
    public int turnMP;//回合开始法力
    public int drawCardNum;//抽卡数量
    public int resist;//抗性

    public List<cardInformation> deck = new List<cardInformation>();//卡牌组
}



public class history //游戏整体历史内容（设置类 一个角色类储存类）
{
    public static bool musicOn = true;//声音开关
    public static bool voiceOn = true;
    public static List<store> storeList = new List<store>();//角色对象列表 （储存历史对象）
}

public class historyData
{
    public static history hl = new history();
    public static void saveHistory()//保存历史记录
    {
        store t = new store();
        //储存角色属性信息
        t.profession = hero.p;
        t.hp = hero.theHero.basicHP;
        t.mp = hero.theHero.basicMP;
        t.atk = hero.theHero.basicATK;
        t.def = hero.theHero.basicDEF;
        t.dodge = hero.theHero.basicDODGE;
        t.crit = hero.theHero.basicCRIT;
        t.thorny = hero.theHero.basicThorny;
        t.cardHP = hero.theHero.basicCardHP;
        t.turnHP = hero.theHero.basicTurnHP;
        t.turnMP = hero.theHero.basicTurnMP;
        t.drawCardNum = hero.theHero.basicDrawCardNum;
        t.resist = hero.theHero.basicResist;

        //储存装备栏信息
        for(int i = 0;i < hero.heroEquipment.Length;i ++)//装备栏
        {
            // Non-null equipped slots come first, then every backpack item, all in one list with
            // nothing marking which items were worn.
            if(hero.heroEquipment[i] != null)
            {t.equipment.Add(hero.heroEquipment[i]);}
        }
        for(int i = 0;i < hero.knapsack.Count;i ++)//背包
        {
            t.equipment.Add(hero.knapsack[i]);
        }
        //储存卡组信息
        t.deck = new List<cardInformation>(deckManager.deck);//卡组

        // The deck was put in a new list above, so later additions or removals in deckManager.deck
        // do not change this entry.
        history.storeList.Add(t);//将此次角色加到历史记录里
        save();
    }
    public static void save()//保存到json
    {
        string json;

        // The old file is deleted before ToJson runs, so if serialization throws, no history file
        // is left.
        string path = Application.persistentDataPath+"/history.json";
        if(File.Exists(path))
        {File.Delete(path);}

        json = JsonMapper.ToJson(hl);
        StreamWriter sw = new FileInfo(path).CreateText();
        sw.Write(json);
        sw.Close();
        sw.Dispose();       
    }
    public static void loadHistory()//读取历史记录
    {
        string json;
        string path = Application.persistentDataPath+"/history.json";
        // With no file, hl keeps its current value.
        if(File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            json = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            hl = JsonMapper.ToObject<history>(json);
        }
    }
}
