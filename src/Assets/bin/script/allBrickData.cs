/*
 * Builds a new random map of row by column cells (4 by 6) as a flat array, plus a separate boss
 * cell, and keeps it in static fields shared with the save code. createAllBrick empties the grid
 * and places monsters first, because their loops are tied to columns. It then puts shops, room
 * cells, blood packs and random events on random empty cells, fills what is left with blank cells,
 * and saves.
 */
using System.Collections.Generic;
using UnityEngine;

public class allBrickData //整个区块的信息
{
    public static bool haveSave = false;//是否保存了游戏
    public static int chapter = 1;//当前章节（难度）
    public static int row = 4;//行数
    public static int column = 6;//列数
    /// <summary>
    /// Holds row * column cells, where index j + column * i is column j of row i, so the array size
    /// has to stay equal to row * column.
    /// </summary>
    public static brickClass[] allBrick = new brickClass[24];
    public static bool inBattle = false;//刚读取游戏是否在战斗中
    public static List<mCombination> allmCombination = new List<mCombination>();
    public static bool[] eachColumn = new bool[6];//每列最后一个体力是多少（为了精英和BOSS停留在同一列 区分开）
    public static brickClass bossBrick = new brickClass();

    /// <summary>
    /// Each pair is an inclusive {min, max} range; the callers add 1 to max because Random.Range
    /// with ints excludes its upper bound.
    /// </summary>
    private static int[] commonMonsterNum = {6,9};//普通怪物个数范围
    private static int[] seniorMonsterNum = {2,3};//强化怪物个数范围
    
    private static int bloodNum = 2;//血包个数

    private static int[] randomEventNum = {3,5};//随机事件个数范围

    public static bool finalBoss = false;//是否到达最终BOSS层

    public static void createAllBrick()     //新建游戏  生成所有方块
    {
        haveSave = true;
        inBattle = false;
        finalBoss = false;

        // Clearing to null is required: every placement loop below retries until it lands on a
        // null cell, and createEmptyBrick fills only nulls.
        for(int i = 0;i < row;i ++)     //清空原allBrick数组
        {
            for(int j = 0; j < column;j ++)
            {
                allBrick[j + column * i] = null;
            }
        }

        // At most 12 monsters, 2 shops, 2 room cells, 2 blood packs and 5 events make 23, so every
        // retry loop can still find a free cell among the 24.
        createAllMonster();             //生成怪物
        createShopBrick();              //商店
        createUpDeleteBrick();          //纯真童话（房间升级）
        createDropBrick();              //血包
        createRandomBrick();            //随机事件
        createEmptyBrick();             //生成空白方块

        // Index column * i is column 0 of row i; this must run after createEmptyBrick, when no
        // cell is null any more.
        for(int i = 0;i < row;i ++)     //设置开头的state为0 （一行开始）
        {
            allBrick[column * i].state = 0;
        }
        for(int i = 0;i < eachColumn.Length;i ++)     //初始化eachColumn数组
        {
            eachColumn[i] = false;
        }

        saveData.saveAllData();     //保存数据
    }

    public static void createAllMonster()//初始化生成怪物(到达boss层之前的处理)
    {
        // Builds a new list from the loaded one, so adding or removing entries here leaves the
        // loaded list as it was.
        allmCombination = new List<mCombination>(loadJson.allmCombination.allmCombination);
        int commonMonster = Random.Range(commonMonsterNum[0],commonMonsterNum[1]+1);
        int seniorMonster = Random.Range(seniorMonsterNum[0],seniorMonsterNum[1]+1);
        // 9 is outside 0..row-1, so the first column may take any row.
        int oldr = 9;//记录上一个精英或boss所在的行 防止两个处于同一行
        // Puts one common monster in every column, and the retry keeps each column's row different
        // from the previous column's row; columns 0-2 get level 1 and columns 3-5 get level 2.
        for(int i = 0;i < column;i ++)   //第一列生成普通怪物
        {
            int r;//每行随机
            do
            {
                r = Random.Range(0,row);
            }
            while (r == oldr);
            oldr = r;
            brickClass brickVariable = new brickClass();
            brickVariable.type = 1;//怪物类型
            brickVariable.mbc.chapter = chapter;//章节
            brickVariable.mbc.type = 1;//普通怪物
            if(i < column/2)
            {brickVariable.mbc.level = 1;}
            else
            {brickVariable.mbc.level = 2;}
            allBrick[i + column * r] = brickVariable;
        }
        // Elites fill the last seniorMonster columns (columns 5 and 4 for 2 elites), each on a row
        // not already used by that column's common monster.
        for(int i = column - 1;i > column - 1 - seniorMonster;i --)  //生成精英怪物
        {
            int r;
            do
            {
                r = Random.Range(0,row);
            }
            while (allBrick[i + column * r] != null);
            oldr = r;
            brickClass brickVariable = new brickClass();
            brickVariable.type = 1;//怪物类型
            brickVariable.mbc.chapter = chapter;//章节
            brickVariable.mbc.type = 2;//精英怪物
            brickVariable.mbc.level = 1;
            allBrick[i + column * r] = brickVariable;
        }
        // Six common monsters are already placed, so 0 to 3 extras remain; they go in the columns
        // just left of the elites. With 3 elites and 9 common monsters, tmpN is 3 and columns 2, 1
        // and 0 each get a second monster of level 1.
        int tmpN = commonMonster - 6;//处理特殊随机规则，如果普通怪物个数大于6 随机到的第一个最后怪物的个数会大于3，不符合规则特殊处理
        for(int i = column - 1 - seniorMonster;i > column - 1 - seniorMonster - tmpN;i --)  //生成首个最后怪物
        {
            int r;
            do
            {
                r = Random.Range(0,row);
            }
            while (allBrick[i + column * r] != null);
            oldr = r;
            brickClass brickVariable = new brickClass();
            brickVariable.type = 1;//怪物类型
            brickVariable.mbc.chapter = chapter;//章节
            brickVariable.mbc.type = 1;//普通怪物
            if(i < column/2)
            {brickVariable.mbc.level = 1;}
            else
            {brickVariable.mbc.level = 2;}
            allBrick[i + column * r] = brickVariable;
        }
        // The boss is kept outside the grid, with state 3, and is rebuilt on every call.
        bossBrick = new brickClass();
        bossBrick.type = 1;
        bossBrick.state = 3;//boss
        bossBrick.mbc.chapter = chapter;//章节
        bossBrick.mbc.type = 3;//boss怪物
    }

    public static void createShopBrick() //商店
    {
        // Draws random indices until it hits an empty cell; two shops are placed this way, with
        // shopType 0 and 1.
        int tmp;
        do
        {
            tmp = Random.Range(0,allBrick.Length);
        }
        while (allBrick[tmp] != null);

        brickClass brickVariable = new brickClass();
        brickVariable.type = 2;
        brickVariable.sbc.shopType = 0;
        allBrick[tmp] = brickVariable;

        do
        {
            tmp = Random.Range(0,allBrick.Length);
        }
        while (allBrick[tmp] != null);
        brickClass brickVariable1 = new brickClass();
        brickVariable1.type = 2;
        brickVariable1.sbc.shopType = 1;
        allBrick[tmp] = brickVariable1;
    }

    public static void createUpDeleteBrick() //纯真童话
    {
        // Adds one type 3 and one type 4 cell, each on a random empty cell.
        int tmp;
        do
        {
            tmp = Random.Range(0,allBrick.Length);
        }
        while (allBrick[tmp] != null);

        brickClass brickVariable = new brickClass();
        brickVariable.type = 3;
        allBrick[tmp] = brickVariable;

        do
        {
            tmp = Random.Range(0,allBrick.Length);
        }
        while (allBrick[tmp] != null);
        brickClass brickVariable1 = new brickClass();
        brickVariable1.type = 4;
        allBrick[tmp] = brickVariable1;
    }

    public static void createDropBrick() //血包
    {
        // Places bloodNum (2) type 5 cells with dbc.type 0.
        for(int i = 0;i < bloodNum;i ++)
        {
            int tmp;
            do
            {
                tmp = Random.Range(0,allBrick.Length);
            }
            while (allBrick[tmp] != null);

            brickClass brickVariable = new brickClass();
            brickVariable.type = 5;
            brickVariable.dbc.type = 0;
            allBrick[tmp] = brickVariable;
        }
    }

    public static void createRandomBrick()//随机事件
    {
        bool flag = false;//记录神秘商人是否出现，只能出现一次；
        // 3 to 5 events.
        int R = Random.Range(randomEventNum[0],randomEventNum[1]+1);
        for(int i = 0;i < R;i ++)
        {
            int tmp;
            do
            {
                tmp = Random.Range(0,allBrick.Length);
            }
            while (allBrick[tmp] != null);

            brickClass brickVariable = new brickClass();
            brickVariable.type = 6;//随机
            if(flag)
            {brickVariable.rbc.eventType = 1;}//起名神像
            else
            {
                 // Random.Range(0,100) gives 0 to 99, so values 0 to 30 make this a 31 in 100
                 // chance; once eventType 2 is placed, the flag makes every later event eventType
                 // 1.
                 if(Random.Range(0,100) <= 30)
                    {
                        brickVariable.rbc.eventType = 2;
                        flag = true;
                    }
                else
                {brickVariable.rbc.eventType = 1;}
            }
            
            allBrick[tmp] = brickVariable;
        }
    }

    public static void createEmptyBrick()//生成空白方块
    {
        // Runs last, turning every still-null cell into type 7.
        for(int i = 0;i < allBrick.Length;i ++)
        {
            if(allBrick[i] == null)
            {
                brickClass brickVariable = new brickClass();
                brickVariable.type = 7;
                allBrick[i] = brickVariable;
            }
        }
    }
}
