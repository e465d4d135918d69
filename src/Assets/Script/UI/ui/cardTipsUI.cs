/*
 * Shows a card's detail popup: the card itself, its tip texts, and a toggle that switches between
 * the card and its upgraded version. setInfo draws the card held by the UIcard. showUpCard swaps
 * that card for the upgraded one or for the stored oldCard copy and then redraws it through
 * setInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class cardTipsUI : MonoBehaviour
{
    public GameObject cardTipsPanel;
    public UIcard card;
    public Text tip;
    public GameObject description;
    public Toggle upToggle;
    /// <summary>
    /// Copy of the card shown before upgrading. showUpCard looks up its up field to find the
    /// upgraded card, and restores from it when the toggle is turned off.
    /// </summary>
    public cardInformation oldCard=new cardInformation();

    public static cardTipsUI instance;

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

    public void setInfo()
    {
        // Moving the panel to the last sibling draws it on top of its sibling UI.
        cardTipsPanel.transform.SetAsLastSibling();
        cardTipsPanel.gameObject.SetActive(true);
        card.createCardUI();

        tip.text = "";
        description.SetActive(true);
        if (card.card.up=="" && oldCard==null)
        {
            upToggle.gameObject.SetActive(false);
        }
        else
        {
            // When the shown card has an upgrade, the toggle appears switched off and the card is
            // copied into oldCard. When the card has no upgrade and oldCard is set, the toggle is
            // left as it is.
            if (card.card.up != "")
            {
                upToggle.gameObject.SetActive(true);
                upToggle.isOn = false;
                oldCard = new cardInformation(card.card);
            }
        }

        if(card.card.tips!="")
        {
            // Tip IDs are comma-separated. Each known ID becomes "ID  desc", with a blank line
            // between entries.
            string[] tipList = card.card.tips.Split(',');
            for (int i = 0; i < tipList.Length; i++)
            {
                string str = "";
                for (int j = 0; j < loadJson.allCard.allTips.Count; j++)
                {
                    if (loadJson.allCard.allTips[j].ID == tipList[i])
                    {
                        str = tipList[i] + "  " + loadJson.allCard.allTips[j].desc;
                        break;
                    }
                }
                tip.text += str;
                if (i < tipList.Length - 1)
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

    public void showUpCard()
    {
        if (upToggle.isOn)
        {
            // Searches every loaded card for the ID in oldCard.up and shows a new copy of the
            // first match. When no card matches, the display does not change.
            for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
            {
                cardInformation currentCard = new cardInformation(loadJson.allCard.allCardInformation[i]);
                if (currentCard.ID == oldCard.up)
                {
                    card.card = currentCard;
                    setInfo();
                    break;
                }
            }
        }
        else
        {
            if (oldCard != null)
            {
                card.card = new cardInformation(oldCard);
                setInfo();
            }
        }
    }
}
