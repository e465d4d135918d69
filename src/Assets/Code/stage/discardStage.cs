/*
 * Queues played cards and resolves them one at a time. checkCard validates the selected hand card:
 * a justDiscard passive can veto it through can, the remaining discard count is checked, and so is
 * the energy cost. It then pays the cost, queues the card and destroys its UI object. Each frame,
 * Update starts the execute coroutine if nothing is running and the queue is non-empty. execute
 * runs the card's comma-separated effects 0.1 seconds apart and then hands off to cardUseEndStage,
 * which dequeues the card and clears running.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
public class discardStage : MonoBehaviour
{
    /// <summary>
    /// Only index 0 is processed at a time; later entries wait their turn.
    /// </summary>
    public static List<cardInformation> waitingCardList = new List<cardInformation>();
    public static cardInBattleUI beCheckedCard;
    public static discardStage instance;
    /// <summary>
    /// Set while a card resolves, so Update never starts a second execute for the same queue.
    /// </summary>
    public static bool running = false;
    /// <summary>
    /// The signed energy change for the card being checked. Costs are negative, and the value is
    /// set before beforeEnergyM runs and read after it.
    /// </summary>
    public static int energy = 0;
    public static bool can = true;
    public static int limit = -1;//弃牌上限
    /// <summary>
    /// A negative start means there is no limit: -1 decrements to -2, -3 and so on, and never hits
    /// the 0 that blocks discarding.
    /// </summary>
    public static int remain = -1;//这个回合还能弃几张牌

    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!running)
        {
            if (waitingCardList.Count > 0)
            {
                StartCoroutine(execute());
            }
        }
    }
    public static void checkHandCardUsability()//检查手牌可用性
    {
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            // An "-X" card spends whatever MP the hero has, so it is marked usable.
            if (handField.instance.cardList[i].myUIcard.card.energy == "-X")//X
            {
                handField.instance.cardList[i].xzk.SetActive(true);
            }
            else//数字
            {
                int.TryParse(handField.instance.cardList[i].myUIcard.card.energy, out int n);
                // Costs are stored as negative strings. With "-2", 3 MP gives 1, which is usable,
                // while 1 MP gives -1, which is not. An unparsable cost reads as 0.
                if (n + hero.theHero.currentMP >= 0)
                {
                    handField.instance.cardList[i].xzk.SetActive(true);
                }
                else
                {
                    handField.instance.cardList[i].xzk.SetActive(false);
                }
            }
        }
    }
    public void checkCard()
    {
        // justDiscard may set can to false and so veto this card.
        can = true;//重置为true 代表可以弃牌（脱离手牌到填词场）
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().justDiscard(beCheckedCard.card);
        if (remain == 0)
            can = false;
        if (!can)
        {
            handField.instance.adjustPosition();
            return;
        }
        if (beCheckedCard.card.energy == "-X")
        {
            // The cost equals the negative of current MP, which drains MP to exactly 0.
            energy = -(hero.theHero.currentMP);
        }
        else
            int.TryParse(beCheckedCard.card.energy, out energy);
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().beforeEnergyM();
        // A rejected card stays in hand, and adjustPosition snaps it back into place.
        if (hero.theHero.currentMP + energy < 0)
        {
            handField.instance.adjustPosition();
            return;
        }
        else
        {
            int mp = hero.theHero.currentMP;
            hero.theHero.currentMP += energy;
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeEnergy(mp, hero.theHero.currentMP);
        }
        checkHandCardUsability();
        waitingCardList.Add(beCheckedCard.card);
        // remain drops only for cards that pass every check.
        remain--;
        handField.instance.cardList.Remove(beCheckedCard.gameObject.GetComponent<cardDrag>());
        Destroy(beCheckedCard.gameObject);
        handField.instance.adjustPosition();

    }

    IEnumerator execute()
    {
        running = true;
        // Each comma-separated effect is executed in order, with a 0.1-second pause after each.
        string[] effectList = waitingCardList[0].effectList.Split(',');
        for (int i = 0; i < effectList.Length; i++)
        {
            effectExecuteStage.effectExecute(effectList[i]);
            yield return new WaitForSeconds(0.1f);
        }
        // cardUseEnd removes this card and resets running, so the next queued card starts on a
        // later frame.
        cardUseEndStage.cardUseEnd();
    }
}
