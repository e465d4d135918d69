/*
 * Finishes the card at the front of discardStage.waitingCardList once its effects have run. The
 * hero, monster and pet passives each receive an afterUseCard hook. The card is then routed by its
 * action value: it goes to the drop pile, is consumed, or is returned to the hand, possibly by
 * chance. Dequeuing the card and clearing running lets discardStage.Update start the next queued
 * card.
 */
using System.Collections.Generic;
using UnityEngine;

public class cardUseEndStage : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public static void cardUseEnd()
    {
        //被动正式开始
        //使用牌时机
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterUseCard(discardStage.waitingCardList[0]);
        for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
        {
            monsterInBattle.instance.monsterIconList[i].gameObject.GetComponent<passiveMControl>().afterUseCard();
        }
        for (int i = 0; i < petControl.instance.petIconList.Count; i++)
        {
            petControl.instance.petIconList[i].gameObject.GetComponent<passivePControl>().afterUseCard();
        }

        actionAfterDiscard();

    }

    public static void actionAfterDiscard()
    {
        switch (discardStage.waitingCardList[0].action)
        {
            case 0://正常 进入推荐弃牌堆
                deckManager.dropDeck.Add(discardStage.waitingCardList[0]);
                break;
            case 1://消耗牌
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().consumeCard();
                break;
            case 2://回归牌
                // condParam is treated as a percentage. Random.Range(0, 100) takes int arguments
                // here, so it yields 0 to 99; with "30", the card returns when num is 30 or less,
                // which is 31 of the 100 values. An unparsable condParam reads as 0, so the card
                // returns only when num is 0.
                if (discardStage.waitingCardList[0].condParam != "")//有概率返回手牌
                {
                    float num = UnityEngine.Random.Range(0, 100);
                    int.TryParse(discardStage.waitingCardList[0].condParam, out int x);
                    if (num <= x)
                    {
                        handField.instance.addCard(discardStage.waitingCardList[0]);
                        handField.instance.adjustPosition();
                        discardStage.checkHandCardUsability();
                    }
                    else
                        deckManager.dropDeck.Add(discardStage.waitingCardList[0]);

                }
                else//无条件返回手牌
                {
                    handField.instance.addCard(discardStage.waitingCardList[0]);
                    handField.instance.adjustPosition();
                    discardStage.checkHandCardUsability();

                }
                break;

        }
        // These two steps must come last, because Update starts the next card only when running is
        // false. Any action value other than 0, 1 or 2 skips routing entirely.
        discardStage.waitingCardList.Remove(discardStage.waitingCardList[0]);
        discardStage.running = false;
    }
}
