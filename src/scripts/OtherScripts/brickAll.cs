/*
 * Defines the saved state of one map brick and the component that reacts to clicks on it. Clicking
 * a hidden brick (state 0) reveals it and, unless it is a monster, unlocks the next brick to the
 * right in its row. Clicking a revealed brick dispatches by type to the sibling component that
 * handles it; monster, drop and random bricks are marked as used. Fighting a monster also records
 * its column, and once every column is recorded the boss brick becomes visible.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 通用砖块类
/// </summary>
public class brickClass
{
    public int state = 3;        //砖块状态，0表示不可见，1表示可见，2表示已用过为暗，3表示不可点击

    public int type = 1;         //哪种砖块，1表示怪物，2表示商店，3表示强化砖，4表示清除卡组砖块， 5表示收集砖块（掉落世界物品）， 6表示随机事件砖块 7空砖
    public monsterBrickClass mbc = new monsterBrickClass();     //怪物类

    public shopBrickClass sbc = new shopBrickClass();       //商店类

    public upDeleteBrickClass udbc = new upDeleteBrickClass();  //加强类

    public dropBrickClass dbc = new dropBrickClass();      //收集类

    public randomBrickClass rbc = new randomBrickClass();      //随机事件类

}

/// <summary>
/// 砖块总脚本
/// </summary>
public class brickAll : MonoBehaviour
{
    public brickClass brick = new brickClass();
    /// <summary>
    /// Column index in the grid. The boss brick gets the column count, one past the last column.
    /// </summary>
    public int xj;
    public int yi;

    public GameObject mask1;
    public GameObject mask2;
    public GameObject mask3;


    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 当点击砖块时，砖块变化
    /// </summary>
    public void clickBrick()
    {
        // State 3 ignores clicks. State 2 matches no branch, so a used brick also does nothing.
        if (brick.state == 3)
        {
            return;
        }
        else if (brick.state == 0)
        {
            brick.state = 1;

            mask1.SetActive(false);

            // Monster bricks do not unlock their neighbour when revealed; that happens when the
            // fight starts. The bound keeps xj + 1 inside the row, so with 6 columns a brick at xj
            // 5 unlocks nothing.
            if (brick.type != 1 && xj < allBrickData.column - 1)
            {
                gameLevelControl.instance.allBrickPrefab[yi, xj + 1].GetComponent<brickAll>().brick.state = 0;
                gameLevelControl.instance.allBrickPrefab[yi, xj + 1].GetComponent<brickAll>().mask3.SetActive(false);
            }

            saveData.saveAllData();
        }
        else if (brick.state == 1)
        {
            switch (brick.type)
            {
                case 1:             //怪物砖
                    brick.state = 2;

                    // If this click is on the boss, its state has just become 2, so in chapter 3
                    // beating the boss brick sets finalBoss.
                    if (gameLevelControl.instance.boss.GetComponent<brickAll>().brick.state == 2 && allBrickData.chapter == 3)
                    {
                        allBrickData.finalBoss = true;
                    }

                    if (xj < allBrickData.column - 1)
                    {
                        gameLevelControl.instance.allBrickPrefab[yi, xj + 1].GetComponent<brickAll>().brick.state = 0;
                    }

                    // This runs before startBattle loads another scene, so the column flag is
                    // included in the save made there.
                    checkColumnSign();

                    gameObject.GetComponent<monsterBrick>().startBattle();
                    break;

                case 2:     //商店砖
                    gameObject.GetComponent<shopBrick>().openShop();
                    break;

                case 3:     //强化卡牌砖
                    gameObject.GetComponent<UpDeleteBrick>().openLevelUp();
                    break;

                case 4:     //清除卡组砖
                    gameObject.GetComponent<UpDeleteBrick>().openDeleteCard();
                    break;

                case 5:     //收集世界物品
                    brick.state = 2;

                    // mask2 darkens the brick to show it has been used.
                    mask2.SetActive(true);
                    gameObject.GetComponent<dropBrick>().pickUp();
                    break;

                case 6:     //随机事件
                    brick.state = 2;

                    mask2.SetActive(true);
                    gameObject.GetComponent<randomBrick>().startRandomEvent();
                    break;

                default:
                    break;
            }

        }
    }

    /// <summary>
    /// 检测列的标志
    /// </summary>
    public void checkColumnSign()
    {
        // The boss brick has xj equal to the column count, so this return keeps it from indexing
        // eachColumn.
        if (xj >= allBrickData.column)
        {
            return;
        }

        // Only the first fight in a column sets its flag and rescans. Later fights in the same
        // column skip the scan.
        if (allBrickData.eachColumn[xj] == false)
        {
            allBrickData.eachColumn[xj] = true;
            bool p = true;
            for (int i = 0; i < allBrickData.eachColumn.Length; i++)
            {
                if (allBrickData.eachColumn[i] == false)
                {
                    p = false;
                    break;
                }
            }

            if (p)
            {
                // Only the data state changes here. The boss object's masks follow this state the
                // next time the grid is built.
                allBrickData.bossBrick.state = 1;
            }
        }
    }

}
