/*
 * Runs the hero portrait block of the battle screen. Every frame, Update rewrites the portrait,
 * the HP text and bar, attack and defence from hero.theHero. showBuff rebuilds the row of passive
 * and buff icons under buffpassiveList. Battle setup reaches it through the static instance, and
 * its heroIcon object carries the passiveControl and buffControl components that systemControl
 * calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class heroIconUI : MonoBehaviour {
    public  Image head;
    public Slider hpBar;
    public Text hpText;
    public Text atk;
    public Text def;
    public GameObject heroIcon;
    public GameObject buffPrefab;
    public GameObject passivePrefab;
    public Transform buffpassiveList;
    public static heroIconUI instance;
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        setInfo();
	}
    
    public void setInfo()
    {
        head.sprite = Resources.Load(hero.head, typeof(Sprite)) as Sprite;
        hpText.text = hero.theHero.currentHP.ToString() + "/" + hero.theHero.basicHP.ToString();
        // The shield is appended in cyan parentheses only when it is positive, for example
        // "40/50(8)".
        if(hero.theHero.shield > 0)
        {
            hpText.text = hpText.text + "<color=#00ffff>(" + hero.theHero.shield .ToString()+ ")</color>";
        }
        // The float casts prevent integer division: 30/60 gives 0.5 instead of 0.
        hpBar.value = (float)hero.theHero.currentHP/(float)hero.theHero.basicHP;
        atk.text = hero.theHero.currentATK.ToString();
        def.text = hero.theHero.currentDEF.ToString();
    }
    //显示Buff
    public void showBuff()
    {
        // Destroy takes effect at the end of the frame, so old icons disappear after the new ones
        // have been added.
        foreach (Transform t in buffpassiveList)
        {
            Destroy(t.gameObject);
        }
        for (int i = 0; i < passiveControl.instance.passiveList.Count; i++)
        {
            // Passives with an empty description get no icon.
            if (passiveControl.instance.passiveList[i].desc == "")
            {
                continue;
            }
            GameObject pi = Instantiate(passivePrefab, buffpassiveList);
            pi.GetComponent<passiveIconUI>().createIcon(passiveControl.instance.passiveList[i].picture, passiveControl.instance.passiveList[i].desc);
            // Location type 1 places the details panel beside the hero info panel, using the
            // x-based rule in the icon scripts.
            pi.GetComponent<passiveIconUI>().descriptionLocationType = 1;
        }
        // Buff icons follow the passive icons; buffs with a null picture are skipped.
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].picture == null)
            {
                continue;
            }
            GameObject buff = Instantiate(buffPrefab, buffpassiveList);
            buff.GetComponent<buffIconUI>().createIcon(buffControl.instance.buffAll[i]);
            buff.GetComponent<buffIconUI>().descriptionLocationType = 1;
        }
    }
}
