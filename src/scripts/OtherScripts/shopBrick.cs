/*
 * Generates and opens a card shop on a brick. createShop runs once per brick. It filters loaded
 * cards by profession and quality and fills three white, two blue and one purple slot with copies.
 * Each slot is priced near the base for its quality, and one price is halved. openShop passes this
 * component to the shared shop UI before filling the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 商店砖块类
/// </summary>
public class shopBrickClass
{
    public int shopType;            //0表示职业卡，1表示无职业卡
    public cardInformation[] cardInShop = new cardInformation[6];   //商店中卡牌


    public int[] cardPrice = new int[6];        //卡牌价格
    public int discountIndex;       //折扣对应卡牌数


    public bool haveData;        //是否有卡牌了
}

/// <summary>
/// 砖块商店类
/// </summary>
public class shopBrick : MonoBehaviour
{
    public shopBrickClass sb = new shopBrickClass();
    /// <summary>
    /// Base prices for white, blue and purple cards. floatingRate spreads each price by ±10%, so
    /// white cards land between 45 and 55.
    /// </summary>
    private int[] basicPrice = new int[3] { 50, 100, 250 };
    private float floatingRate = 0.1f;
    /// <summary>
    /// Thresholds over a 0–99 roll: below 30 discounts index 1, 30–89 index 3, and 90–99 index 5.
    /// </summary>
    private int[] discountPercent = new int[3] { 30, 60, 10 };            //1号商品，3号商品，5号商品打折概率
    private float discountRate = 0.5F;
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 刷新商店
    /// </summary>
    public void createShop()
    {
        if (sb.haveData)
        {
            return;
        }

        sb.haveData = true;

        List<cardInformation> whiteList = new List<cardInformation>();
        List<cardInformation> blueList = new List<cardInformation>();
        List<cardInformation> purpleList = new List<cardInformation>();

        for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
        {
            cardInformation cc = loadJson.allCard.allCardInformation[i];
            // && binds tighter than ||, so this reads (shopType 0 and the hero's profession) or
            // (shopType 1 and profession 0).
            if (sb.shopType == 0 && cc.profession == hero.p || sb.shopType == 1 && cc.profession == 0)
            {
                // White and blue cards need an empty up field; purple cards do not.
                if (cc.quality == 1 && cc.up == "")
                {
                    whiteList.Add(cc);
                }
                else if (cc.quality == 2 && cc.up == "")
                {
                    blueList.Add(cc);
                }
                else if (cc.quality == 3)
                {
                    purpleList.Add(cc);
                }
            }
        }

        for (int i = 0; i < 3; i++)
        {
            // Removing the picked card prevents repeats, so at least three white and two blue
            // cards must pass the filter.
            int index = Random.Range(0, whiteList.Count);
            sb.cardInShop[i] = new cardInformation(whiteList[index]);

            whiteList.Remove(whiteList[index]);

            // A float range that is then truncated. For white cards, 45.0..55.0 becomes 45..55.
            int p = (int)Random.Range(basicPrice[0] * (1 - floatingRate), basicPrice[0] * (1 + floatingRate));
            sb.cardPrice[i] = p;
        }

        for (int i = 3; i < 5; i++)
        {
            int index = Random.Range(0, blueList.Count);
            sb.cardInShop[i] = new cardInformation(blueList[index]);

            blueList.Remove(blueList[index]);

            int p = (int)Random.Range(basicPrice[1] * (1 - floatingRate), basicPrice[1] * (1 + floatingRate));
            sb.cardPrice[i] = p;
        }

        {
            // Only one purple card is drawn, so it is not removed from its list.
            int index = Random.Range(0, purpleList.Count);
            sb.cardInShop[5] = new cardInformation(purpleList[index]);
            int p = (int)Random.Range(basicPrice[2] * (1 - floatingRate), basicPrice[2] * (1 + floatingRate));
            sb.cardPrice[5] = p;
        }

        int r = Random.Range(0, 100);
        if (r < discountPercent[0])
        {
            sb.discountIndex = 1;
            // Halved and truncated; for example, a price of 53 becomes 26.
            sb.cardPrice[1] = (int)(sb.cardPrice[1] * discountRate);
        }
        else if (discountPercent[0] <= r && r < discountPercent[0] + discountPercent[1])
        {
            sb.discountIndex = 3;
            sb.cardPrice[3] = (int)(sb.cardPrice[3] * discountRate);
        }
        else
        {
            sb.discountIndex = 5;
            sb.cardPrice[5] = (int)(sb.cardPrice[5] * discountRate);
        }
    }

    /// <summary>
    /// 打开并赋上相应的内容
    /// </summary>
    public void openShop()
    {
        // The UI reference is set before setShopInfo reads this shop's cards and prices.
        shopUI.instance.shopBrick = this;
        shopUI.instance.shopPanel.SetActive(true);
        shopUI.instance.setShopInfo();
    }
}
