/*
 * Handles a pointer press on one option in the card-picking panel. The press toggles the option's
 * highlight and adds or removes its card in the panel's shared cardList, moving cardNum the other
 * way. When no picks are left, further presses are ignored if more than one card is needed; if
 * only one is needed, the new press replaces the earlier pick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class selectCardPrefab : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Shown while this option is selected.
    /// </summary>
    public GameObject xuanzhongkuang;
    public bool bechosen;
    /// <summary>
    /// Set to the panel's cardList on each press, so changes here change the panel's picks.
    /// </summary>
    public List<cardInformation> tempList = new List<cardInformation>();

    public void OnPointerDown(PointerEventData eventData)
    {
        tempList = selectCardPanel.instance.cardList;
        clickCard();
    }

    public void clickCard()
    {
        if (bechosen)
        {
            xuanzhongkuang.SetActive(false);
            bechosen = false;
            for (int i = 0; i < tempList.Count; i++)
            {
                if (tempList[i] == gameObject.GetComponent<cardInBattleUI>().card)
                {
                    tempList.Remove(tempList[i]);
                }
            }
            selectCardPanel.instance.cardNum++;
        }
        else
        {
            // Example: with totalNum 3 and three cards picked, cardNum is 0, so a fourth press
            // does nothing until a card is deselected.
            if (selectCardPanel.instance.cardNum == 0 && selectCardPanel.instance.totalNum > 1)
            {
                return;
            }
            else
            {
                // The single pick is swapped. The earlier option's highlight is cleared, the list
                // is emptied and cardNum goes back to 1, so the pick below brings it to 0 again.
                if (selectCardPanel.instance.cardNum == 0 && selectCardPanel.instance.totalNum == 1)
                {
                    foreach (Transform c in selectCardPanel.instance.content)
                    {
                        if (c.GetComponent<cardInBattleUI>().card == tempList[0])
                        {
                            c.GetComponent<selectCardPrefab>().xuanzhongkuang.SetActive(false);
                            c.GetComponent<selectCardPrefab>().bechosen = false;
                        }
                    }
                    tempList.Clear();
                    selectCardPanel.instance.cardNum++;
                }
                xuanzhongkuang.SetActive(true);
                bechosen = true;
                tempList.Add(gameObject.GetComponent<cardInBattleUI>().card);
                selectCardPanel.instance.cardNum--;
            }
        }
    }
}
