/*
 * Builds the reward offered after a monster is beaten and keeps it in static fields for other code
 * to read. setAward is the entry point: it sets awardInfo, rolls gold, then calls setAttrAward,
 * setCardAward and setEquipAward. Those three read awardInfo, so it must be set before they run.
 * Each part rolls against comma-separated chances in awardInfo and fills a three-slot array. Picks
 * are removed from their pool, so one award never repeats an entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class battleAwardData //打怪胜利后保存的奖励数据
{
    public static awardInformation awardInfo = new awardInformation(); //奖励概率 等信息
    /// <summary>
    /// Only meaningful while haveAttr is true; when no attribute reward is rolled, the previous ids
    /// stay here.
    /// </summary>
    public static int[] attrList = new int[3];//金币、属性存在这 数组长度3里面的值为1-12对应attrValueList属性数据的编号
    public static cardInformation[] cardList = new cardInformation[3];//卡牌，数组长度3
    public static equipmentInformation[] equipList = new equipmentInformation[3];//装备，数组长度3

    public static int gold;//金币奖励数量
    public static bool haveAttr = false;//是否荫有属性奖励 （按概率两者择一发放）
    public static bool haveEquip = false;//是否有装备奖励 （按概率两者择一发放）
    public static bool haveAward = false;//是否有任何奖励 （按概率三者择一发放）
    public static int[] attrValueList = new int[12];

    /// <summary>
    /// Scans every award row with no early exit, so the last row matching chapter, type and level
    /// wins; with no match, awardInfo keeps its previous value. Gold is spread gold2 around gold1,
    /// and the +1 is there because Random.Range excludes an int upper bound: gold1 = 50 and gold2 =
    /// 10 give 40 to 60 inclusive.
    /// </summary>
    public static void setAward(int chapter,int type,int level) //根据怪物 设置奖励
    {
        //根据章节区块类型怪物等级获取怪物奖励数据信息
        for(int i = 0;i < loadJson.allAward.allAwardInformation.Count;i ++)
        {
            awardInformation iA = loadJson.allAward.allAwardInformation[i];
            if(iA.chapter == chapter && iA.type == type && iA.level == level )
            {
                awardInfo = iA;//赋值奖励数据（金币 卡牌 装备 属性 等概率）
            }
        }
        
        //设置金币奖励
        gold = Random.Range(awardInfo.gold1 - awardInfo.gold2, awardInfo.gold1 + awardInfo.gold2 + 1);
        //设置属性奖励
        setAttrAward();
        //设置卡牌奖励
        setCardAward();
        //设置装备奖励
        setEquipAward();
    }

    /// <summary>
    /// One roll from 0 to 100 is checked against two percentages in attrQualityP. With "30,20", a
    /// roll of 25 draws from ids 1–6, a roll of 42 draws from ids 7–12, and a roll of 80 gives no
    /// attribute reward.
    /// </summary>
    public static void setAttrAward()//设置属性奖励
    {
        //赋值属性数据（数组 里面的值为1-12，所代表属性数值）
        attrValueList[0] = 10;//最大血量
        attrValueList[1] = 1;//最大法力
        attrValueList[2] = 2;//攻击
        attrValueList[3] = 1;//防御
        attrValueList[4] = 2;//闪避
        attrValueList[5] = 1;//暴击
        attrValueList[6] = 10;//回合血量
        attrValueList[7] = 10;//回合法力
        attrValueList[8] = 8;//卡牌血量
        attrValueList[9] = 8;//抗性
        attrValueList[10] = 1;//抽卡量
        attrValueList[11] = 1;//荆棘

        float tmpRandom = Random.Range(0.0f,100.0f);
        string[] Aq = awardInfo.attrQualityP.Split(new char[]{','});//以逗号分割字符串
        if(tmpRandom <= float.Parse(Aq[0]))//出蓝色品质属性
        {
            //每个品质随机抽取不同的3个属性
            List<int> quality1 = new List<int>();
            for(int i = 1;i <= 6;i ++)
            {
                quality1.Add(i);
            }
            // Each pick stores a random remaining id and removes it, so the three ids always
            // differ; six candidates are always enough for three picks.
            for(int i = 0;i < 3;i ++)
            {
                int t = Random.Range(0,quality1.Count);
                attrList[i] = quality1[t];//好像再减去1才可以自己对应，但是看好才是1-12所以不减去了
                quality1.Remove(quality1[t]);
            }
            haveAttr = true;
        }
        else if(tmpRandom > float.Parse(Aq[0]) && tmpRandom <= float.Parse(Aq[0]) + float.Parse(Aq[1]))//出紫色属性品质属性
        {
            List<int> quality2 = new List<int>();
            for(int i = 7;i <= 12;i ++)
            {
                quality2.Add(i);
            }
            for(int i = 0;i < 3;i ++)
            {
                int t = Random.Range(0,quality2.Count);
                attrList[i] = quality2[t];
                quality2.Remove(quality2[t]);
            }
            haveAttr = true;
        }
        else
        {
            // attrList is left as it was, so readers must check haveAttr first.
            haveAttr = false;
        }
    }

    /// <summary>
    /// Sorts the hero's cards into five pools and always fills all three cardList slots. Unlike
    /// attributes and equipment, there is no empty outcome here.
    /// </summary>
    public static void setCardAward()//设置卡牌奖励
    {
        // The first value bounds quality 1, the first plus the second bounds quality 2, and any
        // higher roll gives quality 3.
        string[] Aq = awardInfo.cardQualityP.Split(new char[]{','});//以逗号分割字符串 获取怪物卡牌品质
        //分类存储 卡 与 卡带up
        List<cardInformation> q1up = new List<cardInformation>();
        List<cardInformation> q1 = new List<cardInformation>();
        List<cardInformation> q2up = new List<cardInformation>();
        List<cardInformation> q2 = new List<cardInformation>();
        List<cardInformation> q3 = new List<cardInformation>();
        for(int i = 0;i < loadJson.allCard.allCardInformation.Count;i ++)
        {
            cardInformation iC = loadJson.allCard.allCardInformation[i];
            if(iC.profession == hero.p)//职业一致
            {
                //白卡
                if(iC.quality == 1 && iC.up != "" && iC.initialDeck == 0)//有up
                {
                    q1up.Add(iC);
                }
                else if(iC.quality == 1 && iC.up == "")//无up
                {
                    q1.Add(iC);
                }

                //蓝卡
                if(iC.quality == 2 && iC.up != "")//有up
                {
                    q2up.Add(iC);
                }
                else if(iC.quality == 2 && iC.up == "")//无up
                {
                    q2.Add(iC);
                }

                //紫卡
                if(iC.quality == 3)//紫卡无差别（紫卡自带up（？不知道说的是不是对 未改））
                {
                    q3.Add(iC);
                }
            }
            
        }
        for(int i = 0;i < 3;i ++)//三次随机得到3张卡放进cardList列表里
        {
            float qTmp = Random.Range(0.0f,100.0f);//记录初始卡牌出的种类
            float tmpUp = Random.Range(0.0f,100.0f);
            if(qTmp <= float.Parse(Aq[0]))//出品质1（白卡类）
            {
                // An independent second roll at or below cardUpP takes from the pool without up
                // text, and a higher roll takes from the up pool. With cardUpP = 70, a roll of 50
                // draws from q1.
                if(tmpUp <= awardInfo.cardUpP)//无up
                {
                    int r = Random.Range(0,q1.Count);
                    cardInformation t = q1[r];
                    cardList[i] = new cardInformation(t);
                    // Removal stops a card from filling two slots; the chosen pool must still hold
                    // a card, or indexing fails.
                    q1.Remove(t);
                }
                else//有up
                {
                    int r = Random.Range(0,q1up.Count);
                    cardInformation t = q1up[r];
                    cardList[i] = new cardInformation(t);
                    q1up.Remove(t);
                }
            }
            else if(qTmp > float.Parse(Aq[0]) && qTmp <= float.Parse(Aq[0]) + float.Parse(Aq[1]))//出品质2 （蓝卡类）
            {
                if(tmpUp <= awardInfo.cardUpP)//无up
                {
                    int r = Random.Range(0,q2.Count);
                    cardInformation t = q2[r];
                    cardList[i] = new cardInformation(t);
                    q2.Remove(t);
                }
                else//有up
                {
                    int r = Random.Range(0,q2up.Count);
                    cardInformation t = q2up[r];
                    cardList[i] = new cardInformation(t);
                    q2up.Remove(t);
                }
            }
            else//出品质3 （紫卡类）
            {
                // Purple cards ignore cardUpP.
                int r = Random.Range(0,q3.Count);
                cardInformation t = q3[r];
                cardList[i] = new cardInformation(t);
                q3.Remove(t);
            }
        }
    }

    /// <summary>
    /// itemQualityP holds three integers: a gold weight, a suit weight, and the percent chance of
    /// no equipment. With "60,40,30", a roll of 30 or less gives nothing; otherwise each slot draws
    /// 0–99, taking gold equipment below 60 and suit equipment otherwise.
    /// </summary>
    public static void setEquipAward()//设置装备奖励
    {
        string[] Aq = awardInfo.itemQualityP.Split(new char[]{','});//以逗号分割字符串 获取装备奖励概率
        
        if(Random.Range(0.0f,100.0f) <= int.Parse(Aq[2]))//不出
        {
            haveEquip = false;
        }
        else//出
        {
            haveEquip = true;
            // Working copies, so removing drawn entries stops repeats without shrinking the hero's
            // own lists.
            List<equipmentInformation> g = new List<equipmentInformation>(hero.goldEquipment);
            List<equipmentInformation> s = new List<equipmentInformation>(hero.suitEquipment);
            //判定出金装还是出套装
            int quaTmp = int.Parse(Aq[0]) + int.Parse(Aq[1]);
            for(int i = 0;i < 3;i ++)
            {
                // The int upper bound is excluded, so the gold share is Aq[0] / (Aq[0] + Aq[1]).
                if(Random.Range(0,quaTmp) < int.Parse(Aq[0]))//出金装
                {
                    int r = Random.Range(0,g.Count);//随机得到金装列表编号
                    equipList[i] = g[r];
                    g.Remove(g[r]);
                }
                else//出套装
                {
                    int r = Random.Range(0,s.Count);//随机得到套装列表编号
                    equipList[i] = s[r];
                    s.Remove(s[r]);
                }
            }
        }
    }



}
