/*
 * Manages the hero's equipment screen: six worn slots, plus a knapsack shown four items per page
 * starting at index. setInfo shows a worn slot's details and setInfo2 shows a knapsack item's.
 * putOn and takeOff move items between the knapsack and the slots, adjusting attributes through
 * attrControl, recounting suits, redrawing, and saving the hero data. When every slot is full,
 * putOn stores the item in toEquip and a later takeOff(n) swaps it into slot n.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class heroItemUI : MonoBehaviour
{
    /// <summary>
    /// Images for the six worn slots. Child 0 of each one is its selection highlight, and the
    /// parent of each equipButton text is that slot's button.
    /// </summary>
    public Image[] itemList=new Image[6];
    public Text[] equipButton = new Text[6];

    /// <summary>
    /// The four visible knapsack cells, with the same highlight and button layout as the worn
    /// slots.
    /// </summary>
    public Image[] knapsack = new Image[4];
    public Text[] knapsackButton = new Text[4];

    public Text equipInfo;
    public Text tip;
    public GameObject description;
    /// <summary>
    /// Item shown in the detail area, either from a worn slot or from the knapsack. It is null when
    /// an empty slot or cell is selected.
    /// </summary>
    public equipmentInformation currentEquip;

    public GameObject leftButton;
    public GameObject rightButton;

    /// <summary>
    /// Knapsack position of the first visible cell. It moves in steps of 4.
    /// </summary>
    int index;

    /// <summary>
    /// Knapsack item waiting to replace a worn item. putOn sets it when no slot is free. Selecting
    /// any slot or cell clears it, and so does finishing the swap in takeOff.
    /// </summary>
    private equipmentInformation toEquip;

    /// <summary>
    /// Redraws every slot and the current knapsack page, then shows or hides the page arrows. It
    /// ends by selecting worn slot 0.
    /// </summary>
    public void setImage()
    {
        for (int i = 0; i < 6; i++)
        {
            if (hero.heroEquipment[i] == null)
            {
                itemList[i].sprite = Resources.Load("equipment/empty", typeof(Sprite)) as Sprite;
            }
            else
            {
                itemList[i].sprite = Resources.Load(hero.heroEquipment[i].image, typeof(Sprite)) as Sprite;
            }
        }
        for (int i = 0; i < 4; i++)
        {
            // With 6 knapsack items and index 4, the cells show items 4 and 5 followed by two
            // empty sprites.
            if (i + index > hero.knapsack.Count - 1)
            {
                knapsack[i].sprite = Resources.Load("equipment/empty", typeof(Sprite)) as Sprite;
            }
            else
            {
                knapsack[i].sprite = Resources.Load(hero.knapsack[i + index].image, typeof(Sprite)) as Sprite;
            }
        }

        if (index == 0)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }
        // The right arrow hides when the page reaches the end of the knapsack. With 6 items and
        // index 4, 4 + 4 >= 6, so it hides.
        if (index + 4 >= hero.knapsack.Count)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }

        setInfo(0);
    }

    /// <summary>
    /// True while the detail area shows a worn slot, and false while it shows a knapsack item.
    /// switchKnapsack uses it to decide whether to refresh the details.
    /// </summary>
    private bool equipIsCurrent=true;

    public void setInfo(int n)
    {
        equipIsCurrent = true;
        currentEquip = hero.heroEquipment[n];
        for (int i = 0; i < 6; i++)
        {
            itemList[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            if (i == n)
            {
                itemList[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < 4; i++)
        {
            knapsack[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }

        // Only the selected worn slot gets a button, and only when it holds an item. That button
        // takes the item off.
        for (int i = 0; i < 6; i++)
        {
            equipButton[i].transform.parent.gameObject.SetActive(false);
            if (i == n)
            {
                if (currentEquip != null)
                {
                    equipButton[i].transform.parent.gameObject.SetActive(true);
                    equipButton[i].text = "卸下";
                }
            }
        }
        for (int i = 0; i < 4; i++)
        {
            knapsackButton[i].transform.parent.gameObject.SetActive(false);
        }

        // Clearing the pending swap here means that selecting any slot cancels a replacement
        // started by putOn.
        toEquip = null;
        if (currentEquip == null)
        {
            equipInfo.text = "";
        }
        else
        {
            string str ="";
            if (currentEquip.suitID != "")
            {
                str = currentEquip.desc + "\n\n" + currentEquip.name + ":\n";
                int suitSum = 0;
                // suitSum is how many pieces of this suit the hero currently wears, according to
                // hero.suitList. It stays 0 when the suit is not listed.
                for (int i = 0; i < hero.suitList.Count; i++)
                {
                    if (currentEquip.suitID == hero.suitList[i].id)
                    {
                        suitSum = hero.suitList[i].sum;
                        break;
                    }
                }
                for (int i = 0; i < loadJson.allEquipment.allSuitInformation.Count; i++)
                {
                    suitInformation currentSuit = loadJson.allEquipment.allSuitInformation[i];
                    if (currentSuit.suitID == currentEquip.suitID)
                    {
                        string str2 = currentSuit.number + "件套:" + currentSuit.desc;
                        // Tiers already reached are colored with a rich-text color tag. With 2
                        // pieces worn, a 2-piece tier is highlighted and a 4-piece tier is not.
                        if (currentSuit.number <= suitSum)
                        {
                            str2 = "<color=#077a07>" + str2 + "</color>";
                        }
                        str2 += "\n";
                        str += str2;
                    }
                }
            }
            else
            {
                str = currentEquip.name + ":" + currentEquip.desc + "\n";
            }

            equipInfo.text = str;
        }


        tip.text = "";
        description.SetActive(true);
        if (currentEquip!=null && currentEquip.tips!="")
        {
            // Each comma-separated tip ID becomes "ID  desc", with a blank line between entries.
            // Unknown IDs add nothing except the separator.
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
                tip.text += str;
                if (j < tipList.Length - 1)
                {
                    tip.text += "\n\n";
                }
            }
        }
        else
        {
            description.SetActive(false);
        }
    }

    /// <summary>
    /// Same as setInfo, but for knapsack cell n on the current page. It highlights that cell, shows
    /// its equip button when the cell holds an item, and lists suit tiers without highlighting.
    /// </summary>
    public void setInfo2(int n)
    {
        equipIsCurrent = false;
        // A cell past the end of the knapsack selects nothing, which clears the details.
        if (n + index > hero.knapsack.Count - 1)
        {
            currentEquip = null;
        }
        else
        {
            currentEquip = hero.knapsack[n + index];
        }

        for (int i = 0; i < 6; i++)
        {
            itemList[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            knapsack[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            if (i == n)
            {
                knapsack[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }


        for (int i = 0; i < 6; i++)
        {
            equipButton[i].transform.parent.gameObject.SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            knapsackButton[i].transform.parent.gameObject.SetActive(false);
            if (i == n)
            {
                if (currentEquip != null)
                {
                    knapsackButton[i].transform.parent.gameObject.SetActive(true);
                    knapsackButton[i].text = "装备";
                }
            }
        }

        toEquip = null;
        if (currentEquip == null)
        {
            equipInfo.text = "";
        }
        else
        {
            string str="";
            if (currentEquip.suitID != "")
            {
                str = currentEquip.desc + "\n\n" + currentEquip.name + ":\n";
                for (int i = 0; i < loadJson.allEquipment.allSuitInformation.Count; i++)
                {
                    suitInformation currentSuit = loadJson.allEquipment.allSuitInformation[i];
                    if (currentSuit.suitID == currentEquip.suitID)
                    {
                        string str2 = currentSuit.number + "件套:" + currentSuit.desc;
                        str2 += "\n";
                        str += str2;
                    }
                }
            }
            else
            {
                str = currentEquip.name + ":" + currentEquip.desc + "\n";
            }

            equipInfo.text = str;
        }


        tip.text = "";
        description.SetActive(true);
        if (currentEquip!=null && currentEquip.tips != "")
        {
            string[] tipList = currentEquip.tips.Split(',');
            for (int j = 0; j < tipList.Length; j++)
            {
                string str = "";
                for (int i = 0; i < loadJson.allCard.allTips.Count; i++)
                {
                    if (loadJson.allCard.allTips[i].ID == tipList[j])
                    {
                        // Here only the tip's description is shown, without the ID prefix that
                        // setInfo uses.
                        str = loadJson.allCard.allTips[i].desc;
                        break;
                    }
                }
                tip.text += str;
                if (j < tipList.Length - 1)
                {
                    tip.text += "\n\n";
                }
            }
        }
        else
        {
            description.SetActive(false);
        }
    }

    /// <summary>
    /// Moves one page left or right. index stays in range only because the arrows are hidden at
    /// either end by the checks below.
    /// </summary>
    public void switchKnapsack(bool right)
    {
        if (right)
        {
            index += 4;
        }
        else
        {
            index -= 4;
        }

        for (int i = 0; i < 4; i++)
        {
            if (i + index > hero.knapsack.Count - 1)
            {
                knapsack[i].sprite = Resources.Load("equipment/empty", typeof(Sprite)) as Sprite;
            }
            else
            {
                knapsack[i].sprite = Resources.Load(hero.knapsack[i + index].image, typeof(Sprite)) as Sprite;
            }
        }

        if (index == 0)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }

        if (index + 4 >= hero.knapsack.Count)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }

        // When a knapsack item was selected, the selection moves to the first cell of the new
        // page. A worn-slot selection is kept.
        if (!equipIsCurrent)
        {
            setInfo2(0);
        }
    }


    /// <summary>
    /// Removes the item in worn slot n. With no pending swap, its bonus is removed and the item
    /// goes to the knapsack. With a pending swap, the old bonus is removed, toEquip's bonus is
    /// added, and the two items trade places.
    /// </summary>
    public void takeOff(int n)
    {
        if (toEquip == null)//直接卸下
        {
            if (hero.heroEquipment[n].attrID != "")
            {
                attrControl.isHero =true;
                attrControl.changeAttr(hero.heroEquipment[n].attrID, hero.heroEquipment[n].attrValue, false);
            }

            // The knapsack receives a new equipmentInformation built from the slot item before the
            // slot is cleared.
            equipmentInformation equip = new equipmentInformation(hero.heroEquipment[n]);
            hero.knapsack.Add(equip);
            hero.heroEquipment[n] = null;
        }
        else//穿上之前脱下
        {
            if (hero.heroEquipment[n].attrID != "")
            {
                attrControl.isHero = true;
                attrControl.changeAttr(hero.heroEquipment[n].attrID, hero.heroEquipment[n].attrValue, false);
            }
            if (toEquip.attrID!="")
            {
                attrControl.isHero = true;
                attrControl.changeAttr(toEquip.attrID, toEquip.attrValue, true);
            }

            equipmentInformation equip = new equipmentInformation(hero.heroEquipment[n]);
            hero.knapsack.Add(equip);
            // toEquip is removed from the knapsack after the old item is added to it, and the slot
            // receives a new object built from toEquip.
            hero.knapsack.Remove(toEquip);
            hero.heroEquipment[n] = new equipmentInformation(toEquip);
            toEquip = null;
        }

        // Suits are recounted before redrawing so that setInfo highlights the right tiers. The
        // hero data is saved last.
        hero.countSuit();
        setImage();
        setInfo(n);
        saveData.saveHeroInfo();
    }

    /// <summary>
    /// Wears knapsack item n of the current page in the first free slot and applies its bonus. When
    /// all six slots are full, it marks the item as toEquip and turns every worn-slot button into a
    /// replace button.
    /// </summary>
    public void putOn(int n)
    {
        for (int i = 0; i < 6; i++)
        {
            if (hero.heroEquipment[i] == null)
            {
                if (hero.knapsack[n + index].attrID != "")
                {
                    attrControl.isHero = true;
                    attrControl.changeAttr(hero.knapsack[n + index].attrID, hero.knapsack[n + index].attrValue, true);
                }

                hero.heroEquipment[i] = new equipmentInformation(hero.knapsack[n + index]);
                // The item is removed from the knapsack after its copy is placed in the slot. The
                // redraw that follows then re-selects slot i.
                hero.knapsack.Remove(hero.knapsack[n + index]);
                hero.countSuit();
                setImage();
                setInfo(i);
                saveData.saveHeroInfo();
                return;
            }
        }
        // Nothing moves yet. A later takeOff(n) performs the swap with slot n, and selecting any
        // slot or cell cancels it.
        toEquip = hero.knapsack[n + index];
        for (int i = 0; i < 6; i++)
        {
            equipButton[i].transform.parent.gameObject.SetActive(true);
            equipButton[i].text = "替换";
        }
    }
}
