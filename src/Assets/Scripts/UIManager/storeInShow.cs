/*
 * One row in the stored-runs list. UIcontrol.showStoreList assigns st and then calls setInfo,
 * which picks head sprite, name-strip colour and class name from profession 1–3, shows hp, atk and
 * def, and counts deck cards by quality and equipment by suit membership. Clicking the row hands
 * st to UIcontrol.instance and opens the detail view on its stats panel; the pointer up and down
 * handlers do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class storeInShow : MonoBehaviour,IPointerClickHandler,IPointerUpHandler,IPointerDownHandler
{
    public Image head;
    public Image namebg;
    public Text name;
    public Text hp;
    public Text atk;
    public Text def;
    public Text white;
    public Text blue;
    public Text gold;
    public Text item;
    public Text suit;
    public store st;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // st must be set before showHistory, which reads UIcontrol.instance.st to fill every
        // panel.
        UIcontrol.instance.st = st;
        UIcontrol.instance.hListUI.SetActive(false);
        UIcontrol.instance.historyUI.SetActive(true);
        // The toggle state is set to match; showHistory(1) itself selects the stats panel.
        UIcontrol.instance.characterToggle.isOn = true;
        UIcontrol.instance.showHistory(1);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void setInfo()
    {
        string url = "";
        // A profession outside 1–3 leaves url empty and keeps the name text and strip colour as
        // they were.
        if (st.profession == 1)
        {
            url = "head/1";
            namebg.color = new Color32(0xFF, 0x5F, 0x58, 0xFF);
            name.text = "狂战士";
        }
        else if (st.profession == 2)
        {
            url = "head/2";
            namebg.color = new Color32(0x58, 0xFF, 0x5D, 0xFF);
            name.text = "德鲁伊";
        }
        else if (st.profession == 3)
        {
            url = "head/3";
            namebg.color = new Color32(0x58, 0xCA, 0xFF, 0xFF);
            name.text = "圣骑士";
        }
        head.sprite = Resources.Load<Sprite>(url);

        hp.text = st.hp.ToString();
        atk.text = st.atk.ToString();
        def.text = st.def.ToString();

        // Deck qualities 1, 2 and 3 are counted separately and any other quality is not counted;
        // e.g. qualities 1, 1, 3, 4 give 2, 0, 1.
        int w, b, g;
        w = 0;b = 0;g = 0;
        for(int i=0;i< st.deck.Count; i++)
        {
            if (st.deck[i].quality == 1)
            {
                w++;
            }
            if (st.deck[i].quality == 2)
            {
                b++;
            }
            if (st.deck[i].quality == 3)
            {
                g++;
            }
        }
        white.text = w.ToString();
        blue.text = b.ToString();
        gold.text = g.ToString();

        // w and b are reused: an item with an empty suitID counts as plain, any other value as
        // suit; e.g. suitIDs "", "5", "" give 2 and 1.
        w = 0;b = 0;
        for (int i = 0; i < st.equipment.Count; i++)
        {
            if(st.equipment[i].suitID == "")
            {
                w++;
            }
            else
            {
                b++;
            }
        }
        item.text =w.ToString();
        suit.text =b.ToString();
        
    }

}
