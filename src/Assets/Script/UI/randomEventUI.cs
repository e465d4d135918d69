/*
 * Drives the panel for a random-event map node and the panel for a chest node. setRandomInfo reads
 * rb.eventType: 1 shows two bad and two good option labels, and 2 shows the chest grid. choose
 * records one bad and one good pick and moves the two highlight frames. confirm then applies both
 * effects to the hero, deck, gold and equipment, saves, and hides the panel. openChest rolls a
 * reward per chest and closes the panel after three openings, while Update shows any queued
 * tipsList messages as rising, fading-in texts, one at a time.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class randomEventUI : MonoBehaviour
{
    /// <summary>
    /// Holds the event data: eventType picks the panel, and badOptions/goodOptions each supply two
    /// option codes read by setRandomInfo and choose.
    /// </summary>
    public randomBrickClass rb = new randomBrickClass();
    public UnityEngine.GameObject randomEventPanel;

    public UnityEngine.GameObject chooseP;//随机事件节点ui
    public UnityEngine.GameObject chestP;//宝箱节点ui

    public UnityEngine.UI.Text bad1;
    public UnityEngine.UI.Text bad2;
    public UnityEngine.UI.Text good1;
    public UnityEngine.UI.Text good2;

    /// <summary>
    /// Highlight frames placed over the chosen bad and good option labels by choose and hidden
    /// again by confirm.
    /// </summary>
    public UnityEngine.GameObject badKuang;
    public UnityEngine.GameObject goodKuang;

    public UnityEngine.UI.Image[] cList = new UnityEngine.UI.Image[9];//宝箱图片
    public UnityEngine.Sprite chestImage1;//未开箱
    public UnityEngine.Sprite chestImage2;//开箱
    public UnityEngine.Sprite wCard;//白卡
    public UnityEngine.Sprite bCard;//蓝卡
    public UnityEngine.Sprite gCard;//金卡
    public UnityEngine.Sprite equip;//装备

    public UnityEngine.GameObject treasurePrefab;//宝箱内容prefab

    /// <summary>
    /// FIFO queue of reward and loss messages filled by confirm; Update pops one entry each time
    /// the cooldown allows.
    /// </summary>
    public List<string> tipsList = new List<string>();
    public UnityEngine.GameObject tipText;//提示文本
    /// <summary>
    /// cooldown and clarm space out tips: after a tip is shown, clarm accumulates frame time until
    /// it reaches 0.3 s.
    /// </summary>
    private bool cooldown;
    private float clarm;

    //随机事件选择
    private int choice1;//负面选项
    private int choice2;//正面选项
    /*
     *变量1 攻击减三分之一
     *变量2 防御减三分之一
     *变量3 初始能量减一
     *变量4 回合能量减一
     *变量5 存入一张诅咒牌进卡组
     *变量6 失去卡组中一张随机牌
     *变量7 失去30生命，最低保留1生命
     *变量8 失去80金币
     *变量9 你跳起来也只能打在我的膝盖
     */
    /*
     *变量1 升级一张随机卡
     *变量2 替换一张随机卡牌
     *变量3 获得一张随机卡
     *变量4 获得100金币
     *变量5 回复30生命值
     *变量6 暴击率+5
     *变量7 闪避率+5
     *变量8 获得一件随机装备
     *变量9 你散发的光芒比那刚升起的太阳还耀眼
     */

    private int openNum;//开宝箱次数
    /// <summary>
    /// Percent chance (0–99 roll below this) that good option 8 draws from hero.goldEquipment
    /// rather than hero.suitEquipment.
    /// </summary>
    private int goldItemPercent = 60;

    /// <summary>
    /// Set in Awake to the latest instance, so other code can reach the component without a
    /// reference.
    /// </summary>
    public static randomEventUI instance;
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

        // Only one tip starts per cooldown window, so a burst of queued messages shows roughly 0.3
        // s apart instead of stacking.
        if (cooldown==false)
        {
            if (tipsList.Count>0)
            {
                cooldown = true;
                // The tip is parented to the object named "Canvas", nudged 50 units up and drawn
                // at double scale.
                Transform canvas = GameObject.Find("Canvas").transform;
                GameObject t = Instantiate(tipText, canvas);
                t.transform.localPosition += new Vector3(0, 50, 0);
                t.transform.localScale *= 2;
                t.GetComponent<Text>().text = "<color=#ffc100>" + tipsList[0] + "</color>";
                Graphic tg = t.GetComponent<Graphic>();
                RectTransform tr = tg.rectTransform;
                // Alpha starts at 0 so the tween below fades the text in while it rises 30 units,
                // both over 0.5 s via Join.
                Color c1 = tg.color;
                c1.a = 0f;
                tg.color = c1;
                Sequence s = DOTween.Sequence();
                Tweener move = tr.DOLocalMoveY(tr.localPosition.y + 30, 0.5f);
                Tweener fade= tg.DOColor(new Color(c1.r,c1.g,c1.b, 1), 0.5f);                
                s.Append(move);
                s.Join(fade);
                // Destroyed at 0.7 s, just after the 0.5 s tween ends; the head of the queue is
                // removed right after spawning.
                Destroy(t, 0.7f);
                tipsList.Remove(tipsList[0]);
            }
        }
        else
        {
            // Cooldown branch: once 0.3 s of deltaTime has built up, the next frame may show
            // another tip.
            if (clarm >= 0.3f)
            {
                cooldown = false;
                clarm = 0;
            }
            else
            {
                clarm += Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Only the panel matching rb.eventType is activated; any other value leaves both hidden.
    /// </summary>
    public void setRandomInfo()
    {
        if (rb.eventType == 1)
        {
            chooseP.SetActive(true);
            bad1.text = optionText(rb.badOptions[0], false);
            bad2.text = optionText(rb.badOptions[1], false);
            good1.text = optionText(rb.goodOptions[0], true);
            good2.text = optionText(rb.goodOptions[1], true);
        }
        if (rb.eventType == 2)
        {            
            chestP.SetActive(true);
        }

    }

    /// <summary>
    /// Maps an option code (1–9) to its label, choosing the bad or good table by isgood; codes
    /// outside 1–9 give an empty string.
    /// </summary>
    public string optionText(int type,bool isgood)
    {
        string s = "";
        if (isgood == false)
        {
            switch (type)
            {
                case 1:
                    s = "攻击减三分之一";
                    break;
                case 2:
                    s = "防御减三分之一";
                    break;
                case 3:
                    s = "初始能量减一";
                    break;
                case 4:
                    s = "回合回能减一";
                    break;
                case 5:
                    s = "卡组加入一张诅咒牌";
                    break;
                case 6:
                    s = "从卡组中删除一张随机卡牌";
                    break;
                case 7:
                    s = "失去30生命，最低保留1生命";
                    break;
                case 8:
                    s = "失去80金币";
                    break;
                case 9:
                    s = "你跳起来也只能打到我的膝盖！";
                    break;
            }
        }
        if (isgood == true)
        {
            switch (type)
            {
                case 1:
                    s = "升级一张随机卡牌";
                    break;
                case 2:
                    s = "将一张随机卡牌替换为另一张同品质卡牌";
                    break;
                case 3:
                    s = "获得一张随机卡牌";
                    break;
                case 4:
                    s = "获得100金币";
                    break;
                case 5:
                    s = "回复30生命";
                    break;
                case 6:
                    s = "暴击率加5";
                    break;
                case 7:
                    s = "闪避率加5";
                    break;
                case 8:
                    s = "获得一件随机宝物";
                    break;
                case 9:
                    s = "你散发的光芒比这刚升起的太阳还要耀眼！";
                    break;
            }
        }

        return s;
    }

    /// <summary>
    /// Called with "b1", "b2", "g1" or "g2". It stores the matching option code and moves the frame
    /// by summing the label's local position and its parent's. Picking again in the same group
    /// overwrites the previous pick.
    /// </summary>
    public void choose(string s)
    {
        if (s == "b1")
        {
            choice1 = rb.badOptions[0];           
            badKuang.SetActive(true);
            badKuang.transform.localPosition = bad1.transform.parent.localPosition + bad1.transform.localPosition;
        }
        if (s == "b2")
        {
            choice1 = rb.badOptions[1];
            badKuang.SetActive(true);
            badKuang.transform.localPosition = bad2.transform.parent.localPosition + bad2.transform.localPosition;
        }
        if (s == "g1")
        {
            choice2 = rb.goodOptions[0];
            goodKuang.SetActive(true);
            goodKuang.transform.localPosition = good1.transform.parent.localPosition + good1.transform.localPosition;
        }
        if (s == "g2")
        {
            choice2 = rb.goodOptions[1];
            goodKuang.SetActive(true);
            goodKuang.transform.localPosition = good2.transform.parent.localPosition + good2.transform.localPosition;
        }
    }

    /// <summary>
    /// Applies the stored bad effect, then the good effect, and resets the selection. Options 9 and
    /// any unmatched code fall through both switches and change nothing.
    /// </summary>
    public void confirm()
    {
        if (choice1 == 0 || choice2 == 0)
        {
            return;
        }



        string s = "";
        switch (choice1)
        {
            case 1:
                // Integer truncation after scaling by 2/3: basicATK 10 becomes 6 (6.67 truncated).
                hero.theHero.basicATK = (int)(hero.theHero.basicATK * 2f / 3f);
                break;
            case 2:
                hero.theHero.basicDEF = (int)(hero.theHero.basicDEF * 2f / 3f);
                break;
            case 3:
                // Starting energy is floored at 0, while basicTurnMP below is decremented with no
                // lower bound.
                hero.theHero.basicMP -= 1;
                if (hero.theHero.basicMP < 0)
                {
                    hero.theHero.basicMP = 0;
                }
                break;
            case 4:
                hero.theHero.basicTurnMP -= 1;
                break;
            case 5:
                // Copies the first catalogue card with ID "zz". If none exists, the
                // default-constructed cardInformation is what gets added.
                cardInformation c1 = new cardInformation();
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    if (loadJson.allCard.allCardInformation[i].ID == "zz")
                    {
                        c1 = new cardInformation(loadJson.allCard.allCardInformation[i]);
                        break;
                    }
                }
                deckManager.deck.Add(c1);
                break;
            case 6:
                // Picks any deck index and queues a "失去 <name>" tip before removing that card.
                int r = UnityEngine.Random.Range(0, deckManager.deck.Count);
                s = "失去 " + deckManager.deck[r].name;
                tipsList.Add(s);                
                deckManager.deck.Remove(deckManager.deck[r]);
                break;
            case 7:
                // Floor of 1 HP: 20 HP minus 30 gives -10, which is set back to 1.
                hero.theHero.currentHP -= 30;
                if (hero.theHero.currentHP < 1)
                {
                    hero.theHero.currentHP = 1;
                }
                break;
            case 8:
                hero.gold -= 80;
                if (hero.gold < 0)
                {
                    hero.gold = 0;
                }
                break;
        }

        switch (choice2)
        {
            case 1:
                // Collects deck cards that have an upgrade ID (up non-empty). If there are none,
                // no upgrade and no tip happen.
                List<cardInformation> l1 = new List<cardInformation>();
                for (int i = 0; i < deckManager.deck.Count; i++)
                {
                    if (deckManager.deck[i].up != "")
                    {
                        l1.Add(deckManager.deck[i]);
                    }
                }
                if (l1.Count > 0)
                {
                    int r = UnityEngine.Random.Range(0, l1.Count);
                    for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                    {
                        // Finds the catalogue entry for the upgrade, then replaces the first deck
                        // card whose ID matches the chosen card's ID with a fresh copy of it.
                        if (loadJson.allCard.allCardInformation[i].ID == l1[r].up)
                        {
                            for (int j = 0; j < deckManager.deck.Count; j++)
                            {
                                if (deckManager.deck[j].ID == l1[r].ID)
                                {
                                    deckManager.deck[j] = new cardInformation(loadJson.allCard.allCardInformation[i]);
                                    break;
                                }
                            }
                            break;
                        }
                        
                    }
                    s = "升级 " + l1[r].name;
                    tipsList.Add(s);

                }
                break;
            case 2:
                // Replacement pool: catalogue cards with up == "" of the same quality as the
                // chosen deck card, whose profession is 0 or equals hero.p.
                int ri = UnityEngine.Random.Range(0, deckManager.deck.Count);
                List<cardInformation> l2 = new List<cardInformation>();
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    if (loadJson.allCard.allCardInformation[i].quality == deckManager.deck[ri].quality && loadJson.allCard.allCardInformation[i].up == "")
                    {
                        if (loadJson.allCard.allCardInformation[i].profession == 0 || loadJson.allCard.allCardInformation[i].profession == hero.p)
                        {
                            l2.Add(loadJson.allCard.allCardInformation[i]);
                        }
                    }
                }
                int rj = UnityEngine.Random.Range(0, l2.Count);
                s = l2[rj].name + " 替换 " + deckManager.deck[ri].name;
                tipsList.Add(s);
                deckManager.deck[ri] = new cardInformation(l2[rj]);
                break;
            case 3:
                // Same base-card and profession filter as option 2 but with any quality; a copy of
                // one random pick is appended to the deck.
                List<cardInformation> l3 = new List<cardInformation>();

                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    if (loadJson.allCard.allCardInformation[i].up == "")
                    {
                        if (loadJson.allCard.allCardInformation[i].profession == 0 || loadJson.allCard.allCardInformation[i].profession == hero.p)
                        {
                            l3.Add(loadJson.allCard.allCardInformation[i]);
                        }
                    }
                }
                int j3 = UnityEngine.Random.Range(0, l3.Count);
                deckManager.deck.Add(new cardInformation(l3[j3]));
                s = "获得 " + l3[j3].name;
                tipsList.Add(s);
                break;
            case 4:
                hero.gold += 100;
                break;
            case 5:
                // Healing is capped at basicHP.
                hero.theHero.currentHP += 30;
                if (hero.theHero.currentHP > hero.theHero.basicHP)
                {
                    hero.theHero.currentHP = hero.theHero.basicHP;
                }
                break;
            case 6:
                // Crit and dodge are each capped at 100 after the +5.
                hero.theHero.basicCRIT += 5;
                if (hero.theHero.basicCRIT > 100)
                {
                    hero.theHero.basicCRIT = 100;
                }
                break;
            case 7:
                hero.theHero.basicDODGE += 5;
                if (hero.theHero.basicDODGE > 100)
                {
                    hero.theHero.basicDODGE = 100;
                }
                break;
            case 8:
                // A roll below goldItemPercent takes a gold item when any remain, and that item is
                // removed by ID from hero.goldEquipment so it cannot drop again. Otherwise a suit
                // item is copied and left in its pool.
                int r8 = UnityEngine.Random.Range(0, 100);
                equipmentInformation e = new equipmentInformation();
                if (r8 < goldItemPercent && hero.goldEquipment.Count > 0)
                {
                    r8 = UnityEngine.Random.Range(0, hero.goldEquipment.Count);
                    e = new equipmentInformation(hero.goldEquipment[r8]);
                    for (int i = 0; i < hero.goldEquipment.Count; i++)
                    {
                        if (hero.goldEquipment[i].ID == e.ID)
                        {
                            hero.goldEquipment.Remove(hero.goldEquipment[i]);
                            break;
                        }
                    }
                }
                else
                {
                    r8 = UnityEngine.Random.Range(0, hero.suitEquipment.Count);
                    e = new equipmentInformation(hero.suitEquipment[r8]);
                }

                // Equips a copy in the first empty slot of the six heroEquipment slots, applies
                // its attribute if attrID is set, and recounts suits; with no free slot the item
                // goes to the knapsack.
                bool b = false;
                for (int i = 0; i < 6; i++)
                {
                    if (hero.heroEquipment[i] == null)
                    {
                        if (e.attrID != "")
                        {
                            attrControl.isHero = true;
                            attrControl.changeAttr(e.attrID, e.attrValue, true);
                        }
                        hero.heroEquipment[i] = new equipmentInformation(e);
                        hero.countSuit();
                        b = true;
                        break;
                    }
                }
                if (b == false)
                {
                    hero.knapsack.Add(e);
                }
                s = "获得 " + e.name;
                tipsList.Add(s);
                break;
        }

        // Resetting choices and frames here lets the next event start with nothing selected; data
        // is saved before the panel closes.
        choice1 = 0;
        choice2 = 0;
        badKuang.SetActive(false);
        goodKuang.SetActive(false);
        chooseP.SetActive(false);
        saveData.saveAllData();
        randomEventPanel.SetActive(false);
    }

    /// <summary>
    /// Ignores chests already showing the opened sprite, so they neither reroll nor count toward
    /// openNum.
    /// </summary>
    public void openChest(int index)
    {
        if (cList[index].sprite == chestImage2)
        {
            return;
        }
        cList[index].sprite = chestImage2;
        // Reward roll: 40 >= r accepts r = 0..40, which is 41 of 100 values; otherwise the chest
        // opens empty.
        int r = UnityEngine.Random.Range(0, 100);
        if (40 >= r )
        {
            GameObject t = Instantiate(treasurePrefab, cList[index].transform);
            // Second roll splits the reward: 0–29 white (quality 1), 30–79 blue (quality 2), 80–89
            // gold (quality 3) card, 90–99 equipment. The card sprite on the spawned prefab
            // matches.
            r = UnityEngine.Random.Range(0, 100);
            if (r >= 0 && r < 30)
            {
                List<cardInformation> l = new List<cardInformation>();
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    if (loadJson.allCard.allCardInformation[i].up == "")
                    {
                        if (loadJson.allCard.allCardInformation[i].profession == 0 || loadJson.allCard.allCardInformation[i].profession == hero.p)
                        {
                            if (loadJson.allCard.allCardInformation[i].quality == 1)
                            {
                                l.Add(loadJson.allCard.allCardInformation[i]);
                            }
                        }
                    }
                }
                int j = UnityEngine.Random.Range(0, l.Count);
                deckManager.deck.Add(new cardInformation(l[j]));
                t.GetComponent<Image>().sprite = wCard;
            }
            else if (r >= 30 && r < 80)
            {
                List<cardInformation> l = new List<cardInformation>();
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    if (loadJson.allCard.allCardInformation[i].up == "")
                    {
                        if (loadJson.allCard.allCardInformation[i].profession == 0 || loadJson.allCard.allCardInformation[i].profession == hero.p)
                        {
                            if (loadJson.allCard.allCardInformation[i].quality == 2)
                            {
                                l.Add(loadJson.allCard.allCardInformation[i]);
                            }
                        }
                    }
                }
                int j = UnityEngine.Random.Range(0, l.Count);
                deckManager.deck.Add(new cardInformation(l[j]));
                t.GetComponent<Image>().sprite = bCard;
            }
            else if (r >= 80 && r < 90)
            {
                // Unlike the white and blue pools, the quality-3 pool has no up == "" filter, only
                // the profession filter.
                List<cardInformation> l = new List<cardInformation>();
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    if (loadJson.allCard.allCardInformation[i].profession == 0 || loadJson.allCard.allCardInformation[i].profession == hero.p)
                    {
                        if (loadJson.allCard.allCardInformation[i].quality == 3)
                        {
                            l.Add(loadJson.allCard.allCardInformation[i]);
                        }
                    }
                }
                int j = UnityEngine.Random.Range(0, l.Count);
                deckManager.deck.Add(new cardInformation(l[j]));
                t.GetComponent<Image>().sprite = gCard;
            }
            else
            {
                // One roll spans both pools, so the gold chance is goldEquipment.Count over the
                // total. With 4 gold and 6 suit items, r1 = 7 falls past the gold range and
                // becomes suit index 3.
                int r1 = UnityEngine.Random.Range(0, hero.goldEquipment.Count + hero.suitEquipment.Count);
                equipmentInformation e = new equipmentInformation();
                if (r1 < hero.goldEquipment.Count)
                {
                    e = new equipmentInformation(hero.goldEquipment[r1]);
                    for (int i = 0; i < hero.goldEquipment.Count; i++)
                    {
                        if (hero.goldEquipment[i].ID == e.ID)
                        {
                            hero.goldEquipment.Remove(hero.goldEquipment[i]);
                            break;
                        }
                    }
                }
                else
                {
                    r1 -= hero.goldEquipment.Count;
                    e = new equipmentInformation(hero.suitEquipment[r1]);
                }
                bool b = false;
                for (int i = 0; i < 6; i++)
                {
                    if (hero.heroEquipment[i] == null)
                    {
                        if (e.attrID != "")
                        {
                            attrControl.isHero = true;
                            attrControl.changeAttr(e.attrID, e.attrValue, true);
                        }
                        hero.heroEquipment[i] = new equipmentInformation(e);
                        hero.countSuit();
                        b = true;
                        break;
                    }
                }
                if (b==false)
                {
                    hero.knapsack.Add(e);
                }
                t.GetComponent<Image>().sprite = equip;
            }
            // The reward icon rises 30 units over 0.5 s and is destroyed at 0.7 s, before
            // closepanel fires at 0.6 s after the third opening.
            Sequence s = DOTween.Sequence();
            Tweener move = t.transform.DOLocalMoveY(t.transform.localPosition.y + 30, 0.5f);
            s.Append(move);
            Destroy(t, 0.7f);
        }
        openNum += 1;
        // After the third opening the counter resets, data is saved at once, and the panel closes
        // 0.6 s later so the last animation can play.
        if (openNum == 3)
        {
            openNum = 0;
            Invoke("closepanel", 0.6f);
            saveData.saveAllData();
        }
    }

    /// <summary>
    /// Resets every chest image to the closed sprite so the next chest node starts fresh, then
    /// hides both panels.
    /// </summary>
    private void closepanel()
    {
        for (int i = 0; i < cList.Length; i++)
        {
            cList[i].sprite = chestImage1;
        }
        chestP.SetActive(false);
        randomEventPanel.SetActive(false);
    }

}
