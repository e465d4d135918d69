/*
 * Draws one battle card into its UI texts and images, and keeps the description and energy label
 * current each frame while a card is assigned. createCardUI fills the name, quality colour,
 * picture and flavour text once. Update reruns showDamage and the energy formatting. showTips
 * passes the card to the shared info panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class cardInBattleUI : MonoBehaviour
{
    public Text cardName;//名称
    public Text cardDesc;//效果描述
    public  Text cardEnergy;//energy
    public Text cardWord;//文字描述
    public Image cardImage;//卡牌展示的图片
    public Image cardNameBg;//背景色

    public cardInformation card;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is drawn until a card is assigned; createCardUI and showDamage have no such
        // check.
        if (card == null)
            return;
        showDamage();
        // Positive energy gets a plus sign, so "2" shows as "+2"; "-X" is shown as is without
        // parsing.
        if (card.energy != "-X" && int.Parse(card.energy) > 0)
            cardEnergy.text = "+" + card.energy;
        else
            cardEnergy.text = card.energy;
    }

    //创建卡牌样式
    public void createCardUI()
    {
        cardName.text = card.name;//name

        // Quality 1 is white, 2 cyan and 3 yellow; any other value leaves the background colour
        // unchanged.
        if (card.quality == 1)
            cardNameBg.color = new Color32(255, 255, 255, 255);
        else if (card.quality == 2)
            cardNameBg.color = new Color32(86, 253, 246, 255);
        else if (card.quality == 3)
            cardNameBg.color = new Color32(251, 253, 86, 255);
        showDamage();


        if (card.energy!="-X"&&int.Parse(card.energy)>0)
        {
            cardEnergy.text = "+" + card.energy;//点数
        }
        else
        {
            cardEnergy.text = card.energy;//点数
        }
        
        // card.picture is a path under a Resources folder.
        cardImage.sprite= (Resources.Load(card.picture, typeof(Sprite))) as Sprite;//图片
        cardWord.text = card.word;//word
    }

    public void showDamage()
    {
        //正文替换参数
        string desc = card.desc;
        if (card.descParams != null)
        {
            // "{n}" gets base plus currentATK, "[n]" base plus currentCardHP; "3,5" with ATK 2
            // gives {0}=5, {1}=7.
            if (card.descParams.Contains(","))
            {
                string[] dPars = card.descParams.Split(',');
                int p = int.Parse(dPars[0]) + hero.theHero.currentATK;
                string p1 = p.ToString();
                p = int.Parse(dPars[1]) + hero.theHero.currentATK;
                string p2 = p.ToString();

                p = int.Parse(dPars[0]) + hero.theHero.currentCardHP;
                string p01 = p.ToString();
                p = int.Parse(dPars[1]) + hero.theHero.currentCardHP;
                string p02 = p.ToString();

                desc = desc.Replace("{0}", p1);
                desc = desc.Replace("{1}", p2);
                desc = desc.Replace("[0]", p01);
                desc = desc.Replace("[1]", p02);
            }
            else
            {
                int p;
                // If parsing fails p is 0, so the placeholders show only the hero's bonus.
                bool canChange = int.TryParse(card.descParams, out p);
                p += hero.theHero.currentATK;
                string p1 = p.ToString();
                canChange = int.TryParse(card.descParams, out p);
                p += hero.theHero.currentCardHP;
                string p01 = p.ToString();
                desc = desc.Replace("{0}", p1);
                desc = desc.Replace("[0]", p01);
            }
        }
        cardDesc.text = desc;
        
        
    }

    //点卡片显示卡牌信息
    public void showTips()
	{
        // The card goes to the singleton panel before setInfo refreshes it.
        cardInfoUI.instance.card.card= card;
        cardInfoUI.instance.oldCard = null;
        cardInfoUI.instance.setInfo();
	}
}
