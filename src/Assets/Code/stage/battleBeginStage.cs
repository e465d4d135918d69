/*
 * Runs the battle-start steps. The hero is prepared, and monsters are spawned along with their
 * icons. Passives from equipment, active suits and deck cards are registered through
 * effectAction.addpassive with source code 4. Inherent cards are moved from the draw pile straight
 * into the hand, and the hand is then relaid out and checked for usability.
 */
using System.Collections.Generic;
using UnityEngine;

public class battleBeginStage
{
    public static void createHero()
    {
        hero.beforeBattleBegin();
    }
    public static void createMonster()
    {
        monsterManager.createMonsterInBattle();
        monsterInBattle.instance.createMonsterIcon();
    }
    public static void addEquipmentPassive()
    {//用effectAction里面的addpassive向passiveControl注入被动
        // All six equipment slots are checked; an empty slot, or one whose passiveID is null, adds
        // nothing.
        for (int i = 0; i < 6; i++)
        {
            if (hero.heroEquipment[i] != null)//这儿现在已经分离了passive文件
            {
                if (hero.heroEquipment[i].passiveID != null)
                {
                    effectAction.addpassive(4, hero.heroEquipment[i].passiveID);
                }
            }
        }

        for (int i = 0; i < hero.suitList.Count; i++)
        {
            for (int j = 0; j < loadJson.allEquipment.allSuitInformation.Count; j++)
            {
                suitInformation suit = loadJson.allEquipment.allSuitInformation[j];
                // Every suit tier at or below the owned piece count is added. For example, a suit
                // with 2-piece and 4-piece entries and a sum of 4 registers both passives, while a
                // sum of 3 registers only the 2-piece one.
                if (suit.suitID == hero.suitList[i].id && suit.number <= hero.suitList[i].sum && suit.passiveID != null)
                {
                    effectAction.addpassive(4, suit.passiveID);
                }
            }

        }
    }

    public static void addCardPassive()
    {
        for (int i = 0; i < deckManager.deck.Count; i++)
        {
            if (deckManager.deck[i].passive != null)
            {
                effectAction.addpassive(4, deckManager.deck[i].passive);
            }

        }
    }

    public static void addInherentCard()
    {
        // Walking backwards means removing the card at index i does not shift the cards still to
        // be visited.
        for (int i = deckManager.drawDeck.Count - 1; i >= 0; i--)
        {
            if (deckManager.drawDeck[i].inherent)
            {
                handField.instance.addCard(deckManager.drawDeck[i]);
                deckManager.drawDeck.Remove(deckManager.drawDeck[i]);
            }
        }
        // Layout and affordability are refreshed once, after all inherent cards are placed.
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();
    }
}
