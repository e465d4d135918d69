using System.Collections;
using DG.Tweening;
using UnityEngine;

public class petStage : MonoBehaviour
{
    public static petIconUI currentPet;
    private static int attackWeight = 5;
    public static petStage instance;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void petTurnStart()
    {
        StartCoroutine(turnStart());
    }

    private IEnumerator turnStart()
    {
        turnHpPlus();
        yield return new WaitForSeconds(0.4f);
        bleeding();
        if (currentPet.theMonster.currentHP > 0) poison();
        yield return new WaitForSeconds(0.8f);

        if (currentPet != null)
        {
            currentPet.gameObject.GetComponent<passivePControl>().turnBegin();
            var stun = false;
            for (var i = 0; i < currentPet.gameObject.GetComponent<buffPControl>().buffAll.Count; i++)
            {
                if (currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].type != "stun") continue;
                stun = true;
                break;
            }

            if (stun)
                petTurnEnd();
            else
                petAction();
        }
    }

    public static void turnHpPlus()
    {
        var d = new damageUI();
        d.colorType = 2;
        var ph = currentPet.theMonster.currentTurnHP;
        if (ph == 0) return;
        var hi = currentPet.theMonster.currentHP;
        currentPet.theMonster.currentHP += ph;
        if (currentPet.theMonster.currentHP > currentPet.theMonster.basicHP)
            currentPet.theMonster.currentHP = currentPet.theMonster.basicHP;
        currentPet.gameObject.GetComponent<passivePControl>().changeHp(hi,
            currentPet.theMonster.currentHP,
            currentPet.theMonster.basicHP);
        d.position.Add(currentPet.gameObject.transform.localPosition +
                       currentPet.gameObject.transform.parent.localPosition);
        d.damage.Add(ph);
        d.type.Add(1);
        BattleUIcontrol.instance.damageUIList.Add(d);
    }

    public static void bleeding()
    {
        var bnum = 0;
        var ifB = false;
        for (var i = 0; i < currentPet.gameObject.GetComponent<buffPControl>().buffAll.Count; i++)
        {
            if (currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].type != "blood") continue;
            ifB = true;
            bnum = currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].attrValue;
            break;
        }

        if (ifB)
        {
            var d = new damageUI();
            var hm = 0;
            hm = currentPet.theMonster.currentHP;
            d.position.Add(currentPet.gameObject.transform.localPosition +
                           currentPet.gameObject.transform.parent.localPosition);
            d.damage.Add(bnum);
            d.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(d);
            if (currentPet.theMonster.shield <= bnum)
            {
                bnum -= currentPet.theMonster.shield;
                currentPet.theMonster.shield = 0;
                currentPet.theMonster.currentHP -= bnum;
                currentPet.gameObject.GetComponent<passivePControl>().changeHp(hm,
                    currentPet.theMonster.currentHP,
                    currentPet.theMonster.basicHP);
            }
            else
            {
                currentPet.theMonster.shield -= bnum;
            }

            if (currentPet.theMonster.currentHP <= 0) petControl.instance.petDie(currentPet.gameObject);
        }
    }

    public static void poison()
    {
        var pnum = 0;
        var ifP = false;
        for (var i = 0; i < currentPet.gameObject.GetComponent<buffPControl>().buffAll.Count; i++)
        {
            if (currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].type != "poison") continue;
            ifP = true;
            pnum = currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].attrValue;
            currentPet.gameObject.GetComponent<buffPControl>().buffAll[i].attrValue -= 1;
            break;
        }

        if (ifP)
        {
            var d = new damageUI();
            var hm = 0;
            hm = currentPet.theMonster.currentHP;
            d.position.Add(currentPet.gameObject.transform.localPosition +
                           currentPet.gameObject.transform.parent.localPosition);
            d.damage.Add(pnum);
            d.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(d);
            if (currentPet.theMonster.shield <= pnum)
            {
                pnum -= currentPet.theMonster.shield;
                currentPet.theMonster.shield = 0;
                currentPet.theMonster.currentHP -= pnum;
                currentPet.gameObject.GetComponent<passivePControl>().changeHp(hm,
                    currentPet.theMonster.currentHP,
                    currentPet.theMonster.basicHP);
            }
            else
            {
                currentPet.theMonster.shield -= pnum;
            }

            if (currentPet.theMonster.currentHP <= 0) petControl.instance.petDie(currentPet.gameObject);
        }
    }

    public static void petAction()
    {
        var p = currentPet.theMonster;
        var pPos = currentPet.gameObject.transform.localPosition +
                   currentPet.gameObject.transform.parent.localPosition;
        currentPet.gameObject.GetComponent<RectTransform>().DOShakeScale(0.1f, 1.0f, 0, 0f);
        var weight = attackWeight;
        var ifAttack = true;
        if (p.skillList.Count > 0) //技能list大于0
        {
            var sl = new System.Collections.Generic.List<mSkill>();
            for (var i = 0; i < p.skillList.Count; i++)
                if (p.skillList[i].cold2 == 0)
                {
                    weight += p.skillList[i].weight;
                    sl.Add(p.skillList[i]);
                }

            if (sl.Count > 0) //有可用技能
            {
                //排序------------------------------

                for (var i = sl.Count - 1; i > 0; i--)
                for (var j = 0; j < i; j++)
                    if (sl[sl.Count - 1 - j].weight < sl[sl.Count - 2 - j].weight)
                    {
                        var ss = new mSkill(sl[sl.Count - 2 - j]);
                        sl[sl.Count - 2 - j] = new mSkill(sl[sl.Count - 1 - j]);
                        sl[sl.Count - 1 - j] = new mSkill(ss);
                    }

                var rd = Random.Range(0, weight);


                if (rd < 5) //普攻
                {
                    ifAttack = true;
                }
                else //技能
                {
                    rd -= 5;
                    for (var i = 0; i < sl.Count; i++)
                        if (rd < sl[i].weight)
                        {
                            ifAttack = false;

                            BattleUIcontrol.instance.showMSkillName(pPos, sl[i].name);
                            var outStr = sl[i].effectList.Split(',');
                            foreach (var s in outStr)
                            {
                                petSkill.skillEffectExecute(s);
                                if (currentPet == null) return;
                            }

                            for (var j = 0; j < p.skillList.Count; j++)
                                if (sl[i].ID == p.skillList[j].ID)
                                {
                                    p.skillList[j].cold2 = p.skillList[j].cold;
                                    currentPet.skillCold(p.skillList[j].ID, p.skillList[j].cold);
                                    goto nextTurnP;
                                }

                            break;
                        }
                        else
                        {
                            rd -= sl[i].weight;
                        }
                }
            }
        }

        nextTurnP:

        if (ifAttack)
        {
            BattleUIcontrol.instance.showMSkillName(pPos, "普攻");
            petSkill.attack(currentPet, 1, 0, "particle/攻击伤害");
        }

        if (currentPet == null) return;


        petTurnEnd();
    }

    public static void petTurnEnd()
    {
        currentPet.gameObject.GetComponent<buffPControl>().buffDurationMinus();
        for (var i = 0; i < currentPet.theMonster.skillList.Count; i++)
            if (currentPet.theMonster.skillList[i].cold2 > 0)
            {
                currentPet.theMonster.skillList[i].cold2 -= 1;
                currentPet.skillCold(currentPet.theMonster.skillList[i].ID, currentPet.theMonster.skillList[i].cold2);
            }

        currentPet.gameObject.GetComponent<passivePControl>().turnEnd();
    }
}
