/*
 * Shows the hero's six equipment slots and the details of one chosen slot. setImage loads each
 * slot's sprite from Resources. setInfo marks the chosen slot and builds its text, including suit
 * bonuses coloured by how many pieces of that suit are worn. It then fills the tip box from the
 * shared tip table.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class heroEquipUI : MonoBehaviour
{
    /// <summary>
    /// Slot order matches hero.heroEquipment indices 0 to 5; the first child of each Image is its
    /// selection mark.
    /// </summary>
    public Image[] itemList = new Image[6];

    public Text equipInfo;

    public Text tip;
    public GameObject description;

    public equipmentInformation currentEquip;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void setImage()
    {
        for(int i = 0; i < 6; i++)
        {
            if(hero.heroEquipment[i] == null)
            {
                // Empty slots use a fixed placeholder sprite.
                itemList[i].sprite = Resources.Load("equipment/empty", typeof(Sprite)) as Sprite;
            }
            else
            {
                itemList[i].sprite = Resources.Load(hero.heroEquipment[i].image, typeof(Sprite)) as Sprite;
            }
        }
    }
    
    /// <summary>
    /// n must be 0 to 5, since it indexes both itemList and hero.heroEquipment.
    /// </summary>
    public void setInfo(int n)
    {

        for (int i = 0; i < 6; i++)
        {
            itemList[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            if(i == n)
            {
                // Only slot n keeps its mark shown.
                itemList[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }




        currentEquip = hero.heroEquipment[n];
        if (currentEquip == null)
        {
            equipInfo.text = "";
        }
        else
        {
            string info = "";
            if(currentEquip.suitID != "")
            {
                info = currentEquip.desc + "\n\n" + currentEquip.name + ":\n";
                // Stays 0 when the hero's suit list has no entry for this suit.
                int sum = 0;

                for(int j = 0; j < hero.suitList.Count; j++)
                {
                    if(currentEquip.suitID == hero.suitList[j].id)
                    {
                        sum = hero.suitList[j].sum;
                        break;
                    }
                }

                for(int j = 0; j < loadJson.allEquipment.allSuitInformation.Count; j++)
                {
                    suitInformation temp = loadJson.allEquipment.allSuitInformation[j];
                    if(temp.suitID == currentEquip.suitID)
                    {
                        string s = temp.number.ToString() + "件套:" + temp.desc;

                        // A bonus turns green once enough pieces are worn: with sum 2, the 2-piece
                        // line is green and a 4-piece line stays plain.
                        if(temp.number <= sum)
                        {
                            s = "<color=#077a07>" + s + "</color>";
                        }

                        s += "\n";

                        info += s;
                    }
                }
            }
            else
            {
                // Equipment that belongs to no suit shows its name and description on one line.
                info = currentEquip.name + ":" + currentEquip.desc + "\n";
            }

            equipInfo.text = info;
        }

        tip.text = "";
        description.SetActive(true);

        if (currentEquip == null || currentEquip.tips == "")
        {
            description.SetActive(false);
            return;
        }

        string[] tipsArray = currentEquip.tips.Split(new char[1] { ',' });

        for (int i = 0; i < tipsArray.Length; i++)
        {
            string t = "";
            for (int j = 0; j < loadJson.allCard.allTips.Count; j++)
            {
                if (loadJson.allCard.allTips[j].ID == tipsArray[i])
                {
                    // Unlike the card popup, only the tip description is shown, without its ID.
                    t = loadJson.allCard.allTips[j].desc;
                    break;
                }
            }
            tip.text += t;

            if (i < tipsArray.Length - 1)
            {
                tip.text += "\n\n";
            }
        }
    }

    public void closePanel()
    {
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }
}
