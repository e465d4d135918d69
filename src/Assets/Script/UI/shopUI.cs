/*
 * Shows a six-slot card shop backed by shopBrick.sb, which holds the offered cards, their prices
 * and the discounted slot. setShopInfo redraws every slot and the gold count, and chooseCard marks
 * one slot as selected. buy charges for that slot, adds a copy of its card to deckManager.deck,
 * empties the slot and redraws.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class shopUI : MonoBehaviour
{
    public UnityEngine.GameObject shopPanel;
    public shopBrick shopBrick = new shopBrick();
    public UIcard[] cardInShop = new UIcard[6];
    public UnityEngine.GameObject[] kuang = new UnityEngine.GameObject[6];
    public UnityEngine.UI.Text[] priceText = new UnityEngine.UI.Text[6];
    /// <summary>
    /// 9 stands for no slot selected; buy ignores it and setShopInfo resets to it.
    /// </summary>
    public int currentCardIndex = 9;
    public UnityEngine.UI.Text goldNum;

    public static shopUI instance;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setShopInfo()
    {
        currentCardIndex = 9;
        for (int i = 0; i < 6; i++)
        {
            // An empty slot, such as one already bought, is hidden.
            if (this.shopBrick.sb.cardInShop[i] == null)
            {
                cardInShop[i].gameObject.SetActive(false);
            }
            else
            {
                cardInShop[i].gameObject.SetActive(true);
                kuang[i].SetActive(false);
                cardInShop[i].card = new cardInformation(this.shopBrick.sb.cardInShop[i]);
                cardInShop[i].createCardUI();
                string s = this.shopBrick.sb.cardPrice[i].ToString();
                // Prices the player cannot afford are shown in red.
                if (this.shopBrick.sb.cardPrice[i] > hero.gold)
                {
                    s = "<color=#cc0000>" + s + "</color>";
                }
                // The discount slot only gets an extra label here; its stored price is shown
                // unchanged.
                if (i == this.shopBrick.sb.discountIndex)
                {
                    s += "<color=#077a07>(-50%)</color>";
                }
                priceText[i].text = s;
            }
        }
        goldNum.text = hero.gold.ToString();
    }

    public void chooseCard(int n)
    {
        for (int i = 0; i < 6; i++)
        {
            kuang[i].SetActive(false);
        }
        // Only one highlight is on at a time; n indexes kuang and the shop arrays, so it must be 0
        // to 5.
        kuang[n].SetActive(true);
        currentCardIndex = n;        
    }

    public void buy()
    {
        if (currentCardIndex == 9)
        {
            return;
        }
        if (this.shopBrick.sb.cardPrice[currentCardIndex] > hero.gold)
        {
            return;
        }
        hero.gold -= this.shopBrick.sb.cardPrice[currentCardIndex];
        cardInformation c = new cardInformation(this.shopBrick.sb.cardInShop[currentCardIndex]);
        deckManager.deck.Add(c);
        // Emptying the slot makes setShopInfo hide it and reset the selection, so the card cannot
        // be bought twice.
        this.shopBrick.sb.cardInShop[currentCardIndex] = null;
        setShopInfo();
    }
}
