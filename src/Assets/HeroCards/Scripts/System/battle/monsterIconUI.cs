/*
 * Drives one monster's icon in battle. Each frame it copies the monster's HP, shield, attack and
 * defense into the UI, and while the pointer is pressed it times the hold. A hold of 0.5 seconds
 * of scaled time freezes the game with Time.timeScale = 0 and opens the shared info panel for this
 * monster. A shorter release during the hero's turn moves the target marker here instead. showBuff
 * and showSkill rebuild child icons from the sibling passiveMControl and buffMControl and from
 * theMonster, and Start builds both lists once, so those must be ready before Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class monsterIconUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [HideInInspector]
    public int index;
    public Image head;
    public Slider hpBar;
    public Text hpText;
    public Text atk, def;
    public GameObject xzk;
    public monsterClass theMonster;
    public GameObject buffPrefab, passivePrefab;
    public Transform buffpassiveList;
    public GameObject skillPrefab;
    public Transform skillList;

    bool pointerDown = false;
    /// <summary>
    /// Seconds the pointer has been held, counted up in Update and reset to 0 on release or when
    /// the panel opens.
    /// </summary>
    float clarm;

    // Use this for initialization
    void Start ()
    {
        showBuff();
        showSkill();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (pointerDown)
        {
            // The count uses scaled time, so at 60 frames per second the panel opens after about
            // 30 frames of holding.
            if (clarm < 0.5)
            {
                clarm += Time.deltaTime;
            }
            else
            {
                // pointerDown is cleared below so one long press opens the panel only once.
                Time.timeScale = 0;
                monsterInBattle.instance.currentMonster = this;
                monsterInBattle.instance.monsterInfoPanel.GetComponent<monsterInfoUI>().setInfo();
                monsterInBattle.instance.monsterInfoPanel.GetComponent<monsterInfoUI>().showBuff();
                monsterInBattle.instance.monsterInfoPanel.transform.SetAsLastSibling();
                monsterInBattle.instance.monsterInfoPanel.SetActive(true);
                pointerDown = false;
                clarm = 0;
            }
        }
        // Runs every frame, pressed or not, so the icon follows stat changes made elsewhere
        // without explicit refresh calls.
        setInfo();
	}

    /// <summary>
    /// Each comma-separated ID takes the first matching entry in the loaded passive table. IDs with
    /// no match are ignored, and an entry with sameID 1 is not added again if the list already
    /// contains it.
    /// </summary>
    public void addPassive()
    {
        passiveMControl pnow = gameObject.GetComponent<passiveMControl>();
        string[] ps = theMonster.passiveList.Split(',');
        foreach (string pID in ps)
        {
            for (int j = 0; j < loadJson.allPassive.allMPassiveInformation.Count; j++)
            {
                if (loadJson.allPassive.allMPassiveInformation[j].ID == pID)
                {
                    if (loadJson.allPassive.allMPassiveInformation[j].sameID == 1 && pnow.passiveList.Contains(loadJson.allPassive.allMPassiveInformation[j]))
                    {
                        break;
                    }
                    pnow.passiveList.Add(loadJson.allPassive.allMPassiveInformation[j]);
                    break;
                }
            }
        }
    }

    public void setInfo()
    {
        head.sprite = Resources.Load(theMonster.image, typeof(Sprite)) as Sprite;
        hpText.text = theMonster.currentHP + "/" + theMonster.basicHP;
        if (theMonster.shield > 0)
        {
            // Shield is appended in cyan rich text, for example "30/120(15)".
            hpText.text += "<color=#00ffff>(" + theMonster.shield + ")</color>";
        }
        atk.text = theMonster.currentATK.ToString();
        def.text = theMonster.currentDEF.ToString();
        // The float casts avoid integer division, which would give 0 for any partial HP; 30 of 120
        // gives 0.25.
        hpBar.value = (float)theMonster.currentHP / (float)theMonster.basicHP;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Only presses whose pointerEnter object is tagged "monster" start the hold timer.
        if (eventData.pointerEnter.tag == "monster")
        {
            pointerDown = true;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.pointerEnter.tag == "monster")
        {
            // A quick tap during the hero's turn hides the xzk marker on the current target, which
            // must already be set, and shows this icon's marker.
            if (clarm < 0.5f && systemControl.instance.heroTurn)
            {
                monsterInBattle.instance.targetMonster.xzk.SetActive(false);
                monsterInBattle.instance.targetMonster = this;
                monsterInBattle.instance.targetMonster.xzk.SetActive(true);
            }
            pointerDown = false;
            clarm = 0;
        }
    }

    public void showBuff()
    {
        // Old icons are destroyed before rebuilding so repeated calls do not duplicate entries.
        foreach (Transform c in buffpassiveList)
        {
            Destroy(c.gameObject);
        }
        for (int i = 0; i < gameObject.GetComponent<passiveMControl>().passiveList.Count; i++)
        {
            // Passives with an empty description get no icon.
            if(gameObject.GetComponent<passiveMControl>().passiveList[i].desc == "")
            {
                continue;
            }
            GameObject temp = Instantiate(passivePrefab, buffpassiveList);
            temp.GetComponent<passiveIconUI>().createIcon(gameObject.GetComponent<passiveMControl>().passiveList[i].picture, gameObject.GetComponent<passiveMControl>().passiveList[i].desc);
            temp.GetComponent<passiveIconUI>().descriptionLocationType = 1;
        }
        for (int i = 0; i < gameObject.GetComponent<buffMControl>().buffAll.Count; i++)
        {
            // Buffs without a picture get no icon.
            if (gameObject.GetComponent<buffMControl>().buffAll[i].picture == null)
            {
                continue;
            }
            GameObject temp = Instantiate(buffPrefab, buffpassiveList);
            temp.GetComponent<buffIconUI>().createIcon(gameObject.GetComponent<buffMControl>().buffAll[i]);
            temp.GetComponent<buffIconUI>().descriptionLocationType = 1;
        }
    }

    public void showSkill()
    {
        foreach (Transform c in skillList)
        {
            Destroy(c.gameObject);
        }
        for (int i = 0; i < theMonster.skillList.Count; i++)
        {
            GameObject temp = Instantiate(skillPrefab, skillList);
            temp.GetComponent<skillIconUI>().createIcon(theMonster.skillList[i]);
        }
    }

    /// <summary>
    /// Updates only skill icons whose id matches, and shows the cooldown number only while cd is
    /// above 0.
    /// </summary>
    public void skillCold(string id, int cd)
    {
        foreach (Transform c in skillList)
        {
            skillIconUI temp = c.gameObject.GetComponent<skillIconUI>();
            if (temp.id == id)
            {
                temp.cd = cd;
                temp.cold.text = cd.ToString();
                if (cd > 0)
                {
                    temp.cold.gameObject.SetActive(true);
                }
                else
                {
                    temp.cold.gameObject.SetActive(false);
                }
            }
        }
    }


}
