/*
 * Shows a card's detail popup: it renders the card, decides whether the upgrade toggle appears,
 * and lists the descriptions of the card's tip keywords. showUpCard swaps the displayed card
 * between the saved original in oldCard and the card whose ID equals oldCard.up, running setInfo
 * again each time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class cardInfoUI : MonoBehaviour
{
    public GameObject cardInfoPanel;

    public cardInBattleUI card;

    public Text tip;
    public GameObject description;

    public Toggle upToggle;
    public cardInformation oldCard = new cardInformation();

    public static cardInfoUI instance;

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

    }

    public void setInfo()
    {
        cardInfoPanel.transform.SetAsLastSibling();
        cardInfoPanel.gameObject.SetActive(true);

        card.createCardUI();
        tip.text = "";
        description.SetActive(true);


        // When the shown card has no upgrade but an original is saved, the toggle is left as it
        // was, so the player can still switch back.
        if(card.card.up == "" && oldCard == null)
        {
            upToggle.gameObject.SetActive(false);
        }
        else if(card.card.up != "")
        {
            upToggle.gameObject.SetActive(true);
            upToggle.isOn = false;
            // Keeps a copy of the card shown before upgrading, which showUpCard uses in both
            // directions.
            oldCard = new cardInformation(card.card);
        }


        if (card.card.tips == "")
        {
            description.SetActive(false);
            return;
        }

        // Tips are comma-separated IDs; "a,b" gives a, a's text, a blank line, then b and b's
        // text. An ID with no match adds nothing but its separator.
        string[] tipsArray = card.card.tips.Split(new char[1] { ',' });
        

        for (int i = 0; i < tipsArray.Length; i++)
        {
            string t = "";
            for (int j = 0; j < loadJson.allCard.allTips.Count; j++)
            {
                if (loadJson.allCard.allTips[j].ID == tipsArray[i])
                {
                    t = tipsArray[i] + "\n" + loadJson.allCard.allTips[j].desc;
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

    public void showUpCard()
    {
        if (upToggle.isOn)
        {
            for(int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
            {
                cardInformation temp = new cardInformation(loadJson.allCard.allCardInformation[i]);
                if(temp.ID == oldCard.up)
                {
                    card.card = temp;
                    setInfo();
                    break;
                }
            }
        }
        else
        {
            if(oldCard != null)
            {
                card.card = new cardInformation(oldCard);
                setInfo();
            }
        }
    }
}
