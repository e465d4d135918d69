/*
 * Shows one pet on the field and keeps its labels in step with its monsterClass. Start registers
 * passives from the pet's comma-separated passive IDs on the object's passivePControl, then builds
 * the buff, passive and skill icons. Update reapplies setInfo every frame so HP, shield, attack
 * and defence follow stat changes. showInfoPanel opens petControl's shared panel for this pet, and
 * skillCold updates cooldown labels. petControl.createPet sets index and theMonster before Start
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class petIconUI : MonoBehaviour
{
    public Image head;
    public Slider hpBar;
    public Text hpText;
    public Text atk;
    public Text def;

    [HideInInspector]
    public int index;
    public monsterClass theMonster;

    public GameObject buffPrefab;
    public GameObject passivePrefab;
    public Transform buffpassiveList;

    public GameObject skillPrefab;

    public Transform skillList;
    // Start is called before the first frame update
    void Start()
    {
        addPassive();
        showBuff();
        showSkill();
    }

    // Update is called once per frame
    void Update()
    {
        setInfo();
    }
    public void setInfo()
    {

        // The sprite is loaded by resource path on each call, and Update calls this every frame.
        head.sprite = Resources.Load(theMonster.image, typeof(Sprite)) as Sprite;
        hpText.text = theMonster.currentHP.ToString() + "/" + theMonster.basicHP.ToString();
        if(theMonster.shield>0)
        {
            // A positive shield is appended in cyan rich text. For example, 30 HP of 50 with
            // shield 10 shows "30/50(10)".
            hpText.text += "<color=#00ffff>(" + theMonster.shield.ToString() + ")</color>";
        }
        atk.text = theMonster.currentATK.ToString();
        def.text = theMonster.currentDEF.ToString();


        // The float cast keeps the division from truncating: 30 / 50 gives 0.6 instead of 0.
        hpBar.value = (float)theMonster.currentHP / theMonster.basicHP;
    }
    public void addPassive()
    {
        passivePControl p = gameObject.GetComponent<passivePControl>();

        var ps = theMonster.passiveList.Split(',');
        foreach (var pID in ps)
        {
            for (int i = 0; i < loadJson.allPassive.allMPassiveInformation.Count; i++)
            {
                if ( loadJson.allPassive.allMPassiveInformation[i].ID == pID)
                {
                    // A passive whose sameID is 1 is skipped if that entry is already in the list;
                    // other passives can be added more than once. IDs with no match are ignored.
                    if (loadJson.allPassive.allMPassiveInformation[i].sameID == 1 && p.passiveList.Contains(loadJson.allPassive.allMPassiveInformation[i]))
                    {
                        break;
                    }
                    p.passiveList.Add(loadJson.allPassive.allMPassiveInformation[i]);
                    break;
                }
            }
        }
    }
    public void showInfoPanel()
    {
        // Pauses game time while the panel is open. currentPet is set first because the panel's
        // setInfo and showBuff read it.
        Time.timeScale = 0;
        petControl.instance.currentPet = this;
        petControl.instance.petInfoPanel.GetComponent<petInfoUI>().setInfo();
        petControl.instance.petInfoPanel.GetComponent<petInfoUI>().showBuff();
        // Moving the panel to last sibling draws it above the other UI.
        petControl.instance.petInfoPanel.transform.SetAsLastSibling();
        petControl.instance.petInfoPanel.SetActive(true);
    }
    public void showBuff()
    {
        // Old icons are cleared before rebuilding. Destroy takes effect at the end of the frame.
        foreach (Transform item in buffpassiveList)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < gameObject.GetComponent<passivePControl>().passiveList.Count; i++)
        {
            // Passives with an empty description get no icon, and likewise buffs without a picture
            // below.
            if (gameObject.GetComponent<passivePControl>().passiveList[i].desc == "")
            {
                continue;
            }
            GameObject p = Instantiate(passivePrefab, buffpassiveList);
            p.GetComponent<passiveIconUI>().createIcon(gameObject.GetComponent<passivePControl>().passiveList[i].picture, gameObject.GetComponent<passivePControl>().passiveList[i].desc);
            p.GetComponent<passiveIconUI>().descriptionLocationType = 1;
        }
        for (int i = 0; i < gameObject.GetComponent<buffPControl>().buffAll.Count; i++)
        {
            if (gameObject.GetComponent<buffPControl>().buffAll[i].picture == null)
            {
                continue;
            }
            GameObject p = Instantiate(buffPrefab, buffpassiveList);
            p.GetComponent<buffIconUI>().createIcon(gameObject.GetComponent<buffPControl>().buffAll[i]);
            p.GetComponent<buffIconUI>().descriptionLocationType = 1;
        }
    }

    public void showSkill()
    {
        
        foreach (Transform item in skillList)
        {
            Destroy(item.gameObject);
        }
        for (int i = 0; i < theMonster.skillList.Count; i++)
        {
            GameObject p = Instantiate(skillPrefab, skillList);
            p.GetComponent<skillIconUI>().createIcon(theMonster.skillList[i]);
        }
    }
    public void skillCold(string id, int cd)
    {
        foreach (Transform item in skillList)
        {
            skillIconUI skill = item.gameObject.GetComponent<skillIconUI>();
            // Every icon with this id is updated. A cooldown above 0 shows the label; 0 or less
            // hides it.
            if (skill.id == id)
            {
                skill.cd = cd;
                skill.cold.text = cd.ToString();
                if (cd > 0)
                {
                    skill.cold.gameObject.SetActive(true);
                }
                else
                {
                    skill.cold.gameObject.SetActive(false);
                }
            }
        }
    }
}
