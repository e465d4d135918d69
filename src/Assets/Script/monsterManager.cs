/*
 * Builds the monsters for a battle from monsterInformation records. mList holds the records to
 * use; createMonsterInBattle clears monsterInBattle and passes each record in order through
 * addMonster, which calls convert. convert sets each basic stat and its matching current stat from
 * the record and resolves the record's comma-separated skill ids against loadJson's monster skill
 * table, which must be loaded first.
 */
using System;
using System.Collections.Generic;

public class monsterManager
{
    public static List<monsterInformation> mList = new List<monsterInformation>();

    public static List<monsterClass> monsterInBattle = new List<monsterClass>();

    /// <summary>
    /// Clearing first makes each call replace the previous battle's monsters rather than add to
    /// them; an empty mList leaves no monsters.
    /// </summary>
    public static void createMonsterInBattle()
    {
        monsterInBattle.Clear();
        for(int i = 0; i < mList.Count; i++)
        {
            addMonster(mList[i]);
        }
    }

    public static void addMonster(monsterInformation mInformation)
    {
        monsterClass m = convert(mInformation);
        monsterInBattle.Add(m);
    }

    public static monsterClass convert(monsterInformation mInformation)
    {
        monsterClass m = new monsterClass();
        m.ID = mInformation.ID;
        m.name = mInformation.name;
        m.type = mInformation.type;
        m.passiveList = mInformation.passiveList;
        m.image = mInformation.image;

        m.basicHP = mInformation.hp;
        m.currentHP = m.basicHP;
        m.basicATK = mInformation.atk;
        m.currentATK = m.basicATK;
        m.basicDEF = mInformation.def;
        m.currentDEF = m.basicDEF;
        m.basicHIT = mInformation.hit;
        m.currentHIT = m.basicHIT;
        m.basicDODGE = mInformation.dodge;
        m.currentDODGE = m.basicDODGE;
        m.basicCRIT = mInformation.crit;
        m.currentCRIT = m.basicCRIT;
        m.basicThorny = mInformation.thorny;
        m.currentThorny = m.basicThorny;
        m.basicTurnHP = mInformation.turnHP;
        m.currentTurnHP = m.basicTurnHP;
        m.basicResist = mInformation.resist;
        m.currentResist = m.basicResist;

        // An empty skillList string skips the lookup and leaves the monster with no skills.
        if (mInformation.skillList != "")
        {
            // Ids are split on commas without trimming, and each takes the first matching table
            // entry; an id with no match adds nothing and a repeated id adds the skill again. E.g.
            // "a,b,a" with all found gives skills a, b, a.
            string[] sArray = mInformation.skillList.Split(',');
            foreach (string s in sArray)
            {
                for (int i = 0; i < loadJson.allMonster.allmSkillInformation.Count; i++)
                {
                    mSkill mSkill = new mSkill();
                    if (loadJson.allMonster.allmSkillInformation[i].ID == s)
                    {
                        mSkill.ID = loadJson.allMonster.allmSkillInformation[i].ID;
                        mSkill.des = loadJson.allMonster.allmSkillInformation[i].des;
                        mSkill.cold = loadJson.allMonster.allmSkillInformation[i].cold;
                        // Every skill made here starts with cold2 at 0, while cold comes from the
                        // table.
                        mSkill.cold2 = 0;
                        mSkill.weight = loadJson.allMonster.allmSkillInformation[i].weight;
                        mSkill.effectList = loadJson.allMonster.allmSkillInformation[i].effectList;
                        mSkill.name = loadJson.allMonster.allmSkillInformation[i].name;
                        mSkill.image = loadJson.allMonster.allmSkillInformation[i].image;
                        m.skillList.Add(mSkill);
                        break;
                    }
                }
            }
        }

        

        return m;
    }
}
