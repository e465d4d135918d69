/*
 * Rebuilds the deck view: it destroys every child under deck, then creates one showCardPrefab
 * instance per card in deckManager.deck and draws that card on it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class heroCardUI : MonoBehaviour
{
    public Transform deck;
    public GameObject showCardPrefab;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setDeck()
    {
        // The children are copied into a list first, so the Destroy calls do not run while the
        // transform's own child list is being iterated.
        List<Transform> transformList = new List<Transform>();
        foreach (Transform child in deck)
        {
            transformList.Add(child);
        }
        for (int i = 0; i < transformList.Count; i++)
        {
            Destroy(transformList[i].gameObject);
        }
        for (int i = 0; i < deckManager.deck.Count; i++)
        {
            // Each new instance is parented under deck and drawn after its card is assigned.
            GameObject card = Instantiate(showCardPrefab, deck);
            card.GetComponent<UIcard>().card = deckManager.deck[i];
            card.GetComponent<UIcard>().createCardUI();
        }
    }
}
