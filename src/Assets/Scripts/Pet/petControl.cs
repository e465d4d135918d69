/*
 * Builds pet templates from the loaded monster data, spawns pet icons from those templates into
 * four fixed slots, and runs their turns. Start fills petList by copying each monster record's
 * stats and resolving its comma-separated skill IDs. createPet copies a template into each free
 * slot. action runs each spawned pet's turn through petStage two seconds apart, then passes
 * control to the monster side. petDie takes a pet off the field only when its mDie flag was
 * already set; otherwise it just sets the flag. petInfoPanel and currentPet are shared with
 * petIconUI's info panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class petControl : MonoBehaviour
{
    public List<monsterClass> petList = new List<monsterClass>();
    public List<petIconUI> petIconList = new List<petIconUI>();
    public GameObject petPrefab;
    /// <summary>
    /// Slot positions, filled in Awake and indexed by petIconUI.index: slots 0 to 3 run left to
    /// right at x = -440, -220, 220 and 440, leaving the centre empty.
    /// </summary>
    public Vector3[] location = new Vector3[4];

    public GameObject petInfoPanel;
    public petIconUI currentPet;

    /// <summary>
    /// Assigned in Awake, so petIconUI and other scripts can reach it from Start onward.
    /// </summary>
    public static petControl instance;
    private void Awake()
    {
        location[0] = new Vector3(-440, 0, 0);
        location[1] = new Vector3(-220, 0, 0);
        location[2] = new Vector3(220, 0, 0);
        location[3] = new Vector3(440, 0, 0);

        instance = this;
    }

    void Start()
    {
        // Cleared so that only the five templates built below are in the list.
        petList.Clear();

        initializePet("fat");
        initializePet("thin");
        initializePet("girl");
        initializePet("wolf");
        initializePet("bear");


    }
    private void Update()
    {
    }
    public void initializePet(string id)
    {
        monsterClass pet = new monsterClass();
        monsterInformation m = new monsterInformation();
        // If no record matches the id, m stays a freshly constructed monsterInformation, and the
        // pet is built from its default field values.
        for (int i = 0; i < loadJson.allMonster.allMonsterInformation.Count; i++)
        {
            if (loadJson.allMonster.allMonsterInformation[i].ID == id)
            {
                m = loadJson.allMonster.allMonsterInformation[i];
                break;
            }
        }
        pet.ID = m.ID;
        pet.name = m.name;
        pet.type = m.type;
        pet.passiveList = m.passiveList;
        pet.image = m.image;

        //hp
        pet.basicHP = m.hp;
        // Every current stat starts equal to its basic value.
        pet.currentHP = pet.basicHP;
        //atk
        pet.basicATK = m.atk;
        pet.currentATK = pet.basicATK;
        //def
        pet.basicDEF = m.def;
        pet.currentDEF = pet.basicDEF;

        //hit
        pet.basicHIT = m.hit;
        pet.currentHIT = pet.basicHIT;
        //dodge
        pet.basicDODGE = m.dodge;
        pet.currentDODGE = pet.basicDODGE;
        //crit
        pet.basicCRIT = m.crit;
        pet.currentCRIT = pet.basicCRIT;
        //thorny
        pet.basicThorny = m.thorny;
        pet.currentThorny = pet.basicThorny;
        //turnHP
        pet.basicTurnHP = m.turnHP;
        pet.currentTurnHP = pet.basicTurnHP;

        //resist

        pet.basicResist = m.resist;
        pet.currentResist = pet.basicResist;



        // An empty skill string gives no skills. Otherwise each comma-separated ID is matched
        // against the skill data, the first matching record is copied in, and IDs with no match
        // are skipped.
        if (m.skillList != "")
        {
            var skillList = m.skillList.Split(',');
            foreach (string skill in skillList)
            {
                for (int i = 0; i < loadJson.allMonster.allmSkillInformation.Count; i++)
                {
                    mSkill s = new mSkill();
                    if (loadJson.allMonster.allmSkillInformation[i].ID == skill)
                    {
                        s.ID = loadJson.allMonster.allmSkillInformation[i].ID;
                        s.des = loadJson.allMonster.allmSkillInformation[i].des;
                        s.cold = loadJson.allMonster.allmSkillInformation[i].cold;
                        // cold2 is not copied from the data; it always starts at 0.
                        s.cold2 = 0;
                        s.weight = loadJson.allMonster.allmSkillInformation[i].weight;
                        s.effectList = loadJson.allMonster.allmSkillInformation[i].effectList;
                        s.name = loadJson.allMonster.allmSkillInformation[i].name;
                        s.image = loadJson.allMonster.allmSkillInformation[i].image;
                        pet.skillList.Add(s);
                        break;
                    }
                }
            }
        }
        
        

        petList.Add(pet);
    }
    public void petAction()
    {
        StartCoroutine(action());
    }
    IEnumerator action()
    {
        // Iterates over a snapshot, so changes to petIconList during the waits do not shift the
        // loop. A pet removed meanwhile still gets its turn called.
        List<petIconUI> temp = new List<petIconUI>(petIconList);
        

        for (int i = 0; i < temp.Count; i++)
        {
            
            petStage.currentPet = temp[i];
            petStage.instance.petTurnStart();

            // The wait also follows the last pet, so the monster side acts two seconds after the
            // final pet turn starts.
            yield return new WaitForSeconds(2f);
        }
        monsterInBattle.instance.monsterAction();
    }
    public void petDie(GameObject m)
    {
        // die runs on every call. The pet is removed only when mDie was already true; the first
        // call only sets the flag and returns.
        m.GetComponent<passivePControl>().die();
        if (m.GetComponent<passivePControl>().mDie == false)
        {
            m.GetComponent<passivePControl>().mDie = true;
            return;
        }
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().petDie();
        petIconList.Remove(m.GetComponent<petIconUI>());
        // Destruction is delayed half a second, while hiding every child CanvasRenderer makes the
        // icon vanish at once.
        Destroy(m, 0.5f);
        var temp = m.GetComponentsInChildren<Transform>();
        for (int i = 0; i < temp.Length; i++)
        {
            if (temp[i].gameObject.GetComponent<CanvasRenderer>() != null)
            {
                temp[i].gameObject.GetComponent<CanvasRenderer>().SetAlpha(0);
            }
        }
    }
    public void createPet(string id, int num, bool repeat)
    {
        monsterClass m = new monsterClass();
        // If no template has this id, m stays a new monsterClass.
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i].ID == id)
            {
                m = new monsterClass(petList[i]);
                break;
            }
        }
        if (repeat == false)
        {
            // Walks backwards because petDie can remove the entry being visited.
            for (int i = petIconList.Count - 1; i >= 0; i--)
            {
                if (petIconList[i].theMonster.ID == id)
                {
                    petDie(petIconList[i].gameObject);
                }
            }
        }
        // Fills free slots in order 0 to 3 until num pets are placed. Example: with slots 0 and 2
        // taken and num 2, pets go to slots 1 and 3. n is checked only after it increments, so num
        // 0 or below fills every free slot.
        int n = 0;
        for (int i = 0; i < 4; i++)
        {
            bool conflict = false;
            for (int j = 0; j < petIconList.Count; j++)
            {
                if (petIconList[j].index == i)
                {
                    conflict = true;
                    break;
                }
            }
            if (conflict)
            {
                continue;
            }
            GameObject p = Instantiate(petPrefab, transform);
            p.transform.localPosition = location[i];
            p.GetComponent<petIconUI>().index = i;
            // Each icon gets its own copy of the template, so battle changes never touch petList.
            p.GetComponent<petIconUI>().theMonster = new monsterClass(m);
            p.GetComponent<petIconUI>().setInfo();
            petIconList.Insert(i, p.GetComponent<petIconUI>());
            n++;
            if (n == num)
            {
                break;
            }
        }
    }
}
