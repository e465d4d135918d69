/*
 * Fills the hero attribute panel from the static hero data. Each label gets a fixed caption
 * followed by the current value. Hit, dodge and crit also get a percent sign, and HP is shown as
 * current / base.
 */
using UnityEngine;
using UnityEngine.UI;

public class heroAttrUI : MonoBehaviour
{
    public Image head;
    public Text hp;
    public Text mp;
    public Text atk;
    public Text def;
    public Text hit;
    public Text dodge;
    public Text crit;
    public Text resist;//异常抵抗+
    public Text drawCardNum;
    public Text handCardNum;
    public Text turnHP;//回合回血
    public Text turnMP;//回合回能
    public Text cardHP;//治疗强度
    public Text thorny;//受击反伤
    public Text gold;
    public Text des;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setInfo()
    {
        // The portrait is loaded through Resources using the path in hero.head.
        head.sprite = Resources.Load(hero.head, typeof(Sprite)) as Sprite;
        hp.text = "生命: " + hero.theHero.currentHP + " / " + hero.theHero.basicHP;
        mp.text = "能量: " + hero.theHero.basicMP;
        atk.text = "攻击: " + hero.theHero.basicATK;
        def.text = "防御: " + hero.theHero.basicDEF;

        hit.text = "命中率: " + hero.theHero.basicHIT+"%";
        dodge.text = "闪避率: " + hero.theHero.basicDODGE + "%";
        crit.text = "暴击率: " + hero.theHero.basicCRIT + "%";

        resist.text = "异常抵抗: " + hero.theHero.basicResist;
        drawCardNum.text = "抽牌数: " + hero.theHero.basicDrawCardNum;
        handCardNum.text = "留牌数: " + hero.theHero.basicHandCardNum;
        turnHP.text = "回合回血: " + hero.theHero.basicTurnHP;
        turnMP.text = "回合回能: " + hero.theHero.basicTurnMP;
        cardHP.text = "治疗强度: " + hero.theHero.basicCardHP;
        thorny.text = "受击反伤: " + hero.theHero.basicThorny;

        gold.text = "金币: " + hero.gold;
        des.text = hero.des;
    }



}
