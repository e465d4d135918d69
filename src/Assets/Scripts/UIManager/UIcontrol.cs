/*
 * Drives a menu scene whose bottom tab bar switches between three views: a card browser, a
 * gold/suit equipment browser, and a list of stored runs with a detail view. Tab and filter
 * callbacks store the chosen tab, profession and quality in private fields. They then rebuild the
 * matching scroll content by destroying its children and instantiating prefabs from loadJson's
 * static tables or history.storeList. The static instance lets each storeInShow row put its store
 * into st and then call showHistory, which draws stats, deck and equipment for that store.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIcontrol : MonoBehaviour
{
    //BottomBar
    public Toggle cardToggle;
    public Toggle p1Toggle;
    public Toggle allQualityToggle;
    public Toggle isUpToggle;
    public Toggle goldEquipToggle;
    public Toggle characterToggle;
    public GameObject professionToggleGroup;
    
    public GameObject cardUI;
    public GameObject equipUI;
    public GameObject hListUI;
    public GameObject historyUI;

    //Card
    public Transform cardContent;
    public Transform equipContent;
    public Transform suitContent;
    public Transform storeContent;
    public Transform cardContent2;
    public Transform equipContent2;

    public GameObject cardPrefab;
    public GameObject equipPrefab;
    public GameObject suitPrefab;
    public GameObject storePrefab;

    /// <summary>
    /// Replaced by storeInShow.OnPointerClick before showHistory reads it; this default instance is
    /// what showHistory would show if it ran before any row was clicked.
    /// </summary>
    public store st = new store();

    //History
    public GameObject characterPanel;
    public GameObject deckPanel;
    public GameObject equipmentPanel;
    public Text hp;
    public Text mp;
    public Text atk;
    public Text def;
    public Text dodge;
    public Text crit;
    public Text thorny;
    public Text cardHP;
    public Text turnHP;
    public Text turnMP;
    public Text drawCardNum;
    public Text resist;


    /// <summary>
    /// Remembers the open tab so switchProfessionToggle knows whether to rebuild cards, equipment
    /// or nothing.
    /// </summary>
    private string currentBottomToggle = "card";
    /// <summary>
    /// Compared against each card's and equipment entry's profession field when the lists are
    /// rebuilt.
    /// </summary>
    private int profession = 1;
    /// <summary>
    /// 0 means every quality in showCard; any other value must equal cardInformation.quality
    /// exactly.
    /// </summary>
    private int cardQuality = 0;
    private bool isUp = false;


    /// <summary>
    /// Set in Awake, so storeInShow rows can reach it only after this component has awoken; a
    /// second UIcontrol in the scene would overwrite it.
    /// </summary>
    public static UIcontrol instance;
    public AudioSource bgm;
    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Background music starts only when history.musicOn is true.
        if (history.musicOn == true)
        {
            bgm.Play();
        }

        cardToggle.isOn = true;

    }

    // Update is called once per frame
    void Update()
    {

    }

    //BottomBar//

    public void switchBottomToggle(string t)
    {
        // Stored before the branches so switchProfessionToggle, reached from these branches, sees
        // the new tab; an unrecognised string still changes the field but touches no panel.
        currentBottomToggle = t;
        if (t == "card")
        {
            professionToggleGroup.SetActive(true);
            cardUI.SetActive(true);
            equipUI.SetActive(false);
            hListUI.SetActive(false);
            historyUI.SetActive(false);
            // If p1Toggle is already on, setting it again raises no value-changed event, so
            // nothing here guarantees the card list is rebuilt.
            p1Toggle.isOn = true;
        }
        else if (t == "equip")
        {
            professionToggleGroup.SetActive(true);
            cardUI.SetActive(false);
            equipUI.SetActive(true);
            hListUI.SetActive(false);
            historyUI.SetActive(false);
            // Same toggle reset as the card tab, but followed by a direct call so the equipment
            // lists are rebuilt for profession 1 even when the toggle did not change.
            p1Toggle.isOn = true;
            switchProfessionToggle(1);
        }
        else if (t == "history")
        {
            // The history tab hides the profession filter and the detail panel, leaving only the
            // run list, which is rebuilt from history.storeList.
            professionToggleGroup.SetActive(false);
            cardUI.SetActive(false);
            equipUI.SetActive(false);
            hListUI.SetActive(true);
            historyUI.SetActive(false);
            showStoreList();
        }
    }


    public void switchProfessionToggle(int p)
    {
        profession = p;
        // On the history tab the profession is stored but no list is rebuilt.
        if (currentBottomToggle == "card")
        {
            // showCard runs with whatever cardQuality currently holds; setting this toggle does
            // not change the field within this method.
            allQualityToggle.isOn = true;
            showCard();
        }
        else if (currentBottomToggle == "equip")
        {
            showEquipment();
            // Set after the lists are rebuilt; the visible gold or suit viewport is chosen by
            // switchEquipQualityToggle, not here.
            goldEquipToggle.isOn = true;
        }
    }

    public void switchCardQualityToggle(int q)
    {
        cardQuality = q;
        showCard();
    }

    /// <summary>
    /// Activates the parent of each content transform (the scroll viewport), so true shows only the
    /// gold list and false only the suit list.
    /// </summary>
    public void switchEquipQualityToggle(bool b)
    {
        if (b == true)
        {
            equipContent.parent.gameObject.SetActive(true);
            suitContent.parent.gameObject.SetActive(false);
        }
        else
        {
            equipContent.parent.gameObject.SetActive(false);
            suitContent.parent.gameObject.SetActive(true);
        }
    }


    //Card//


    public void showCard()
    {
        // Builds a fresh filtered list each call from loadJson.allCard, so it must not run before
        // loadJson.loadjson has filled the table.
        List<cardInformation> cardList = new List<cardInformation>();
        // With isUpToggle off, only gold cards (quality 3) and cards whose up is non-empty are
        // shown; with it on, only cards whose up is empty. Example: quality filter 0, toggle off,
        // a quality-2 card with up "" is skipped, one with up set is kept.
        if (isUpToggle.isOn == false)
        {
            if (cardQuality == 0)
            {
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    cardInformation c = new cardInformation(loadJson.allCard.allCardInformation[i]);
                    if (c.profession == profession)
                    {
                        if (c.quality == 3 || c.up != "")
                        {
                            cardList.Add(c);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    cardInformation c = new cardInformation(loadJson.allCard.allCardInformation[i]);
                    if (c.profession == profession && c.quality == cardQuality)
                    {
                        // For the gold filter (3) up is ignored; for any other chosen quality only
                        // cards with a non-empty up pass.
                        if (cardQuality == 3)
                        {
                            cardList.Add(c);
                        }
                        else if (cardQuality != 3 && c.up != "")
                        {
                            cardList.Add(c);
                        }
                    }
                }
            }
        }
        else
        {
            if (cardQuality == 0)
            {
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    cardInformation c = new cardInformation(loadJson.allCard.allCardInformation[i]);
                    if (c.profession == profession && c.up == "")
                    {
                        cardList.Add(c);
                    }
                }
            }
            else
            {
                for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                {
                    cardInformation c = new cardInformation(loadJson.allCard.allCardInformation[i]);
                    if (c.profession == profession && c.quality == cardQuality && c.up == "")
                    {
                        cardList.Add(c);
                    }
                }
            }
        }



        // Children are collected before destroying because Destroy is deferred to the end of the
        // frame, so old and new card objects coexist until then.
        List<Transform> childs = new List<Transform>();
        foreach(Transform child in cardContent)
        {
            childs.Add(child);
        }
        for(int i = 0; i < childs.Count; i++)
        {
            Destroy(childs[i].gameObject);
        }

        for(int i = 0; i < cardList.Count; i++)
        {
            // The prefab must carry UIcard; card is assigned before createCardUI, which builds the
            // visuals from it.
            GameObject card = Instantiate(cardPrefab, cardContent);
            card.GetComponent<UIcard>().card = cardList[i];
            card.GetComponent<UIcard>().createCardUI();
        }
    }

    //Equip//
    public void showEquipment()
    {
        // Both gold and suit containers are cleared together because one profession switch
        // refreshes both lists.
        List<Transform> childs = new List<Transform>();
        foreach (Transform child in equipContent)
        {
            childs.Add(child);
        }
        foreach (Transform child in suitContent)
        {
            childs.Add(child);
        }
        for (int i = 0; i < childs.Count; i++)
        {
            Destroy(childs[i].gameObject);
        }

        List<equipmentInformation> list1 = new List<equipmentInformation>();
        List<equipmentInformation> list2 = new List<equipmentInformation>();
        for(int i=0;i< loadJson.allEquipment.allEquipmentInformation.Count; i++)
        {
            equipmentInformation e = loadJson.allEquipment.allEquipmentInformation[i];
            // Gold list: quality 3 of the current profession.
            if(e.profession == profession && e.quality == 3)
            {
                list1.Add(e);
            }
            // Suit list: only quality-4 entries whose attrID is exactly "10"; other quality-4
            // entries appear in neither list.
            if (e.profession == profession && e.quality == 4 && e.attrID=="10")
            {
                list2.Add(e);
            }
        }

        for(int i=0;i<list1.Count; i++)
        {
            GameObject equip = Instantiate(equipPrefab, equipContent);
            equip.GetComponent<goldEquipmentInShow>().equip = list1[i];
            equip.GetComponent<goldEquipmentInShow>().setInfo();
        }

        for (int i = 0; i < list2.Count; i++)
        {
            GameObject equip = Instantiate(suitPrefab, suitContent);
            equip.GetComponent<greenEquipmentInShow>().equip = list2[i];
            equip.GetComponent<greenEquipmentInShow>().setInfo();
        }
    }



    //HistoryList//
    public void showStoreList()
    {
        List<Transform> childs = new List<Transform>();
        foreach(Transform child in storeContent)
        {
            childs.Add(child);
        }
        for(int i = 0; i < childs.Count; i++)
        {
            Destroy(childs[i].gameObject);
        }

        // Rows appear in history.storeList order, one storeInShow per stored run.
        for(int i=0;i< history.storeList.Count; i++)
        {
            GameObject store=Instantiate(storePrefab, storeContent);
            store.GetComponent<storeInShow>().st= history.storeList[i];
            store.GetComponent<storeInShow>().setInfo();
        }
    }


    //History//
    public void showHistory(int type)
    {

        // Each label is a fixed Chinese caption followed by the stat value from st.
        hp.text = "生命：" + st.hp.ToString();
        mp.text = "能量：" + st.mp.ToString();
        atk.text = "攻击：" + st.atk.ToString();
        def.text = "防御：" + st.def.ToString();
        dodge.text = "闪避率：" + st.dodge.ToString();
        crit.text = "暴击率：" + st.crit.ToString();
        thorny.text = "受击反伤：" + st.thorny.ToString();
        cardHP.text = "治疗强度："+st.cardHP.ToString();
        turnHP.text = "回合回血："+st.turnHP.ToString();
        turnMP.text = "回合回能："+st.turnMP.ToString();
        drawCardNum.text = "抽牌数：" + st.drawCardNum.ToString();
        resist.text = "异常抵抗：" + st.resist.ToString();

        // Deck and equipment containers are both cleared and refilled on every call, whichever
        // panel type is requested.
        List<Transform> childs = new List<Transform>();
        foreach (Transform child in cardContent2)
        {
            childs.Add(child);
        }
        for (int i = 0; i < childs.Count; i++)
        {
            Destroy(childs[i].gameObject);
        }

        for (int i = 0; i < st.deck.Count; i++)
        {
            GameObject card = Instantiate(cardPrefab, cardContent2);
            card.GetComponent<UIcard>().card = st.deck[i];
            card.GetComponent<UIcard>().createCardUI();
        }

        // The same childs list is reused after Clear for the equipment container.
        childs.Clear();
        foreach (Transform child in equipContent2)
        {
            childs.Add(child);
        }
        for (int i = 0; i < childs.Count; i++)
        {
            Destroy(childs[i].gameObject);
        }

        for(int i = 0; i < st.equipment.Count; i++)
        {
            // Every stored equipment item uses the gold prefab, suit items included.
            GameObject equip = Instantiate(equipPrefab, equipContent2);
            equip.GetComponent<goldEquipmentInShow>().equip = st.equipment[i];
            equip.GetComponent<goldEquipmentInShow>().setInfo();
        }

        // 1 shows stats, 2 the deck, 3 the equipment; any other value rebuilds the content but
        // leaves panel visibility as it was.
        if (type == 1)
        {
            characterPanel.SetActive(true);
            deckPanel.SetActive(false);
            equipmentPanel.SetActive(false);
        }
        if (type == 2)
        {
            characterPanel.SetActive(false);
            deckPanel.SetActive(true);
            equipmentPanel.SetActive(false);
        }
        if (type == 3)
        {
            characterPanel.SetActive(false);
            deckPanel.SetActive(false);
            equipmentPanel.SetActive(true);
        }
    }

    public void back()
    {
        // Loads by scene name, so "mainMenu" must be in the build's scene list.
        UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
    }

    /// <summary>
    /// Returns from the detail view to the run list, rebuilding it from the current
    /// history.storeList.
    /// </summary>
    public void toHList()
    {
        hListUI.SetActive(true);
        historyUI.SetActive(false);
        showStoreList();
    }
}
