/*
 * Shows the detail panel for the monster in monsterInBattle.instance.currentMonster: its stats,
 * its skills, and icons for its passives and buffs. setInfo and showBuff each clear their list and
 * rebuild it from the current monster, so either can be called again after the monster changes.
 * toLeft and toRight step currentMonster through monsterIconList, wrapping at the ends, and
 * refresh both parts. The passive and buff data come from the passiveMControl and buffMControl
 * components on the monster's own object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class monsterInfoUI : MonoBehaviour
{
    public Image head;
    public Text mName, hp, atk, def, hit, dodge, crit, resist, turnHP, thorny;

    //技能
    public GameObject skillPrefab;
    public Transform skillList;

    //BUFF和被动
    public GameObject passivePrefab;
    public GameObject buffPrefab;
    public Transform buffpassiveList;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setInfo()
    {
        // Every stat text below reads from this monster's theMonster data.
        monsterClass m = monsterInBattle.instance.currentMonster.theMonster;
        head.sprite = Resources.Load(m.image, typeof(Sprite)) as Sprite;
        mName.text = m.name;
        // Shows current over basic HP, with any positive shield added in cyan brackets.
        hp.text = "生命: " + m.currentHP.ToString() + " / " + m.basicHP.ToString();
        if (m.shield > 0)
        {
            hp.text += "<color=#00ffff>(" + m.shield.ToString() + ")</color>";
        }

        atk.text = "攻击: " + m.currentATK.ToString();
        def.text = "防御: " + m.currentDEF.ToString();
        string s = "";

        s = m.currentHIT.ToString() + "%";
        // A stat is coloured cyan when it differs from its plain value, which is 100% for hit and
        // 0 for dodge, crit, resistance, regen and thorns; a 90% hit rate therefore shows in cyan.
        if(m.currentHIT != 100)
        {
            s = "<color=#00ffff>" + s + "</color>";
        }
        hit.text = "命中率: " + s;

        s = m.currentDODGE.ToString() + "%";
        if (m.currentDODGE != 0)
        {
            s = "<color=#00ffff>" + s + "</color>";
        }
        dodge.text = "闪避率: " + s;

        s = m.currentCRIT.ToString() + "%";
        if (m.currentCRIT != 0)
        {
            s = "<color=#00ffff>" + s + "</color>";
        }
        crit.text = "暴击率: " + s;

        s = m.currentResist.ToString();
        if (m.currentResist != 0)
        {
            s = "<color=#00ffff>" + s + "</color>";
        }
        resist.text = "异常抵抗: " + s;

        s = m.currentTurnHP.ToString();
        if (m.currentTurnHP != 0)
        {
            s = "<color=#00ffff>" + s + "</color>";
        }
        turnHP.text = "回合回血: " + s;

        s = m.currentThorny.ToString();
        if (m.currentThorny != 0)
        {
            s = "<color=#00ffff>" + s + "</color>";
        }
        thorny.text = "受击反伤: " + s;

        // Old skill rows are destroyed before new ones are made from the monster's skill list.
        foreach (Transform item in skillList)
        {
            Destroy(item.gameObject);
        }

        for (int i = 0; i < m.skillList.Count; i++)
        {
            mSkill ms = m.skillList[i];
            GameObject prefab = Instantiate(skillPrefab, skillList);
            // Skill rows reuse the prefab used for buff and passive rows, so the skill name goes
            // into its duration text.
            prefab.GetComponent<buffpassiveInfoPrefabUI>().icon.sprite = Resources.Load(ms.image, typeof(Sprite)) as Sprite;
            prefab.GetComponent<buffpassiveInfoPrefabUI>().duration.text = ms.name;
            // cold2 above zero adds a cooldown suffix, so cold2 3 gives （冷却3回合）; with cold2 at 0
            // only the name shows.
            if(ms.cold2 > 0)
            {
                prefab.GetComponent<buffpassiveInfoPrefabUI>().duration.text += "（冷却" + ms.cold2.ToString() + "回合）";
            }
            prefab.GetComponent<buffpassiveInfoPrefabUI>().des.text = ms.des;
        }
    }

    public void showBuff()
    {
        foreach (Transform item in buffpassiveList)
        {
            Destroy(item.gameObject);
        }

        for (int i = 0; i < monsterInBattle.instance.currentMonster.gameObject.GetComponent<passiveMControl>().passiveList.Count; i++)
        {
            // Passives with an empty description and buffs without a picture are skipped, as in
            // the hero panel.
            if (monsterInBattle.instance.currentMonster.gameObject.GetComponent<passiveMControl>().passiveList[i].desc == "")
            {
                continue;
            }
            GameObject g = Instantiate(passivePrefab, buffpassiveList);
            g.GetComponent<passiveIconUI>().createIcon(monsterInBattle.instance.currentMonster.gameObject.GetComponent<passiveMControl>().passiveList[i].picture, monsterInBattle.instance.currentMonster.gameObject.GetComponent<passiveMControl>().passiveList[i].desc);
            g.GetComponent<passiveIconUI>().descriptionLocationType = 2;
        }
        for (int i = 0; i < monsterInBattle.instance.currentMonster.gameObject.GetComponent<buffMControl>().buffAll.Count; i++)
        {
            if (monsterInBattle.instance.currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i].picture == null)
            {
                continue;
            }
            GameObject g = Instantiate(buffPrefab, buffpassiveList);
            g.GetComponent<buffIconUI>().createIcon(monsterInBattle.instance.currentMonster.gameObject.GetComponent<buffMControl>().buffAll[i]);
            g.GetComponent<buffIconUI>().descriptionLocationType = 2;
        }
    }

    public void closePanel()
    {

        // Restores normal game speed before hiding the panel.
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Finds the current monster's index, steps back one and wraps, so with three monsters index 0
    /// goes to 2. If the current monster is not in the list, index stays 0 and the last monster is
    /// chosen.
    /// </summary>
    public void toLeft()
    {
        int index = 0;
        for(int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
        {
            if(monsterInBattle.instance.monsterIconList[i] == monsterInBattle.instance.currentMonster)
            {
                index = i;
                break;
            }
        }

        index--;
        if(index < 0)
        {
            index = monsterInBattle.instance.monsterIconList.Count - 1;
        }

        // The list must be non-empty, since the chosen index is read from it.
        monsterInBattle.instance.currentMonster = monsterInBattle.instance.monsterIconList[index];
        setInfo();
        showBuff();
    }

    /// <summary>
    /// Runs the same search but steps forward, so with three monsters index 2 goes to 0; a monster
    /// that is not in the list leads to index 1.
    /// </summary>
    public void toRight()
    {
        int index = 0;
        for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
        {
            if (monsterInBattle.instance.monsterIconList[i] == monsterInBattle.instance.currentMonster)
            {
                index = i;
                break;
            }
        }

        index++;
        if (index == monsterInBattle.instance.monsterIconList.Count)
        {
            index = 0;
        }

        monsterInBattle.instance.currentMonster = monsterInBattle.instance.monsterIconList[index];
        setInfo();
        showBuff();
    }
}
