/*
 * Applies a collectible brick's reward to the hero and saves: type 0 heals, type 1 grants gold,
 * and any other type only saves.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 掉落物砖块类
/// </summary>
public class dropBrickClass
{
    public int type;        //类型（0回血恢复 1金币）
}

/// <summary>
/// 掉落物砖块
/// </summary>
public class dropBrick : MonoBehaviour
{
    public dropBrickClass dbc = new dropBrickClass();
    public Sprite[] sp;
    public Image im;

    private const float healHpRate = 0.5f;  //恢复血百分比
    private const int gold = 50;    //金币数

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 拾取物品
    /// </summary>
    public void pickUp()
    {
        switch (dbc.type)
        {
            case 0: //回血
                // The heal is half of max HP, truncated and capped at max. For example, max 75
                // gives 37, so a current HP of 60 becomes 75, not 97.
                int p = (int)(hero.theHero.basicHP * healHpRate);
                if (hero.theHero.currentHP + p > hero.theHero.basicHP)
                {
                    hero.theHero.currentHP = hero.theHero.basicHP;
                }
                else
                {
                    hero.theHero.currentHP += p;
                }
                break;

            case 1: //金币
                // The gold amount is the fixed constant of 50.
                hero.gold += gold;
                break;

            default:
                break;
        }

        saveData.saveAllData();
    }
}
