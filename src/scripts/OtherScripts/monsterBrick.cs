/*
 * Holds a monster brick's encounter and turns it into a battle. createMonsterList picks, once per
 * brick, a random monster combination matching the brick's chapter, type and level. It removes
 * that combination from the shared pool so later bricks cannot draw it, then expands its
 * comma-separated ID list into monster records. startBattle hands a copy of the list to the
 * battle, flags the battle, sets the reward, saves and loads the Battlefield scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 怪物砖块类
/// </summary>
public class monsterBrickClass
{
    public bool haveData;       //是否有内容了
    public int chapter = 1;     //哪张地图
    public int type = 1;        //1表示普通，2表示精英
    public int level = 1;       //等级
    public List<monsterInformation> monsterList = new List<monsterInformation>();    //怪物列表
}

/// <summary>
/// 怪物砖块事件
/// </summary>
public class monsterBrick : MonoBehaviour
{
    public monsterBrickClass mb = new monsterBrickClass();
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 创建怪物列表
    /// </summary>
    public void createMonsterList()
    {
        // Bricks loaded from a save already have a list, so it is kept rather than redrawn.
        if (mb.haveData)
        {
            return;
        }

        mb.haveData = true;

        List<mCombination> currectmCombination = new List<mCombination>();
        for (int i = 0; i < allBrickData.allmCombination.Count; i++)
        {
            mCombination mc = allBrickData.allmCombination[i];
            if (mc.chapter == mb.chapter && mc.type == mb.type && mc.level == mb.level)
            {
                currectmCombination.Add(mc);
            }
        }


        int index = 0;
        // Integer Random.Range excludes the maximum, so index lies in 0..Count-1. At least one
        // matching combination is needed.
        index = Random.Range(0, currectmCombination.Count);

        allBrickData.allmCombination.Remove(currectmCombination[index]);
        string[] monsters = currectmCombination[index].monsterIDList.Split(',');

        // Each ID adds every record with that ID, so an ID listed twice gives two monsters.
        foreach (string str in monsters)
        {
            for (int i = 0; i < loadJson.allMonster.allMonsterInformation.Count; i++)
            {
                monsterInformation mi = loadJson.allMonster.allMonsterInformation[i];
                if (mi.ID == str)
                {
                    mb.monsterList.Add(mi);
                }
            }
        }
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public void  startBattle()
    {
        // A copy, so changes made during the battle do not alter the brick's saved list.
        monsterManager.mList = new List<monsterInformation>(mb.monsterList);

        // Saved with the data so that reopening the map scene sends the player straight back to
        // Battlefield.
        allBrickData.inBattle = true;

        battleAwardData.setAward(mb.chapter, mb.type, mb.level);
        saveData.saveAllData();

        SceneManager.LoadScene("Battlefield");
    }
}
