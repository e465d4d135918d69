/*
 * A battle monster: the shared character stats plus ID, name, type, skills, passive list and
 * image. The copy constructor builds a monster from a template by copying stats field by field and
 * making a new mSkill for each skill, so adding to or changing a copy's skill list, or a copied
 * skill's cold2, leaves the template as it was.
 */
using System.Collections.Generic;

public class monsterClass:characterClass
{
    public string ID;
    public string name;
    public int type;
    /// <summary>
    /// Created at declaration so monsters from either constructor start with an empty list ready to
    /// add to.
    /// </summary>
    public List<mSkill> skillList = new List<mSkill>();
    public string passiveList;
    public string image;
    public monsterClass()
    {
    }
    public monsterClass(monsterClass m)
    {
        basicHP = m.basicHP;
        passiveHP = m.passiveHP;
        tempHP = m.tempHP;
        currentHP = m.currentHP;
        basicATK = m.basicATK;
        passiveATK = m.passiveATK;
        tempATK = m.tempATK;
        currentATK = m.currentATK;
        basicDEF = m.basicDEF;
        passiveDEF = m.passiveDEF;
        tempDEF = m.tempDEF;
        currentDEF = m.currentDEF;
        basicHIT = m.basicHIT;
        passiveHIT = m.passiveHIT;
        tempHIT = m.tempHIT;
        currentHIT = m.currentHIT;
        basicDODGE = m.basicDODGE;
        passiveDODGE = m.passiveDODGE;
        tempDODGE = m.tempDODGE;
        currentDODGE = m.currentDODGE;
        basicCRIT = m.basicCRIT;
        passiveCRIT = m.passiveCRIT;
        tempCRIT = m.tempCRIT;
        currentCRIT = m.currentCRIT;
        basicThorny = m.basicThorny;
        passiveThorny = m.passiveThorny;
        tempThorny = m.tempThorny;
        currentThorny = m.currentThorny;
        basicTurnHP = m.basicTurnHP;
        passiveTurnHP = m.passiveTurnHP;
        tempTurnHP = m.tempTurnHP;
        currentTurnHP = m.currentTurnHP;
        basicResist = m.basicResist;
        passiveResist = m.passiveResist;
        currentResist = m.currentResist;
        ID = m.ID;
        name = m.name;
        type = m.type;
        // Fresh mSkill objects per entry keep the two lists apart; a template with two skills
        // yields a copy with two new skills in the same order.
        for (int i = 0; i < m.skillList.Count; i++)
        {
            mSkill newMSkill = new mSkill(m.skillList[i]);
            skillList.Add(newMSkill);
        }
        passiveList = m.passiveList;
        image = m.image;
    }
}
