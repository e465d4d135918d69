/*
 * Shows the rewards after a battle, lets the player pick at most one attribute bonus, one card and
 * one piece of equipment, and then applies them. The set* methods fill the panel from the static
 * battleAwardData, and each choose* method is a single-pick toggle on three selection frames that
 * records the pick in attrType, card or equipment. confirmAward reads those three fields, so it
 * must run after the set* calls and the player's choices. It adds the gold, attribute, card and
 * equipment to the hero, saves, hides the panel, and may move on to the next chapter by reloading
 * the level scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class awardInfoUI : MonoBehaviour
{

    public GameObject awardInfoPanel;

    public GameObject attrPart;
    /// <summary>
    /// Highlight frames for the three attribute options. chooseAttr keeps at most one of them
    /// active.
    /// </summary>
    public GameObject[] kuangAttr=new GameObject[3];
    public Text[] textAttr=new Text[3];
    /// <summary>
    /// Attribute type the player picked, taken from battleAwardData.attrList rather than the option
    /// index. 0 means nothing is picked; setAttr and deselecting both reset it to 0.
    /// </summary>
    [HideInInspector]public int attrType;

    public GameObject[] kuangCard=new GameObject[3];
    public UIcard[] cardAward=new UIcard[3];
    /// <summary>
    /// Card the player picked from battleAwardData.cardList. It is null when none is picked, and
    /// confirmAward then adds no card.
    /// </summary>
    [HideInInspector]public cardInformation card;

    public GameObject equipPart;
    public GameObject[] kuangEquip=new GameObject[3];
    public Image[] equipAward=new Image[3];
    /// <summary>
    /// Equipment the player picked from battleAwardData.equipList. It is null when none is picked.
    /// </summary>
    [HideInInspector] public equipmentInformation equipment;

    /// <summary>
    /// des and tips are the equipment detail panels. setEquipInfo fills and shows them, and
    /// deselecting in chooseEquip hides them.
    /// </summary>
    public GameObject des;
    public GameObject tips;
    public Text desText;
    public Text tipsTest;

    public Text goldNum;

    /// <summary>
    /// Set in Awake, so it refers to whichever awardInfoUI woke last.
    /// </summary>
    public static awardInfoUI instance;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setGoldNum()
    {
        goldNum.text = "+" + battleAwardData.gold;
    }

    public void setAttr()
    {
        // Cleared before the options are drawn so that an earlier pick cannot carry over into this
        // award.
        attrType = 0;
        if (battleAwardData.haveAttr)
        {
            attrPart.SetActive(true);
            // Every frame is switched off first so that no option appears preselected.
            for (int i = 0; i < 3; i++)
            {
                kuangAttr[i].SetActive(false);
            }
            for (int i = 0; i < 3; i++)
            {
                string attrString = "";
                // attrList holds type numbers 1 to 12, and attrValueList is indexed by type minus
                // one. For example, attrList[i] = 3 puts the third label with attrValueList[2]
                // into slot i.
                switch (battleAwardData.attrList[i])
                {
                    case 1:
                        attrString = "生命+" + battleAwardData.attrValueList[0];
                        break;
                    case 2:
                        attrString = "能量+" + battleAwardData.attrValueList[1];
                        break;
                    case 3:
                        attrString = "攻击+" + battleAwardData.attrValueList[2];
                        break;
                    case 4:
                        attrString = "防御+" + battleAwardData.attrValueList[3];
                        break;
                    case 5:
                        attrString = "治疗强度+" + battleAwardData.attrValueList[4];
                        break;
                    case 6:
                        attrString = "异常抵抗+" + battleAwardData.attrValueList[5];
                        break;
                    case 7:
                        attrString = "闪避率+" + battleAwardData.attrValueList[6];
                        break;
                    case 8:
                        attrString = "暴击率+" + battleAwardData.attrValueList[7];
                        break;
                    case 9:
                        attrString = "受击反伤+" + battleAwardData.attrValueList[8];
                        break;
                    case 10:
                        attrString = "回合回血+" + battleAwardData.attrValueList[9];
                        break;
                    case 11:
                        attrString = "回合回能+" + battleAwardData.attrValueList[10];
                        break;
                    case 12:
                        attrString = "抽牌数+" + battleAwardData.attrValueList[11];
                        break;
                }
                // A type outside 1 to 12 leaves the slot text empty.
                textAttr[i].text = attrString;
            }
        }
        else
        {
            attrPart.SetActive(false);
        }
    }

    /// <summary>
    /// Clicking the active frame clears it and the pick. Clicking any other frame clears all three,
    /// activates frame n and records its attribute type.
    /// </summary>
    public void chooseAttr(int n)
    {
        if (kuangAttr[n].activeSelf)
        {
            kuangAttr[n].SetActive(false);
            attrType = 0;
        }
        else
        {
            if (!kuangAttr[n].activeSelf)
            {
                for (int j = 0; j < 3; j++)
                {
                    kuangAttr[j].SetActive(false);
                }
                kuangAttr[n].SetActive(true);
                attrType = battleAwardData.attrList[n];
            }
        }
    }

    /// <summary>
    /// All three cards are always drawn; no flag here hides the card part. The previous pick is
    /// dropped.
    /// </summary>
    public void setCard()
    {
        card = null;
        for (int i = 0; i < 3; i++)
        {
            kuangCard[i].SetActive(false);
        }
        for (int i = 0; i < 3; i++)
        {
            // The card must be assigned before createCardUI, which draws whatever card the UIcard
            // holds.
            cardAward[i].card = battleAwardData.cardList[i];
            cardAward[i].createCardUI();
        }
    }

    public void chooseCard(int n)
    {
        if (kuangCard[n].activeSelf)
        {
            kuangCard[n].SetActive(false);
            card = null;
        }
        else
        {
            if (!kuangCard[n].activeSelf)
            {
                for (int j = 0; j < 3; j++)
                {
                    kuangCard[j].SetActive(false);
                }
                kuangCard[n].SetActive(true);
                card = battleAwardData.cardList[n];
            }
        }
    }

    /// <summary>
    /// When the award has no equipment, the whole equipment part is hidden and equipment stays
    /// null, so confirmAward skips it.
    /// </summary>
    public void setEquip()
    {
        equipment = null;
        if (battleAwardData.haveEquip)
        {
            equipPart.SetActive(true);
            for (int i = 0; i < 3; i++)
            {
                kuangEquip[i].SetActive(false);
            }
            for (int i = 0; i < 3; i++)
            {
                // The sprite path comes from each equipment's image field and is loaded through
                // Resources.
                equipAward[i].sprite = Resources.Load(battleAwardData.equipList[i].image, typeof(Sprite)) as Sprite;
            }
        }
        else
        {
            equipPart.SetActive(false);
        }
    }

    /// <summary>
    /// Works like chooseAttr. Deselecting also hides the description and tips panels, and selecting
    /// fills them through setEquipInfo.
    /// </summary>
    public void chooseEquip(int n)
    {
        if (kuangEquip[n].activeSelf)
        {
            kuangEquip[n].SetActive(false);
            equipment = null;
            des.SetActive(false);
            tips.SetActive(false);
        }
        else
        {
            if (!kuangEquip[n].activeSelf)
            {
                for (int j = 0; j < 3; j++)
                {
                    kuangEquip[j].SetActive(false);
                }
                kuangEquip[n].SetActive(true);
                equipment = battleAwardData.equipList[n];
                setEquipInfo(equipment);
            }
        }
    }

    /// <summary>
    /// Builds the description text. Suit items list the item text, the name and every tier of that
    /// suit from the loaded suit table. Other items get a single "name:desc" line.
    /// </summary>
    public void setEquipInfo(equipmentInformation currentEquip)
    {
        string str1 = "";

        if (currentEquip.suitID != "")
        {
            str1 = currentEquip.desc + "\n\n" + currentEquip.name + ":\n";
            // Every tier with a matching suitID is appended in table order, one line each. Unlike
            // heroItemUI.setInfo, no tier is highlighted here.
            for (int i = 0; i < loadJson.allEquipment.allSuitInformation.Count; i++)
            {
                suitInformation currentSuit = loadJson.allEquipment.allSuitInformation[i];
                if (currentSuit.suitID == currentEquip.suitID)
                {
                    string str2 = currentSuit.number + "件套:" + currentSuit.desc;
                    str2 += "\n";
                    str1 += str2;
                }
            }
        }
        else
        {
            str1 = currentEquip.name + ":" + currentEquip.desc + "\n";
        }

        desText.text = str1;
        des.SetActive(true);


        tipsTest.text = "";
        tips.SetActive(true);
        if (currentEquip != null && currentEquip.tips != "")
        {
            // tips is a comma-separated list of tip IDs. "a,b" becomes two entries separated by a
            // blank line, and each one reads as "ID  desc" when the ID is found.
            string[] tipList = currentEquip.tips.Split(',');
            for (int j = 0; j < tipList.Length; j++)
            {
                string str = "";
                for (int i = 0; i < loadJson.allCard.allTips.Count; i++)
                {
                    if (loadJson.allCard.allTips[i].ID == tipList[j])
                    {
                        str = tipList[j] + "  " + loadJson.allCard.allTips[i].desc;
                        break;
                    }
                }
                // An ID missing from allTips adds an empty string, but the blank-line separator is
                // still appended.
                tipsTest.text += str;
                if (j < tipList.Length - 1)
                {
                    tipsTest.text += "\n\n";
                }
            }
        }
        else
        {
            tips.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the chosen rewards in a fixed order: gold, the attribute bonus, the card, then the
    /// equipment. It then clears the award flag, saves, and closes the panel.
    /// </summary>
    public void confirmAward()
    {
        hero.gold += battleAwardData.gold;
        // Each attribute type maps to a fixed attribute code string and sends the matching
        // attrValueList entry as text. attrType 0, or any other unmatched value, applies no bonus.
        switch (attrType)
        {
            case 1:
                attrControl.isHero = true;
                attrControl.changeAttr("10", battleAwardData.attrValueList[0]+"", true);
                break;
            case 2:
                attrControl.isHero = true;
                attrControl.changeAttr("20", battleAwardData.attrValueList[1]+"", true);
                break;
            case 3:
                attrControl.isHero = true;
                attrControl.changeAttr("30",battleAwardData.attrValueList[2]+"", true);
                break;
            case 4:
                attrControl.isHero = true;
                attrControl.changeAttr("40", battleAwardData.attrValueList[3]+"", true);
                break;
            case 5:
                attrControl.isHero = true;
                attrControl.changeAttr("90", battleAwardData.attrValueList[4]+"", true);
                break;
            case 6:
                attrControl.isHero = true;
                attrControl.changeAttr("170", battleAwardData.attrValueList[5]+"", true);
                break;
            case 7:
                attrControl.isHero = true;
                attrControl.changeAttr("60", battleAwardData.attrValueList[6]+"", true);
                break;
            case 8:
                attrControl.isHero = true;
                attrControl.changeAttr("70", battleAwardData.attrValueList[7]+"", true);
                break;
            case 9:
                attrControl.isHero = true;
                attrControl.changeAttr("80", battleAwardData.attrValueList[8]+"", true);
                break;
            case 10:
                attrControl.isHero = true;
                attrControl.changeAttr("100", battleAwardData.attrValueList[9]+"", true);
                break;
            case 11:
                attrControl.isHero = true;
                attrControl.changeAttr("110", battleAwardData.attrValueList[10]+"", true);
                break;
            case 12:
                attrControl.isHero = true;
                attrControl.changeAttr("130", battleAwardData.attrValueList[11]+"", true);
                break;
        }
        if (card != null)
        {
            // A new cardInformation built from the pick is added to the deck, rather than the
            // award entry itself.
            cardInformation currentCard = new cardInformation(card);
            deckManager.deck.Add(currentCard);
        }

        if (equipment != null)
        {
            equipmentInformation currentEquip = new equipmentInformation(equipment);

            // Removes the first entry in hero.goldEquipment with the same ID, if there is one,
            // before the item is given to the hero.
            for (int i = 0; i < hero.goldEquipment.Count; i++)
            {
                if (hero.goldEquipment[i].ID == currentEquip.ID)
                {
                    hero.goldEquipment.Remove(hero.goldEquipment[i]);
                    break;
                }
            }

            bool haveEmptySlot = false;
            // Fills the first empty slot among the six worn slots. The attribute bonus is applied
            // only when the item is worn, not when it goes to the knapsack.
            for (int i = 0; i < 6; i++)
            {
                if (hero.heroEquipment[i] == null)
                {
                    if (currentEquip.attrID != "")
                    {
                        attrControl.isHero = true;
                        attrControl.changeAttr(currentEquip.attrID, currentEquip.attrValue, true);
                    }

                    hero.heroEquipment[i] = new equipmentInformation(currentEquip);
                    // Suit counts are recomputed after every change to the worn slots.
                    hero.countSuit();
                    haveEmptySlot = true;
                    break;
                }
            }
            // When all six slots are full, the item goes to the knapsack instead.
            if (!haveEmptySlot)
            {
                hero.knapsack.Add(currentEquip);
            }
        }

        // The award is marked as handled and saved before any scene change, so it is not offered
        // again.
        battleAwardData.haveAward = false;
        saveData.saveAllData();

        awardInfoPanel.SetActive(false);

        // This runs only when the boss brick's state equals 2 and the chapter is below 3. For
        // example, chapter 1 becomes 2, HP is refilled to basicHP, and the level scene reloads; at
        // chapter 3 nothing advances.
        if (gameLevelControl.instance.boss.GetComponent<brickAll>().brick.state == 2 && allBrickData.chapter<3)
        {
            hero.theHero.currentHP = hero.theHero.basicHP;
            allBrickData.haveSave = false;
            allBrickData.chapter++;
            // Saved a second time so that the new chapter and haveSave value are stored before the
            // scene reloads.
            saveData.saveAllData();
            UnityEngine.SceneManagement.SceneManager.LoadScene("gameLevel");
        }
    }
}
