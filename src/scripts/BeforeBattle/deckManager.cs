/*
 * Keeps the run's deck and the battle's draw and discard piles as static lists that all scripts
 * share. afterChooseProfession builds the deck, and addCardtoDraw then copies it into a fresh draw
 * pile.
 */
using System.Collections.Generic;
using UnityEngine;

public class deckManager
{
    public static List<cardInformation> deck = new List<cardInformation>();

    public static List<cardInformation> drawDeck = new List<cardInformation>();
    public static List<cardInformation> dropDeck = new List<cardInformation>();





    public static void afterChooseProfession()
    {
        deck.Clear();

        //根据英雄职业生成初始牌库
        for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
        {
            cardInformation o = new cardInformation(loadJson.allCard.allCardInformation[i]);
            if (o.profession == hero.p && o.initialDeck != 0)
            {
                for (int j = 0; j < o.initialDeck; j++)
                {
                    // One copied object is added initialDeck times, so a value of 3 gives three
                    // references to the same card.
                    deck.Add(o);
                }
            }
        }
    }

    public static void addCardtoDraw()
    {
        drawDeck.Clear();
        dropDeck.Clear();

        for (int i = 0; i < deck.Count; i++)
        {
            // Each draw-pile entry gets its own new object, even where the deck repeats one.
            cardInformation o = new cardInformation(deck[i]);
            drawDeck.Add(o);
        }


    }
}
