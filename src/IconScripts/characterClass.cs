/*
 * Holds one combatant's stats as public integers, with each stat split into basic, passive,
 * temporary and current fields; the class computes nothing itself, so every field starts at zero
 * until other code sets it.
 */
using UnityEngine;

public class characterClass
{
    //生命
    public int basicHP;
    public int passiveHP;
    public int tempHP;
    public int currentHP;
    //攻击
    public int basicATK;
    public int passiveATK;
    public int tempATK;
    public int currentATK;
    //防御
    public int basicDEF;
    public int passiveDEF;
    public int tempDEF;
    public int currentDEF;
    //命中
    public int basicHIT;
    public int passiveHIT;
    public int tempHIT;
    public int currentHIT;
    //闪避
    public int basicDODGE;
    public int passiveDODGE;
    public int tempDODGE;
    public int currentDODGE;
    //暴击
    public int basicCRIT;
    public int passiveCRIT;
    public int tempCRIT;
    public int currentCRIT;
    //反伤
    public int basicThorny;
    public int passiveThorny;
    public int tempThorny;
    public int currentThorny;
    //回血
    public int basicTurnHP;
    public int passiveTurnHP;
    public int tempTurnHP;
    public int currentTurnHP;
    //异常抵抗
    public int basicResist;
    public int passiveResist;
    public int currentResist;
    //护盾
    public int shield;

    public characterClass()
    {
    }
}
