/*
 * Rebuilds a panel that lists the static draw and discard piles from deckManager as card views,
 * with the count of each pile in its header.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class heroDeckUI : MonoBehaviour
{
    public Text textDraw;
    public Text textDrop;

    public Transform drawDeck;
    public Transform dropDeck;

    public GameObject showCardPrefab;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void setDeck()
    {
        // Children from both piles are collected before any Destroy call, so the loops never walk
        // a parent whose children are being removed.
        List<Transform> childList = new List<Transform>();
        foreach(Transform item in drawDeck)
        {
            childList.Add(item);
        }
        foreach(Transform item in dropDeck)
        {
            childList.Add(item);
        }
        for(int i = 0; i < childList.Count; i++)
        {
            Destroy(childList[i].gameObject);
        }

        for(int d = 0; d < deckManager.drawDeck.Count; d++)
        {
            // Each view is given the pile's own entry, not a copy of it.
            GameObject g = Instantiate(showCardPrefab, drawDeck);
            g.GetComponent<cardInBattleUI>().card = deckManager.drawDeck[d];
            g.GetComponent<cardInBattleUI>().createCardUI();
        }

        for(int d = 0; d <deckManager.dropDeck.Count; d++)
        {
            GameObject g = Instantiate(showCardPrefab, dropDeck);
            g.GetComponent<cardInBattleUI>().card = deckManager.dropDeck[d];
            g.GetComponent<cardInBattleUI>().createCardUI();
        }

        // A pile of five cards gives a header of 抽牌(5).
        textDraw.text = "抽牌(" + deckManager.drawDeck.Count.ToString() + ")";
        textDrop.text = "弃牌(" + deckManager.dropDeck.Count.ToString() + ")";
    }

    public void closePanel()
    {
        // Restores normal game speed before hiding the panel.
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }
}
