/*
 * Fills a card's on-screen widgets from the assigned card data, including a quality-colored name
 * background, a description with its placeholders filled, and a signed energy label. createCardUI
 * does the whole fill and calls showDamage for the description, so card must be set before either
 * runs. showTips passes the same card to the shared cardTipsUI instance and clears its oldCard
 * before it refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIcard : MonoBehaviour
{
    public Text cardName;
    public Text cardDesc;
    public Text cardEnergy;
    public Text cardWord;
    public Image cardImage;
    public Image cardNameBg;
    public cardInformation card;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void createCardUI()
    {
        cardName.text = card.name;

        // Qualities other than 1, 2 or 3 leave the background color as it was.
        if (card.quality == 1)
        {
            cardNameBg.color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
        }
        else if (card.quality == 2)
        {
            cardNameBg.color = new Color32(0x56, 0xFD, 0xF6, 0xFF);
        }
        else if (card.quality == 3)
        {
            cardNameBg.color = new Color32(0xFB, 0xFD, 0x56, 0xFF);
        }


        showDamage();

        // "-X" is checked first because int.Parse would throw on it. Positive values get a leading
        // plus, so "3" shows as "+3"; zero and negative values show as stored.
        if (card.energy != "-X" && int.Parse(card.energy) > 0) {
            cardEnergy.text = "+" + card.energy;
        }
        else {
            cardEnergy.text = card.energy;
        }

        cardImage.sprite = Resources.Load<Sprite>(card.picture);

        cardWord.text = card.word;
    }

    public void showDamage()
    {
        string desc = card.desc;
        if (card.descParams != null)
        {
            // With a comma, only the first two split values are used, each filling both its {n}
            // and [n] placeholder. For example, "4,2" puts 4 in {0} and [0], and 2 in {1} and [1].
            if(card.descParams.Contains(","))
            {
                string[] dPars = card.descParams.Split(',');
                desc = desc.Replace("{0}", dPars[0]); desc = desc.Replace("{1}", dPars[1]);
                desc = desc.Replace("[0]", dPars[0]); desc = desc.Replace("[1]", dPars[1]);
            }

            else
            {
                desc = desc.Replace("{0}", card.descParams);desc = desc.Replace("[0]", card.descParams);
            }
        }
        
        cardDesc.text = desc;
    }

    public void showTips()
    {
        cardTipsUI.instance.card.card = card;
        cardTipsUI.instance.oldCard = null;
        cardTipsUI.instance.setInfo();
    }
}
