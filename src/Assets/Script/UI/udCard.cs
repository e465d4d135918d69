/*
 * Lets a card view in the upgrade or delete panel be picked with a click, handing its UIcard and
 * its own highlight object to UpDeleteUI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class udCard : MonoBehaviour, IPointerClickHandler, IPointerUpHandler, IPointerDownHandler
{
    public GameObject kuang;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void clickCard()
    {
        // The earlier highlight is hidden first so that only the newly chosen card stays marked.
        if (UpDeleteUI.instance.kuang != null)
        {
            UpDeleteUI.instance.kuang.SetActive(false);
        }
        UpDeleteUI.instance.currentCard = this.gameObject.GetComponent<UIcard>();
        UpDeleteUI.instance.kuang = kuang;
        UpDeleteUI.instance.kuang.SetActive(true);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        clickCard();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
       
    }
}
