/*
 * Drives the panel where the player spends gold to upgrade or remove deck cards. setLevelUp and
 * setDeleteCard rebuild the card list from deckManager.deck and show the current price and gold.
 * udCard clicks store the chosen card and its highlight here through the static instance.
 * UpDeleteCard then charges, edits the deck, raises that price and rebuilds the list for the same
 * mode.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpDeleteUI : MonoBehaviour
{
    public UnityEngine.GameObject UpDeletePanel;
    public UnityEngine.UI.Text title;
    public UnityEngine.Transform deck;
    public UnityEngine.GameObject udCardPrefab;
    [HideInInspector]
    public UpDeleteBrick udb = new UpDeleteBrick();
    [HideInInspector]
    public UIcard currentCard;
    [HideInInspector]
    public UnityEngine.GameObject kuang;
    public UnityEngine.UI.Text goldNum;
    public UnityEngine.UI.Image logo;
    public UnityEngine.Sprite upLogo;
    public UnityEngine.Sprite deleteLogo;

    public static UpDeleteUI instance;
    private void Awake()
    {
        // Set in Awake so udCard can reach the panel without holding a reference; the last
        // instance to wake is the one used.
        instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setLevelUp()
    {
        logo.sprite = upLogo;
        // Existing card views are gathered first and then destroyed, so the container is emptied
        // before the new views are added.
        List<Transform> l = new List<Transform>();
        foreach(Transform t in deck)
        {
            l.Add(t);
        }
        for (int i = 0; i < l.Count; i++)
        {
            Destroy(l[i].gameObject);
        }        
        for (int i = 0; i < deckManager.deck.Count; i++)
        {
            // Only cards with a non-empty up ID are listed, as only those have a card to turn
            // into.
            if (deckManager.deck[i].up != "")
            {
                GameObject g = Instantiate(udCardPrefab, deck);
                g.GetComponent<UIcard>().card = deckManager.deck[i];
                g.GetComponent<UIcard>().createCardUI();
            }
        }

        string s = "强化下一张卡牌需要<color=#ffff00>" + udb.udbc.levelUpPrice.ToString() + "</color>金币";
        title.text = s;
        // The rebuild replaces every view, so any earlier choice is dropped.
        currentCard = null;
        goldNum.text =hero.gold.ToString();
    }

    public void setDeleteCard()
    {
        logo.sprite = deleteLogo;
        List<Transform> l = new List<Transform>();
        foreach (Transform t in deck)
        {
            l.Add(t);
        }
        for (int i = 0; i < l.Count; i++)
        {
            Destroy(l[i].gameObject);
        }
        // Unlike setLevelUp, every card in the deck is listed here.
        for (int i = 0; i < deckManager.deck.Count; i++)
        {
            GameObject g = Instantiate(udCardPrefab, deck);
            g.GetComponent<UIcard>().card = deckManager.deck[i];
            g.GetComponent<UIcard>().createCardUI();
        }
        string s = "删除下一张卡牌需要<color=#ffff00>" + udb.udbc.deleteCardPrice.ToString() + "</color>金币";
        title.text = s;
        currentCard = null;
        goldNum.text = hero.gold.ToString();
    }

    public void UpDeleteCard()
    {
        if (currentCard == null)
        {
            return;
        }
        // isUp chooses between upgrading and deleting, and each branch rebuilds its own list
        // afterwards.
        if (udb.isUp == true)
        {
            // With too little gold this returns early, leaving the selection and highlight in
            // place.
            if (hero.gold < udb.udbc.levelUpPrice)
            {
                return;
            }
            hero.gold -= udb.udbc.levelUpPrice;
            // Each purchase makes the next one dearer, e.g. a price of 50 with an increment of 25
            // becomes 75.
            udb.udbc.levelUpPrice += udb.increment;
            deckManager.deck.Remove(currentCard.card);
            // The upgraded card is a new copy of the catalogue entry whose ID equals the old
            // card's up value; if no entry matches, the old card is only removed.
            for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
            {
                cardInformation c = new cardInformation(loadJson.allCard.allCardInformation[i]);
                if (c.ID == currentCard.card.up)
                {
                    deckManager.deck.Add(c);
                    break;
                }
            }
            setLevelUp();
        }
        else
        {
            if (hero.gold < udb.udbc.deleteCardPrice)
            {
                return;
            }
            hero.gold -= udb.udbc.deleteCardPrice;
            udb.udbc.deleteCardPrice += udb.increment;
            deckManager.deck.Remove(currentCard.card);
            setDeleteCard();
        }
        // Cleared after the rebuild so the next click does not try to hide a highlight from the
        // replaced views.
        kuang = null;
    }
}
