/*
 * Shows the hero's portrait and current stats from hero.theHero, plus icons for the hero's
 * passives and buffs. Because Update calls setInfo every frame, the stat texts follow changes
 * while the panel is active. showPassiveAndBuff runs only when called, and it clears the icon list
 * before refilling it from passiveControl and buffControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class heroInfoUI : MonoBehaviour
{
    public Image head;
    public Text hp, mp, atk, def, hit, dodge, crit, resist, turnHP, turnMP, cardHP, thorny;

    public GameObject passivePrefab;
    public GameObject buffPrefab;
    public Transform buffpassiveList;

    /// <summary>
    /// Assigned in Awake; the last instance to wake is the one other scripts reach.
    /// </summary>
    public static heroInfoUI instance;

    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        setInfo();
    }

    public void setInfo()
    {
        head.sprite = Resources.Load(hero.head, typeof(Sprite)) as Sprite;
        // Shows current over basic HP, for example 生命: 30 / 50.
        hp.text = "生命: " + hero.theHero.currentHP.ToString() + " / " + hero.theHero.basicHP.ToString();
        // Shield appears in cyan brackets only when above zero, so 30 HP with 5 shield reads 30 /
        // 50(5).
        if(hero.theHero.shield > 0)
        {
            hp.text += "<color=#00ffff>(" + hero.theHero.shield.ToString() + ")</color>";
        }

        mp.text = "能量: " + hero.theHero.currentMP.ToString();
        atk.text = "攻击: " + hero.theHero.currentATK.ToString();
        def.text = "防御: " + hero.theHero.currentDEF.ToString();
        hit.text = "命中率: " + hero.theHero.currentHIT.ToString() + "%";
        dodge.text = "闪避率: " + hero.theHero.currentDODGE.ToString() + "%";
        crit.text = "暴击率: " + hero.theHero.currentCRIT.ToString() + "%";
        resist.text = "异常抵抗: " + hero.theHero.currentResist.ToString();
        turnHP.text = "回合回血: " + hero.theHero.currentTurnHP.ToString();
        turnMP.text = "回合回能: " + hero.theHero.currentTurnMP.ToString();
        cardHP.text = "治疗强度: " + hero.theHero.currentCardHP.ToString();
        thorny.text = "受击反伤: " + hero.theHero.currentThorny.ToString();
    }

    public void showPassiveAndBuff()
    {
        foreach (Transform item in buffpassiveList)
        {
            Destroy(item.gameObject);
        }

        for (int i = 0; i < passiveControl.instance.passiveList.Count; i++)
        {
            // Passives with an empty description get no icon.
            if (passiveControl.instance.passiveList[i].desc == "")
            {
                continue;
            }
            GameObject g = Instantiate(passivePrefab, buffpassiveList);
            g.GetComponent<passiveIconUI>().createIcon(passiveControl.instance.passiveList[i].picture, passiveControl.instance.passiveList[i].desc);
            g.GetComponent<passiveIconUI>().descriptionLocationType = 2;
        }
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            // Buffs without a picture are skipped, so they never appear in the list.
            if (buffControl.instance.buffAll[i].picture == null)
            {
                continue;
            }
            GameObject g = Instantiate(buffPrefab, buffpassiveList);
            g.GetComponent<buffIconUI>().createIcon(buffControl.instance.buffAll[i]);
            g.GetComponent<buffIconUI>().descriptionLocationType = 2;
        }
        
    }

    public void closePanel()
    {

        // Restores normal game speed before hiding the panel.
        Time.timeScale = 1;
        this.gameObject.SetActive(false);
    }
}
