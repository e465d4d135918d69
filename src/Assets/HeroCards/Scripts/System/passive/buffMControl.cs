/*
 * Holds one monster's active buffs and applies their effects. addBuff looks IDs up in
 * loadJson.allBuff and screens each new buff by resist and sameID rules. It merges a buff with an
 * existing one that has the same attrID and buffclass, pushes stat changes through attrControl's
 * static fields, and grants any linked passives to the sibling passiveMControl. buffDurationMinus
 * and endBuff count buffs down and call removeBuff, which reverses the stat change and strips the
 * passives. addBleeding and addPoison keep a single stacking entry of their type. The adding,
 * ticking and ending methods finish by calling monsterIconUI.showBuff, so the same object needs
 * monsterIconUI and passiveMControl.
 */
using System.Collections.Generic;
using UnityEngine;

public class buffMControl : MonoBehaviour
{
    public List<buffInformation> buffAll = new List<buffInformation>();

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// param1 is a comma-separated list of buff IDs; IDs not in the table are dropped before any
    /// rule is applied.
    /// </summary>
    public void addBuff(string param1)
    {
        string[] s = param1.Split(',');//添加的buff
        List<buffInformation> temp = new List<buffInformation>();
        foreach (string c in s)
        {
            for (int i = 0; i < loadJson.allBuff.allBuffInformation.Count; i++)
            {
                if (loadJson.allBuff.allBuffInformation[i].ID == c)
                {
                    buffInformation temp2 = new buffInformation(loadJson.allBuff.allBuffInformation[i]);
                    temp.Add(temp2);
                    break;
                }
            }
        }
        for (int i = 0; i < temp.Count; i++)
        {
            // Each buffclass-1 buff uses up one point of currentResist and is skipped. With resist
            // 2 and three such buffs, the first two are blocked and the third applies.
            if (temp[i].buffclass == 1 && gameObject.GetComponent<monsterIconUI>().theMonster.currentResist > 0)//debuff 驱散抵抗
            {
                gameObject.GetComponent<monsterIconUI>().theMonster.currentResist--;
                continue;
            }
            // sameID 1 only resets the existing buff's duration to the new one. It skips the stat
            // change and passives below.
            if (temp[i].sameID == 1)//象征唯一性
            {
                bool o = false;
                for (int j = 0; j < buffAll.Count; j++)
                {
                    if (buffAll[j].ID == temp[i].ID)
                    {
                        buffAll[j].duration = temp[i].duration;
                        o = true;
                        break;
                    }
                }
                if (o)
                {
                    continue;
                }
            }
            // sameID 2 discards the buff entirely if one with the same ID is already present.
            if (temp[i].sameID == 2)//之前有过此buff则无法添加
            {
                bool o = false;
                for (int j = 0; j < buffAll.Count; j++)
                {
                    if (buffAll[j].ID == temp[i].ID)
                    {
                        o = true;
                        break;
                    }
                }
                if (o)
                {
                    continue;
                }
            }
            // Matching buffs merge. An existing value of 5 with 2 turns, plus a new 3 with 2
            // turns, becomes 8 with 4 turns. changeAttr receives only the new 3, so the monster's
            // stat grows by the increment.
            if (temp[i].attrID != "")
            {
                bool n = false;
                for (int j = 0; j < buffAll.Count; j++)
                {
                    if (buffAll[j].attrID == temp[i].attrID && buffAll[j].buffclass == temp[i].buffclass)
                    {
                        buffAll[j].attrValue += temp[i].attrValue;
                        buffAll[j].duration += temp[i].duration;//持续回合叠加
                        n = true;
                        break;
                    }
                }
                if (!n)
                {
                    buffAll.Add(temp[i]);
                }
                attrControl.isHero = false;
                attrControl.targetMonster = gameObject.GetComponent<monsterIconUI>().theMonster;
                attrControl.changeAttr(temp[i].attrID, temp[i].attrValue.ToString(), true);
            }
            else
            {
                buffAll.Add(temp[i]);
            }
            // Uses the same lookup and sameID-1 duplicate check as monsterIconUI.addPassive.
            if (temp[i].passive != "")//加被动
            {
                passiveMControl pnow = gameObject.GetComponent<passiveMControl>();
                string[] ps = temp[i].passive.Split(',');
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
        }
        gameObject.GetComponent<monsterIconUI>().showBuff();
    }

    /// <summary>
    /// Walks backwards because removeBuff deletes from buffAll during the loop. A duration of -1
    /// means the buff never expires. Expired buffs are reverted against
    /// monsterStage.currentMonster.
    /// </summary>
    public void buffDurationMinus()
    {
        for (int i = buffAll.Count - 1; i >= 0; i--)
        {
            if (buffAll[i].duration != -1)
            {
                buffAll[i].duration -= 1;
                if (buffAll[i].duration <= 0)
                {
                    removeBuff(buffAll[i], monsterStage.currentMonster);
                }
            }
        }
        gameObject.GetComponent<monsterIconUI>().showBuff();
    }

    /// <summary>
    /// Removes the buff, calls changeAttr with false to undo its stat change on m, then removes the
    /// first passive matching each listed ID. The guards test for null, not empty strings.
    /// </summary>
    public void removeBuff(buffInformation buff, monsterIconUI m)
    {
        buffAll.Remove(buff);
        if (buff.attrID != null)
        {
            attrControl.isHero = false;
            attrControl.targetMonster = m.theMonster;
            attrControl.changeAttr(buff.attrID, buff.attrValue.ToString(), false);
        }
        if (buff.passive != null)
        {
            passiveMControl pnow2 = m.gameObject.GetComponent<passiveMControl>();
            string[] f = buff.passive.Split(',');
            foreach (string c in f)
            {
                for (int j = 0; j < pnow2.passiveList.Count; j++)
                {
                    if (pnow2.passiveList[j].ID == c)
                    {
                        pnow2.passiveList.Remove(pnow2.passiveList[j]);//去除
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Buffs whose endType equals type lose one endTypeParam. A buff starting at 2 is removed on
    /// the second matching call, since removal needs exactly 0.
    /// </summary>
    public void endBuff(int type)
    {
        for (int i = buffAll.Count - 1; i >= 0; i--)
        {
            if (buffAll[i].endType == type)
            {
                buffAll[i].endTypeParam -= 1;
                if (buffAll[i].endTypeParam == 0)
                {
                    removeBuff(buffAll[i], gameObject.GetComponent<monsterIconUI>());
                }
            }
        }
        gameObject.GetComponent<monsterIconUI>().showBuff();
    }

    /// <summary>
    /// An unparsable s gives 0. An existing "blood" buff gains the value and 2 more turns.
    /// Otherwise the "blood" table entry is copied, or a default buffInformation is used if that
    /// entry is missing.
    /// </summary>
    public void addBleeding(string s)
    {
        int i;
        int.TryParse(s, out i);
        string b = "blood";
        bool o = false;
        for (int j = 0; j < buffAll.Count; j++)
        {
            if (buffAll[j].type == "blood")
            {
                buffAll[j].attrValue += i;
                buffAll[j].duration += 2;
                o = true;
                break;
            }
        }
        if (!o)
        {
            buffInformation temp = new buffInformation();
            for (int j = 0; j < loadJson.allBuff.allBuffInformation.Count; j++)
            {
                if (loadJson.allBuff.allBuffInformation[j].ID == b)
                {
                    temp = new buffInformation(loadJson.allBuff.allBuffInformation[j]);
                    break;
                }
            }
            temp.attrValue = i;
            buffAll.Add(temp);
        }
        gameObject.GetComponent<monsterIconUI>().showBuff();
    }

    /// <summary>
    /// Poison grows value and duration by the same amount, so 3/3 plus 2 becomes 5/5. A new poison
    /// entry starts with both set to the parsed number.
    /// </summary>
    public void addPoison(string s)
    {
        int i;
        int.TryParse(s, out i);
        string b = "poison";
        bool o = false;
        for (int j = 0; j < buffAll.Count; j++)
        {
            if (buffAll[j].type == "poison")
            {
                buffAll[j].attrValue += i;
                buffAll[j].duration += i;
                o = true;
                break;
            }
        }
        if (!o)
        {
            buffInformation temp = new buffInformation();
            for (int j = 0; j < loadJson.allBuff.allBuffInformation.Count; j++)
            {
                if (loadJson.allBuff.allBuffInformation[j].ID == b)
                {
                    temp = new buffInformation(loadJson.allBuff.allBuffInformation[j]);
                    break;
                }
            }
            temp.attrValue = i;
            temp.duration = i;
            buffAll.Add(temp);
        }
        gameObject.GetComponent<monsterIconUI>().showBuff();
    }

}
