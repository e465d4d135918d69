/*
 * Runs a pausing card-picking panel: each show method sets the mode in type, replaces the option
 * objects under content with one selectCardPrefab per candidate card, sets cardNum and totalNum to
 * the number of picks needed, opens the panel and sets Time.timeScale to 0. While the panel is
 * open, selectCardPrefab adds picked cards to cardList and counts cardNum down, and Update writes
 * the remaining count into tip. confirm reads type and calls the matching confirm method. Each
 * confirm method does nothing while cardNum is above zero. Otherwise it finds hand entries whose
 * card is the same object as a pick, applies its effect, sets timeScale back to 1 and hides the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class selectCardPanel : MonoBehaviour
{
    /// <summary>
    /// Picked cards for the current mode. selectCardPrefab holds this same list object and adds to
    /// it or removes from it. Every show method empties it.
    /// </summary>
    public List<cardInformation> cardList = new List<cardInformation>();
    public GameObject panel;
    /// <summary>
    /// Parent of the option objects. Every show method destroys its children before building new
    /// ones.
    /// </summary>
    public Transform content;
    public GameObject selectCardPrefab;

    //1丢弃，2复制，3消耗，4升级，5入手
    public int type;
    public Text tip;
    /// <summary>
    /// totalNum is the number of picks the mode needs, and cardNum is how many are still missing.
    /// For example, showDropCard(2) sets both to 2, and two clicks bring cardNum to 0, which lets
    /// confirm go ahead.
    /// </summary>
    public int totalNum;
    public int cardNum;
    /// <summary>
    /// Records which deck showChooseCard was given: 0 for drawDeck, 1 for dropDeck.
    /// confirmChooseCard reads it.
    /// </summary>
    int type8;

    /// <summary>
    /// The panel that ran Awake last. selectCardPrefab reaches the panel through it.
    /// </summary>
    public static selectCardPanel instance;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Update runs every frame even while timeScale is 0, so the tip follows each click.
        setInfo();
	}

    /// <summary>
    /// Each option is given the hand entry's own cardInformation object, so confirmDropCard can
    /// find that hand entry with ==.
    /// </summary>
    public void showDropCard(int num)
    {
        type = 1;
        // Destroy takes effect at the end of the frame. cardList is cleared so that picks from an
        // earlier opening are not carried into this one.
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            GameObject temp = Instantiate(selectCardPrefab, content);
            temp.GetComponent<cardInBattleUI>().card = handField.instance.cardList[i].myUIcard.card;
            temp.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = num;
        totalNum = num;
        panel.SetActive(true);
        // Scaled time stays frozen until a confirm method sets it back to 1.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Each option gets a new cardInformation built from the hand card. confirmCopyCard later adds
    /// these new objects to the hand rather than the originals.
    /// </summary>
    public void showCopyCard(int num)
    {
        type = 2;
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            GameObject temp = Instantiate(selectCardPrefab, content);
            temp.GetComponent<cardInBattleUI>().card = new cardInformation(handField.instance.cardList[i].myUIcard.card);
            temp.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = num;
        totalNum = num;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    public void showConsumeCard(int num)
    {
        type = 3;
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            GameObject temp = Instantiate(selectCardPrefab, content);
            temp.GetComponent<cardInBattleUI>().card = handField.instance.cardList[i].myUIcard.card;
            temp.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = num;
        totalNum = num;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// The candidates come from the caller's list. confirmUpCard changes only cards that are also
    /// in handField, matched by object.
    /// </summary>
    public void showUpCard(int num, List<cardInBattleUI> hand)
    {
        type =4;
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < hand.Count; i++)
        {
            GameObject temp = Instantiate(selectCardPrefab, content);
            temp.GetComponent<cardInBattleUI>().card = hand[i].card;
            temp.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = num;
        totalNum = num;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// The candidates come from any list. The picked cards are added to the hand when the player
    /// confirms.
    /// </summary>
    public void showFindCard(List<cardInformation> temp, int num)
    {
        type = 5;
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < temp.Count; i++)
        {
            GameObject temp2 = Instantiate(selectCardPrefab, content);
            temp2.GetComponent<cardInBattleUI>().card = temp[i];
            temp2.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = num;
        totalNum = num;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Always asks for exactly one card from the current hand.
    /// </summary>
    public void turnToConsume()
    {
        type = 6;
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < handField.instance.cardList.Count; i++)
        {
            GameObject temp = Instantiate(selectCardPrefab, content);
            temp.GetComponent<cardInBattleUI>().card = handField.instance.cardList[i].myUIcard.card;
            temp.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = 1;
        totalNum = 1;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Asks for exactly one card from the given list. The confirm step changes that card only if
    /// the same object is in the hand.
    /// </summary>
    public void showReturnCard(List<cardInformation> temp)
    {
        type = 7;
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < temp.Count; i++)
        {
            GameObject temp2 = Instantiate(selectCardPrefab, content);
            temp2.GetComponent<cardInBattleUI>().card = temp[i];
            temp2.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = 1;
        totalNum = 1;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    public void showChooseCard(List<cardInformation> temp, int num)
    {
        type = 8;
        // Both checks compare list objects, not their contents, so the confirm step can later
        // remove the picks from this same deck.
        if (temp == deckManager.drawDeck)
        {
            type8 = 0;
        }
        if (temp == deckManager.dropDeck)
        {
            type8 = 1;
        }
        foreach (Transform c in content)
        {
            Destroy(c.gameObject);
        }
        cardList.Clear();
        for (int i = 0; i < temp.Count; i++)
        {
            GameObject temp2 = Instantiate(selectCardPrefab, content);
            temp2.GetComponent<cardInBattleUI>().card = temp[i];
            temp2.GetComponent<cardInBattleUI>().createCardUI();
        }
        cardNum = num;
        totalNum = num;
        panel.SetActive(true);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Types 6 and 7 show fixed text with no count. Any type outside 1 to 8, such as 0 before any
    /// show call, leaves tip as it is.
    /// </summary>
    public void setInfo()
    {
        switch (type)
        {
            case 1:
                {
                    tip.text = "尚需选择弃掉的牌数：" + cardNum;
                    break;
                }
            case 2:
                {
                    tip.text = "尚需选择复制的牌数：" + cardNum;
                    break;
                }
            case 3:
                {
                    tip.text = "尚需选择消耗的牌数：" + cardNum;
                    break;
                }
            case 4:
                {
                    tip.text = "尚需选择升级的牌数：" + cardNum;
                    break;
                }
            case 5:
                {
                    tip.text = "尚需选择入手的牌数：" + cardNum;
                    break;
                }
            case 6:
                {
                    tip.text = "请选择1张牌";
                    break;
                }
            case 7:
                {
                    tip.text = "请选择1张牌";
                    break;
                }
            case 8:
                {
                    tip.text = "尚需选择抽取的牌数：" + cardNum;
                    break;
                }
        }
    }

    /// <summary>
    /// While picks are still missing, every handler returns at once, so the panel stays open and
    /// time stays paused.
    /// </summary>
    public void confirm()
    {
        switch (type)
        {
            case 1:
                {
                    confirmDropCard();//丢弃
                    break;
                }
            case 2:
                {
                    confirmCopyCard();//复制
                    break;
                }
            case 3:
                {
                    confirmConsumeCard();//消耗
                    break;
                }
            case 4:
                {
                    confirmUpCard();//升级
                    break;
                }
            case 5:
                {
                    confirmFindCard();//入手
                    break;
                }
            case 6:
                {
                    confirmTurnToConsumeCard();//变为【消耗】
                    break;
                }
            case 7:
                {
                    confirmReturnCard();//次数调整
                    break;
                }
            case 8:
                {
                    confirmChooseCard();//抽取
                    break;
                }
        }
    }

    /// <summary>
    /// For each pick, passiveControl.dropCard runs once. Then the first hand entry holding that
    /// same card object is found, the card is added to dropDeck, and the entry is removed and its
    /// object destroyed. The break stops after one match per pick.
    /// </summary>
    public void confirmDropCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().dropCard();
            for (int j = 0; j < handField.instance.cardList.Count; j++)
            {
                if (handField.instance.cardList[j].myUIcard.card == cardList[i])
                {
                    GameObject temp = handField.instance.cardList[j].gameObject;
                    deckManager.dropDeck.Add(cardList[i]);
                    handField.instance.cardList.Remove(handField.instance.cardList[j]);
                    Destroy(temp);
                    break;
                }
            }
        }
        // Lays the hand out again after entries were removed.
        handField.instance.adjustPosition();
        Time.timeScale = 1;
        panel.SetActive(false);
        // The passive turnEnd and then petAction run after time has been resumed and the panel
        // hidden.
        if (!systemControl.instance.heroTurn)//回合外
        {
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().turnEnd();
            petControl.instance.petAction();
        }
    }

    /// <summary>
    /// Adds the new copies built in showCopyCard, then refreshes the layout and which cards can be
    /// used.
    /// </summary>
    public void confirmCopyCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            handField.instance.addCard(cardList[i]);
        }
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();
        Time.timeScale = 1;
        panel.SetActive(false);
    }

    /// <summary>
    /// Works like confirmDropCard, except that consumeCard is the passive called and the removed
    /// cards are not added to dropDeck.
    /// </summary>
    public void confirmConsumeCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().consumeCard();
            for (int j = 0; j < handField.instance.cardList.Count; j++)
            {
                if (handField.instance.cardList[j].myUIcard.card == cardList[i])
                {
                    GameObject temp = handField.instance.cardList[j].gameObject;
                    handField.instance.cardList.Remove(handField.instance.cardList[j]);
                    Destroy(temp);
                    break;
                }
            }
        }
        handField.instance.adjustPosition();
        Time.timeScale = 1;
        panel.SetActive(false);
    }

    /// <summary>
    /// For each pick, the matching hand entry gets a new cardInformation built from the allCard
    /// entry whose ID equals the pick's up value, and its UI is rebuilt. If no ID matches, the card
    /// stays unchanged. The hand size does not change, so there is no adjustPosition call.
    /// </summary>
    public void confirmUpCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            for (int j = 0; j < handField.instance.cardList.Count; j++)
            {
                if (handField.instance.cardList[j].myUIcard.card == cardList[i])
                {
                    for (int k = 0; k < loadJson.allCard.allCardInformation.Count; k++)
                    {
                        if (cardList[i].up == loadJson.allCard.allCardInformation[k].ID)
                        {
                            handField.instance.cardList[j].myUIcard.card = new cardInformation(loadJson.allCard.allCardInformation[k]);
                            handField.instance.cardList[j].myUIcard.createCardUI();
                            break;
                        }
                    }
                    break;
                }
            }
        }
        discardStage.checkHandCardUsability();
        Time.timeScale = 1;
        panel.SetActive(false);
    }

    public void confirmFindCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            handField.instance.addCard(cardList[i]);
        }
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();
        Time.timeScale = 1;
        panel.SetActive(false);
        // Runs after the panel is hidden and time has resumed, once the picks are already in the
        // hand.
        battleBeginStage.addCardPassive();
    }

    /// <summary>
    /// Sets energy to "0" on the matching hand card. Action 1 and the 【消耗】 text are added only when
    /// action is not already 1, so choosing the same card again does not add the text twice.
    /// </summary>
    public void confirmTurnToConsumeCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            for (int j = 0; j < handField.instance.cardList.Count; j++)
            {
                if (handField.instance.cardList[j].myUIcard.card == cardList[i])
                {
                    handField.instance.cardList[j].myUIcard.card.energy = "0";
                    if (handField.instance.cardList[j].myUIcard.card.action != 1)
                    {
                        handField.instance.cardList[j].myUIcard.card.action = 1;
                        handField.instance.cardList[j].myUIcard.card.desc += "【消耗】";
                    }
                    handField.instance.cardList[j].myUIcard.createCardUI();
                    break;
                }
            }
        }
        discardStage.checkHandCardUsability();
        Time.timeScale = 1;
        panel.SetActive(false);
    }

    /// <summary>
    /// Sets condParam to "50" and action to 2 on the matching hand card's cardInformation.
    /// </summary>
    public void confirmReturnCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            for (int j = 0; j < handField.instance.cardList.Count; j++)
            {
                if (handField.instance.cardList[j].myUIcard.card == cardList[i])
                {
                    handField.instance.cardList[j].myUIcard.card.condParam = "50";
                    handField.instance.cardList[j].myUIcard.card.action = 2;
                    break;
                }
            }
        }
        Time.timeScale = 1;
        panel.SetActive(false);
    }

    /// <summary>
    /// type8 picks the deck. Each pick is added to the hand, and then the first entry in that deck
    /// holding the same object is removed from it.
    /// </summary>
    public void confirmChooseCard()
    {
        if (cardNum > 0)
        {
            return;
        }
        List<cardInformation> temp = new List<cardInformation>();
        if (type8 == 0)
        {
            temp = deckManager.drawDeck;
        }
        if (type8 == 1)
        {
            temp = deckManager.dropDeck;
        }
        for (int i = 0; i < cardList.Count; i++)
        {
            handField.instance.addCard(cardList[i]);
            for (int j = 0; j < temp.Count; j++)
            {
                if (temp[j] == cardList[i])
                {
                    temp.Remove(temp[j]);
                    break;
                }
            }
        }
        handField.instance.adjustPosition();
        discardStage.checkHandCardUsability();
        Time.timeScale = 1;
        panel.SetActive(false);
    }



}
