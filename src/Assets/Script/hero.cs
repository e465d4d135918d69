/*
 * Holds the player's hero as static shared state: one heroClass, the profession number p, name,
 * description and head path, six equipment slots, a knapsack, gold, and pools of gold-quality and
 * suit-quality items. afterChooseProfession reads profession p from loadJson, fills the basic
 * stats, sets full HP and 100 gold, and empties all equipment before rebuilding the pools.
 * beforeBattleBegin then copies basic stats into current values for a fight. countSuit rebuilds
 * suitList from whatever sits in heroEquipment. loadJson's tables must already be loaded before
 * any of these calls.
 */
using System.Collections.Generic;

public class hero
{
    public static heroClass theHero = new heroClass();
    /// <summary>
    /// A 1-based profession number; it is read as index p - 1, so p = 2 uses the second profession
    /// entry, and p below 1 or past the list length throws.
    /// </summary>
    public static int p = 2;
    public static string name = "";
    public static string des = "";
    public static string head;

    /// <summary>
    /// A null entry is an empty slot, which countSuit skips.
    /// </summary>
    public static equipmentInformation[] heroEquipment = new equipmentInformation[6];
    public static List<equipmentInformation> knapsack = new List<equipmentInformation>();
    /// <summary>
    /// Rebuilt by countSuit: one entry per distinct suitID among equipped items, with how many of
    /// them share it.
    /// </summary>
    public static List<suit> suitList = new List<suit>();
    /// <summary>
    /// Filled by afterChooseProfession with quality-3 items of profession p or profession 0;
    /// suitEquipment takes quality-4 items of profession p only.
    /// </summary>
    public static List<equipmentInformation> goldEquipment = new List<equipmentInformation>();
    public static List<equipmentInformation> suitEquipment = new List<equipmentInformation>();

    public static int gold;

    public static void afterChooseProfession()
    {
        theHero.basicHP = loadJson.allProfession.allProfessionInformation[p - 1].hp;
        theHero.basicMP = loadJson.allProfession.allProfessionInformation[p - 1].mp;
        theHero.basicATK = loadJson.allProfession.allProfessionInformation[p - 1].atk;
        theHero.basicDEF = loadJson.allProfession.allProfessionInformation[p - 1].def;
        theHero.basicHIT = loadJson.allProfession.allProfessionInformation[p - 1].hit;
        theHero.basicDODGE = loadJson.allProfession.allProfessionInformation[p - 1].dodge;
        theHero.basicCRIT = loadJson.allProfession.allProfessionInformation[p - 1].crit;
        theHero.basicThorny = loadJson.allProfession.allProfessionInformation[p - 1].thorny;
        theHero.basicCardHP = loadJson.allProfession.allProfessionInformation[p - 1].cardHP;
        theHero.basicTurnHP = loadJson.allProfession.allProfessionInformation[p - 1].turnHP;
        theHero.basicTurnMP = loadJson.allProfession.allProfessionInformation[p - 1].turnMP;
        theHero.basicHandCardNum = loadJson.allProfession.allProfessionInformation[p - 1].handCardNum;
        theHero.basicDrawCardNum = loadJson.allProfession.allProfessionInformation[p - 1].drawCardNum;
        theHero.basicResist = loadJson.allProfession.allProfessionInformation[p - 1].resist;

        // Only HP gets its current value here; beforeBattleBegin leaves currentHP alone, so the
        // value set here is what the hero brings into a fight.
        theHero.currentHP = theHero.basicHP;

        gold = 100;

        name = loadJson.allProfession.allProfessionInformation[p - 1].name;
        des = loadJson.allProfession.allProfessionInformation[p - 1].des;
        // For p outside 1 to 3 no case matches and head keeps its earlier value, which is null
        // before any profession was chosen.
        switch (p)
        {
            case 1:
                head = "head/1";
                break;
            case 2:
                head = "head/2";
                break;
            case 3:
                head = "head/3";
                break;
        }


        // Emptying slots and lists lets a new choice of profession start clean, with no items of
        // an earlier profession left in the pools.
        for (int i = 0; i < 6; i++)
        {
            heroEquipment[i] = null;
        }
        knapsack.Clear();
        suitList.Clear();
        goldEquipment.Clear();
        suitEquipment.Clear();

        // Both checks run on each item independently; profession 0 counts as shared only for the
        // gold pool. E.g. with p = 2, an item of profession 0 and quality 3 joins goldEquipment,
        // but profession 0 with quality 4 joins nothing.
        for (int i = 0; i < loadJson.allEquipment.allEquipmentInformation.Count; i++)
        {
            equipmentInformation equipment = loadJson.allEquipment.allEquipmentInformation[i];
            if (equipment.profession == p || equipment.profession == 0)
            {
                if (equipment.quality == 3)
                {
                    goldEquipment.Add(equipment);
                }
            }

            if (equipment.profession == p)
            {
                if (equipment.quality == 4)
                {
                    suitEquipment.Add(equipment);
                }
            }
        }
    }

    /// <summary>
    /// Resets each current stat except HP to its basic value and sets shield to 0, so values
    /// changed during an earlier fight do not carry into the next.
    /// </summary>
    public static void beforeBattleBegin()
    {
        theHero.currentMP = theHero.basicMP;
        theHero.currentATK = theHero.basicATK;
        theHero.currentDEF = theHero.basicDEF;
        theHero.currentHIT = theHero.basicHIT;
        theHero.currentDODGE = theHero.basicDODGE;
        theHero.currentCRIT = theHero.basicCRIT;
        theHero.currentThorny = theHero.basicThorny;
        theHero.currentCardHP = theHero.basicCardHP;
        theHero.currentTurnHP = theHero.basicTurnHP;
        theHero.currentTurnMP = theHero.basicTurnMP;
        theHero.currentHandCardNum = theHero.basicHandCardNum;
        theHero.currentDrawCardNum = theHero.basicDrawCardNum;
        theHero.currentResist = theHero.basicResist;
        theHero.shield = 0;
    }

    /// <summary>
    /// Counts equipped items per suitID with a linear search of suitList, adding a suit with sum 1
    /// the first time an id appears. E.g. three slots with suit A and one with suit B give A = 3, B
    /// = 1, in slot order.
    /// </summary>
    public static void countSuit()
    {
        suitList.Clear();
        for (int i = 0; i < 6; i++)
        {
            if (heroEquipment[i] != null)
            {
                // Items with a null suitID belong to no suit and are not counted.
                if (heroEquipment[i].suitID != null)
                {
                    bool flag = false;
                    for (int j = 0; j < suitList.Count; j++)
                    {
                        if (suitList[j].id == heroEquipment[i].suitID)
                        {
                            suitList[j].sum++;
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {
                        suit newSuit = new suit();
                        newSuit.id = heroEquipment[i].suitID;
                        newSuit.sum = 1;
                        suitList.Add(newSuit);
                    }
                }
            }
        }
    }
}
