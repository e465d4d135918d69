/*
 * Keeps the buffs on a pet's game object and applies what they carry. addBuff turns
 * comma-separated buff IDs into entries from the loaded buff data, lets resist absorb some, merges
 * or skips repeats, applies attribute changes through attrControl and adds linked passives to this
 * object's passivePControl. removeBuff reverses those changes; it is reached from
 * buffDurationMinus when a duration runs out and from endBuff when an event count runs out.
 * addBleeding and addPoison stack onto a single bleed or poison entry, and each public method ends
 * by refreshing the buff display.
 */
using System.Collections.Generic;
using UnityEngine;

public class buffPControl : MonoBehaviour
{
    /// <summary>
    /// Active buffs. A duration of -1 marks a buff that buffDurationMinus never counts down.
    /// </summary>
    public List<buffInformation> buffAll = new List<buffInformation>();

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
      
    }

    /// <summary>
    /// param1 is a comma-separated list of buff IDs, and IDs with no loaded entry are skipped
    /// silently. Each found ID gets a new buffInformation built from the loaded template before any
    /// rule below is applied.
    /// </summary>
    public void addBuff(string param1)
    {
        string[] buffParam = param1.Split(',');
        List<buffInformation> tempBuffList = new List<buffInformation>();
        for (int i = 0; i < buffParam.Length; i++)
        {
            for (int j = 0; j < loadJson.allBuff.allBuffInformation.Count; j++)
            {
                if (loadJson.allBuff.allBuffInformation[j].ID == buffParam[i])
                {
                    buffInformation temp = new buffInformation(loadJson.allBuff.allBuffInformation[j]);
                    tempBuffList.Add(temp);
                    break;
                }
            }
        }
        for (int i = 0; i < tempBuffList.Count; i++)
        {
            // A buff of buffclass 1 is blocked by spending one point of the pet's currentResist;
            // once resist is 0 it is applied. With resist 2 and three such buffs in one call, the
            // first two are blocked and the third is applied.
            if (tempBuffList[i].buffclass == 1 && gameObject.GetComponent<petIconUI>().theMonster.currentResist > 0)
            {
                gameObject.GetComponent<petIconUI>().theMonster.currentResist -= 1;
            }
            else
            {
                // For sameID 1, an existing buff with the same ID has its duration set to the new
                // one (not added). The new buff is then dropped, including its attribute and
                // passives.
                if (tempBuffList[i].sameID == 1)
                {
                    bool flag = false;
                    for (int j = 0; j < buffAll.Count; j++)
                    {
                        if (buffAll[j].ID == tempBuffList[i].ID)
                        {
                            buffAll[j].duration = tempBuffList[i].duration;
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        continue;
                    }
                }
                // For sameID 2, an existing buff with the same ID causes the new one to be ignored
                // entirely.
                if (tempBuffList[i].sameID == 2)
                {
                    bool flag = false;
                    for (int j = 0; j < buffAll.Count; j++)
                    {
                        if (buffAll[j].ID == tempBuffList[i].ID)
                        {
                            flag = true;
                            break;
                        }
                    }
                    if (flag)
                    {
                        continue;
                    }
                }
                // A buff with an attribute merges into an existing buff of the same attrID and
                // buffclass, adding value and duration. Only the new buff's own attrValue is
                // applied, so the attribute grows by the increment. An existing +5 for 2 turns
                // plus a new +3 for 2 turns becomes one entry of +8 for 4 turns and applies +3.
                if (tempBuffList[i].attrID != "")
                {
                    bool repeat = false;
                    for (int j = 0; j < buffAll.Count; j++)
                    {
                        if (buffAll[j].attrID == tempBuffList[i].attrID && buffAll[j].buffclass == tempBuffList[i].buffclass)
                        {
                            buffAll[j].attrValue += tempBuffList[i].attrValue;
                            buffAll[j].duration += tempBuffList[i].duration;
                            repeat = true;
                            break;
                        }
                    }
                    if (!repeat)
                    {
                        buffAll.Add(tempBuffList[i]);
                    }
                    // attrControl's static target fields are set to this pet's monster, with
                    // isHero false, just before the change call.
                    attrControl.isHero = false;
                    attrControl.targetMonster = gameObject.GetComponent<petIconUI>().theMonster;
                    attrControl.changeAttr(tempBuffList[i].attrID, tempBuffList[i].attrValue.ToString(), true);
                }
                else
                {
                    buffAll.Add(tempBuffList[i]);
                }
                // Each listed passive ID is looked up in the loaded passive data, and that loaded
                // entry itself is added to passiveList. With sameID 1 it is added only if the list
                // does not already contain it; otherwise repeats are allowed, and removeBuff later
                // removes one match per ID.
                if (tempBuffList[i].passive != "")
                {

                    string[] passiveID = tempBuffList[i].passive.Split(',');
                    passivePControl passive = gameObject.GetComponent<passivePControl>();
                    for (int j = 0; j < passiveID.Length; j++)
                    {
                        for (int k = 0; k < loadJson.allPassive.allMPassiveInformation.Count; k++)
                        {
                            if (loadJson.allPassive.allMPassiveInformation[k].ID == passiveID[j])
                            {
                                if (loadJson.allPassive.allMPassiveInformation[k].sameID == 1)
                                {
                                    if (passive.passiveList.Contains(loadJson.allPassive.allMPassiveInformation[k]))
                                    {
                                        break;
                                    }
                                }

                                passive.passiveList.Add(loadJson.allPassive.allMPassiveInformation[k]);
                                break;
                            }
                        }
                    }
                }
            }
        }
        //显示buff
        gameObject.GetComponent<petIconUI>().showBuff();
    }

    /// <summary>
    /// Counts down every timed buff by one and removes those reaching 0 or less. Walks backward
    /// because removeBuff takes entries out of buffAll during the loop.
    /// </summary>
    public void buffDurationMinus()
    {
        for (int i = buffAll.Count - 1; i >= 0; i--)
        {
            if (buffAll[i].duration != -1)
            {
                buffAll[i].duration--;
                if (buffAll[i].duration <= 0)
                {
                    // The attribute and passives are reverted on petStage.currentPet rather than
                    // on this object's own petIconUI.
                    removeBuff(buffAll[i], petStage.currentPet);
                }
            }
        }
        //显示buff
        gameObject.GetComponent<petIconUI>().showBuff();
    }

    /// <summary>
    /// Removes the buff, then reverses its attribute using its full stored attrValue (the merged
    /// total). It also removes, for each listed passive ID, the first passive in m's
    /// passivePControl with that ID.
    /// </summary>
    public void removeBuff(buffInformation buff, petIconUI m)
    {

        buffAll.Remove(buff);
        //移除属性
        if (buff.attrID != null)
        {
            attrControl.isHero = false;
            attrControl.targetMonster = m.theMonster;
            attrControl.changeAttr(buff.attrID, buff.attrValue.ToString(), false);
        }
        //移除被动
        if (buff.passive != null)
        {
            string[] passiveID = buff.passive.Split(',');
            passivePControl passive = m.gameObject.GetComponent<passivePControl>();
            for (int i = 0; i < passiveID.Length; i++)
            {
                for (int j = 0; j < passive.passiveList.Count; j++)
                {
                    if (passive.passiveList[j].ID == passiveID[i])
                    {
                        passive.passiveList.Remove(passive.passiveList[j]);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// type matches a buff's endType: passivePControl passes 1 after a hero attack, 2 after a
    /// monster attack and 3 after a card use. Each matching event lowers endTypeParam, and the buff
    /// is removed exactly when it reaches 0, so a buff starting at 2 lasts two such events.
    /// </summary>
    public void endBuff(int type)
    {
        for (int i = buffAll.Count - 1; i >= 0; i--)
        {
            if (buffAll[i].endType == type)
            {
                buffAll[i].endTypeParam--;
                if (buffAll[i].endTypeParam == 0)
                {
                    removeBuff(buffAll[i], gameObject.GetComponent<petIconUI>());
                }
            }
        }

        //显示buff
        gameObject.GetComponent<petIconUI>().showBuff();
    }

    /// <summary>
    /// s is the bleed amount, and an unparsable string gives 0. An existing buff of type "blood"
    /// adds the amount to its value and gains 2 duration, so only one bleed entry is kept.
    /// </summary>
    public void addBleeding(string s)
    {
        int num = 0;
        int.TryParse(s, out num);
        //检查是否拥有已有撕裂buff
        string id = "blood";
        bool flag = false;
        for (int i = 0; i < buffAll.Count; i++)
        {
            if (buffAll[i].type == "blood")
            {
                buffAll[i].attrValue += num;
                buffAll[i].duration += 2;
                flag = true;
                break;
            }
        }

        // A new bleed takes its template from the loaded buff with ID "blood" and uses the parsed
        // amount as its value, keeping the template's duration.
        if (!flag)
        {
            buffInformation newbuff = new buffInformation();
            for (int i = 0; i < loadJson.allBuff.allBuffInformation.Count; i++)
            {
                if (loadJson.allBuff.allBuffInformation[i].ID == id)
                {
                    newbuff = new buffInformation(loadJson.allBuff.allBuffInformation[i]);
                    break;
                }
            }
            newbuff.attrValue = num;
            buffAll.Add(newbuff);
        }
        //显示buff
        gameObject.GetComponent<petIconUI>().showBuff();
    }

    /// <summary>
    /// Same stacking as addBleeding for type "poison", except the duration grows by the amount too.
    /// Existing poison 3 for 3 turns plus 2 gives 5 for 5 turns.
    /// </summary>
    public void addPoison(string s)
    {
        int num = 0;
        int.TryParse(s, out num);
        //检查是否拥有已有中毒buff
        string id = "poison";
        bool flag = false;
        for (int i = 0; i < buffAll.Count; i++)
        {
            if (buffAll[i].type == "poison")
            {
                buffAll[i].attrValue += num;
                buffAll[i].duration += num;
                flag = true;
                break;
            }
        }

        if (!flag)
        {
            buffInformation newbuff = new buffInformation();
            for (int i = 0; i < loadJson.allBuff.allBuffInformation.Count; i++)
            {
                if (loadJson.allBuff.allBuffInformation[i].ID == id)
                {
                    newbuff = new buffInformation(loadJson.allBuff.allBuffInformation[i]);
                    break;
                }
            }
            newbuff.attrValue = num;
            //中毒的持续时间和值相等
            newbuff.duration = num;
            buffAll.Add(newbuff);
        }
        //显示buff
        gameObject.GetComponent<petIconUI>().showBuff();
    }
}
