/*
 * Reads up to five JSON files from persistentDataPath and deserializes each into its own static
 * field. The file names match those written by saveData, but these fields are separate from
 * saveData's fields. A file is read only if it exists. A missing file leaves its field at the
 * default new instance, or at whatever an earlier call loaded.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class loadData //读取程序保存在本地的自定义数据
{
    public static hero heroInfo = new hero();//角色所有信息类
   
    public static deckManager heroDeck = new deckManager();//卡牌信息
    public static battleAwardData battleAward = new battleAwardData();//打怪胜利后生成的奖励数据
    public static monsterManager battleMonsterInfo = new monsterManager();//打怪时 怪物的状态数据
    public static allBrickData allBrickInfo = new allBrickData();//整张图状态数据


    public static void loadGameData()//加载数据
    {
        string json;
        string path;

        // Every block repeats the same read, close and parse steps with a different file and
        // target type. A file holding invalid JSON makes JsonMapper throw, and the blocks after it
        // are skipped.
        path = Application.persistentDataPath+"/heroInfo.json";
        if(File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            json = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            heroInfo = JsonMapper.ToObject<hero>(json);
        }

         path = Application.persistentDataPath+"/heroDeck.json";
        if(File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            json = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            heroDeck = JsonMapper.ToObject<deckManager>(json);
        }

        path = Application.persistentDataPath+"/battleAward.json";
        if(File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            json = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            battleAward = JsonMapper.ToObject<battleAwardData>(json);
        }

        path = Application.persistentDataPath + "/battleMonsterInfo.json";
        if (File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            json = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            battleMonsterInfo = JsonMapper.ToObject<monsterManager>(json);
        }

        path = Application.persistentDataPath + "/allBrickInfo.json";
        if(File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            json = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            allBrickInfo = JsonMapper.ToObject<allBrickData>(json);
        }
    }
}
