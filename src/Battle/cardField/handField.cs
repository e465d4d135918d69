/*
 * Holds the hand's cards in cardList, lays them out centred in a scroll view, and animates them
 * into place. adjustPosition computes each card's target and records its current position. It then
 * sets canMove, so Update moves every card linearly from old to new. drawCard pulls random cards
 * from deckManager.drawDeck through addCard, which only spawns a card to the right. Callers must
 * therefore run adjustPosition afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class handField : MonoBehaviour
{
    public List<cardDrag> cardList = new List<cardDrag>();//手牌，存储handField下所有子物体

    private int spacing = 130;//卡牌各自的间距
    private int cardwidth = 135;//卡牌的宽度
    private int scrollViewWidth = 810;//scrollview的宽度
    [HideInInspector]
    public float yposition;

    [HideInInspector]
    public bool canMove=false;//做移动动画
    private float duration = 0.1f;//移动动画持续时间时间
    private float time0 = 0;
    public GameObject cardPrefab;

    public static handField instance;//本类的实例

    // Use this for initialization
    private void Awake()
    {
        instance = this;//赋值
    }
    void Start()
    {
        adjustPosition();//调整卡牌到合适的位置
    }

    // Update is called once per frame
    void Update()
    {
        if (canMove)
        {
            if (time0 <= duration)
            {
                
                for (int i = 0; i < cardList.Count; i++)
                {
                    
                    // Linear interpolation with time0 as elapsed seconds. time0 advances after
                    // positioning, so on the first frame the cards stay at their old positions.
                    cardList[i].targetPos.x = cardList[i].oxposition + (cardList[i].xposition - cardList[i].oxposition) * time0 / duration;
                    cardList[i].targetPos.y = cardList[i].oyposition + (cardList[i].yposition - cardList[i].oyposition) * time0 / duration;
                    cardList[i].mytransform.localPosition = cardList[i].targetPos;
                }
                time0 += Time.deltaTime;
            }
            else
            {
                for (int i = 0; i < cardList.Count; i++)
                {
                    cardList[i].targetPos.x = cardList[i].xposition;
                    cardList[i].targetPos.y = cardList[i].yposition;
                    cardList[i].mytransform.localPosition = cardList[i].targetPos;
                }
                time0 = 0;
                canMove = false;
            }
        }
        
    }

    public void adjustPosition()//调整卡牌在scrollview的占位位置（矫正）
    {
        int count = cardList.Count / 2;

        float startx = 0;
        int xspacing;
        // Cards keep a spacing of 130 while the row fits in 810; otherwise the spacing shrinks so
        // the row spans 810. Only seven or more cards reach the division, so it never divides by
        // zero. Example: 8 cards need 1045, so the spacing is (810-135)/7 = 96 by integer
        // division.
        if ((cardwidth + spacing * (cardList.Count - 1)) < scrollViewWidth)
        {
            xspacing = spacing;
        }
        else
        {
            xspacing = (scrollViewWidth - cardwidth) / (cardList.Count - 1);
        }
        // An even count shifts by half a step to stay centred. For example, 8 cards with count 4
        // and startx 48 run from -336 to 336, and 5 cards at 130 run from -260 to 260.
        if (cardList.Count % 2 == 0)
        {
            startx = xspacing / 2;
        }
        else
        {
            startx = 0;
        }
        for (int i=0;i< cardList.Count; i++)
        {
            cardList[i].index = i;
            cardList[i].mytransform.SetSiblingIndex(i);
            cardList[i].oxposition= cardList[i].mytransform.localPosition.x;
            cardList[i].oyposition = cardList[i].mytransform.localPosition.y;
            cardList[i].xposition = startx + xspacing * (i - count);
            cardList[i].yposition = yposition;
        }
        canMove = true;
    }

    // 抽牌
    public void drawCard(int num)
	{
        buffControl bC = heroIconUI.instance.heroIcon.GetComponent<buffControl>();//获取脚本
        for (int i=0;i< bC.buffAll.Count;i++)//遍历buff
		{
            // Any nodraw buff cancels the whole draw, including the re-layout at the end.
            if (bC.buffAll[i].type == "nodraw")
                return;
        }
        for (int i = 0; i < num; i++)
        {
            if (deckManager.drawDeck.Count==0)//抽取列表中为空
            {
                break;
            }
            else
			{
                int index = Random.Range(0, deckManager.drawDeck.Count);//产生随机整形数（0-卡牌数）
                addCard(deckManager.drawDeck[index]);//添加卡片
                deckManager.drawDeck.Remove(deckManager.drawDeck[index]);//抽卡区移除该卡
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterDrawCard();
            } 
        }
        adjustPosition();//调整卡牌
        discardStage.checkHandCardUsability();
    }

    //添加卡片
    public void addCard(cardInformation c)
    {
        GameObject card = GameObject.Instantiate(cardPrefab, this.transform);
        card.GetComponent<cardInBattleUI>().card= new cardInformation(c);//赋值
        card.GetComponent<cardInBattleUI>().createCardUI();
        // Integer 810/2+10 = 415, just past the right edge of the view, so the next adjustPosition
        // slides the card in from the right.
        card.transform.localPosition = new Vector3(scrollViewWidth / 2+10, 0,0);//调整卡牌初始位置
        cardList.Add(card.GetComponent<cardDrag>());
    }
}
