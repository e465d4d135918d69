/*
 * Keeps the hero's active buffs in buffAll, reached through the static instance set in Awake.
 * addBuff copies templates from loadJson.allBuff, spends resist against buffclass 1 buffs, and
 * merges or skips repeats. It then applies the stat change through attrControl with isHero set
 * true and registers passives on passiveControl.instance. deleteBuff, buffDurationMinus and
 * endBuff all remove through removeBuff, which undoes the stat change with a negated call and
 * drops the passives. Bleeding and poison stack into one buff per type, storing damage in
 * attrValue without calling attrControl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class buffControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if another buffControl wakes later, it replaces this reference.
    /// </summary>
    public static buffControl instance;
    
    /// <summary>
    /// Each entry's attrValue is the total amount applied through attrControl for it, and
    /// removeBuff subtracts that total in one call.
    /// </summary>
    public List<buffInformation> buffAll = new List<buffInformation>();
    
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// param1 is a comma-separated list of buff IDs. Unknown IDs are dropped, and a repeated ID
    /// yields one copy per occurrence. Copies are handled in order, so the second one sees the
    /// first in buffAll.
    /// </summary>
    public void addBuff(string param1)
    {
        string[] param1Array = param1.Split(',');

        List<buffInformation> newBuffList = new List<buffInformation>();
        
        foreach (var singleParam in param1Array)
        {
            for (int i = 0; i < loadJson.allBuff.allBuffInformation.Count; i++)
            {
                if (loadJson.allBuff.allBuffInformation[i].ID == singleParam)
                {
                    buffInformation tempBuff = new buffInformation(loadJson.allBuff.allBuffInformation[i]);

                    newBuffList.Add(tempBuff);
                    break;
                }
            }
        }

        for (int i = 0; i < newBuffList.Count; i++)
        {
            //处理免疫
            if (newBuffList[i].buffclass == 1 && hero.theHero.currentResist > 0)
            {
                // One resist point blocks one buffclass 1 buff, which is then dropped entirely.
                hero.theHero.currentResist--;
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().resistMinus();
                continue;
            }
            
            //处理sameID
            if (newBuffList[i].sameID == 1)
            {
                bool mergeFlag = false;
                for (int j = 0; j < buffAll.Count; j++)
                {
                    if (buffAll[j].ID == newBuffList[i].ID)
                    {
                        // sameID 1 refreshes a buff: the existing duration is replaced, not
                        // extended, and the stat change and passives are not applied again.
                        buffAll[j].duration = newBuffList[i].duration;

                        mergeFlag = true;
                        break;
                    }
                }

                if (mergeFlag)
                {
                    continue;
                }
            }
            else if (newBuffList[i].sameID == 2)
            {
                // sameID 2 discards the new buff while a buff with its ID is active.
                bool samePassiveFlag = false;
                for (int j = 0; j < buffAll.Count; j++)
                {
                    if (buffAll[j].ID == newBuffList[i].ID)
                    {
                        samePassiveFlag = true;
                        break;
                    }                    
                }
                
                if (samePassiveFlag)
                {
                    continue;
                }
            }

            if (newBuffList[i].attrID != "")
            {
                bool mergeAttrFlag = false;
                for (int j = 0; j < buffAll.Count; j++)
                {
                    // Buffs with the same attrID and buffclass merge, adding values and durations:
                    // an attrID "30" buff of 5 for 2 turns plus one of 3 for 2 turns becomes a
                    // single entry of 8 for 4 turns.
                    if (buffAll[j].attrID == newBuffList[i].attrID && buffAll[j].buffclass == newBuffList[i].buffclass)
                    {
                        buffAll[j].attrValue += newBuffList[i].attrValue;
                        buffAll[j].duration += newBuffList[i].duration;

                        mergeAttrFlag = true;
                        break;
                    }                    
                }
                
                if (!mergeAttrFlag)
                {
                    buffAll.Add(newBuffList[i]);
                }
                
                attrControl.isHero = true;
                // The new amount is applied whether or not it merged, so the stored total matches
                // what has been added. isHero is set first because attrControl keeps that flag
                // between calls.
                attrControl.changeAttr(newBuffList[i].attrID, newBuffList[i].attrValue.ToString(), true);
            }
            else
            {
                buffAll.Add(newBuffList[i]);
            }

            // Runs for every buff that got past the checks above, merged ones included.
            if (newBuffList[i].passive != "")
            {
                passiveControl passiveObj = passiveControl.instance;

                string[] passiveSplit = newBuffList[i].passive.Split(',');
                foreach (string p in passiveSplit)
                {
                    for (int j = 0; j < loadJson.allPassive.allPassiveInformation.Count; j++)
                    {
                        if (loadJson.allPassive.allPassiveInformation[j].ID == p)
                        {
                            //处理sameID
                            if (loadJson.allPassive.allPassiveInformation[j].sameID == 1 && passiveObj.passiveList.Contains(loadJson.allPassive.allPassiveInformation[j]))
                            {
                                break;
                            }
                            // Passives with sameID 1 are added once. Others are added again on
                            // each call, and removeBuff takes off only one copy per ID.
                            passiveObj.passiveList.Add(loadJson.allPassive.allPassiveInformation[j]);
                            break;
                        }
                    }
                }
            }
        }
        heroIconUI.instance.showBuff();
    }
    
    //删除对应ID的buff
    public void deleteBuff(string param1)
    {
        string[] idArray = param1.Split(',');
        foreach (var id in idArray)
        {
            // Walks backwards because removeBuff shrinks buffAll; every buff carrying the ID is
            // removed.
            for (int i = this.buffAll.Count - 1; i >= 0; i--)
            {
                if (this.buffAll[i].ID == id)
                {
                    this.removeBuff(this.buffAll[i]);
                }
            }
        }
        heroIconUI.instance.showBuff();
    }

    public void buffDurationMinus()
    {
        for (int i = this.buffAll.Count - 1; i >= 0; i--)
        {
            // A duration of -1 never counts down. Other durations drop by one per call, and the
            // buff is removed at 0, so a duration of 1 goes on the next call.
            if (this.buffAll[i].duration != -1)
            {
                this.buffAll[i].duration--;
                if (this.buffAll[i].duration <= 0)
                {
                    this.removeBuff(this.buffAll[i]);
                }
            }
        }
        heroIconUI.instance.showBuff();
    }

    public void removeBuff(buffInformation buff)
    {
        buffAll.Remove(buff);

        if (buff.attrID != null)
        {
            // Applies the negated total with isHero true, so the change lands on the hero even if
            // a monster was the last target.
            attrControl.isHero = true;
            attrControl.changeAttr(buff.attrID, buff.attrValue.ToString(), false);
        }

        if (buff.passive != null)
        {
            passiveControl passiveObj = passiveControl.instance;

            string[] passiveSplit = buff.passive.Split(',');
            foreach (var p in passiveSplit)
            {
                for (int i = 0; i < passiveObj.passiveList.Count; i++)
                {
                    // Only the first passive with each ID is removed.
                    if ( passiveObj.passiveList[i].ID == p)
                    {
                        passiveObj.passiveList.Remove(passiveObj.passiveList[i]);
                        break;
                    }
                }
            }
        }

        // Runs after the list updates, so the passive handler sees the buff already gone.
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().buffEnd(buff);
    }

    public void endBuff(int type)
    {
        for (int i = this.buffAll.Count - 1; i >= 0; i--)
        {
            if (this.buffAll[i].endType == type)
            {
                // endTypeParam counts matching events, and the buff is removed when it reaches
                // exactly 0.
                this.buffAll[i].endTypeParam--;
                if (this.buffAll[i].endTypeParam == 0)
                {
                    this.removeBuff(this.buffAll[i]);
                }
            }
        }
        heroIconUI.instance.showBuff();
    }

    public void addBleeding(string s)
    {
        int damage;
        // Damage that fails to parse becomes 0.
        int.TryParse(s, out damage);
        
        string buffID = "blood";

        bool flag = false;
        for (int i = 0; i < buffAll.Count; i++)
        {
            // Matching is by type, while a new buff is looked up by ID. Stacking adds the damage
            // and extends the duration by 2.
            if (buffAll[i].type == "blood")
            {
                buffAll[i].attrValue += damage;
                buffAll[i].duration += 2;
                flag = true;
                break;
            }                    
        }

        if (!flag)
        {
            // If no template has the ID, this default object is the one added.
            buffInformation newBuff = new buffInformation();
            for (int i = 0; i < loadJson.allBuff.allBuffInformation.Count; i++)
            {
                if (loadJson.allBuff.allBuffInformation[i].ID == buffID)
                {
                    newBuff = new buffInformation(loadJson.allBuff.allBuffInformation[i]);
                    break;
                }
            }

            newBuff.attrValue = damage;
            buffAll.Add(newBuff);
        }

        // Needs a heroIconUI component on this same GameObject.
        gameObject.GetComponent<heroIconUI>().showBuff();
    }

    public void addPoison(string s)
    {
        int poisonDamage;
        int.TryParse(s, out poisonDamage);
        
        string buffID = "poison";

        bool flag = false;
        for (int i = 0; i < buffAll.Count; i++)
        {
            if (buffAll[i].type == "poison")
            {
                buffAll[i].attrValue += poisonDamage;
                // Poison duration grows with damage: 3 and then 2 gives attrValue 5 and duration
                // 5.
                buffAll[i].duration += poisonDamage;
                
                flag = true;
                break;
            }                    
        }

        if (!flag)
        {
            buffInformation newBuff = new buffInformation();
            for (int i = 0; i < loadJson.allBuff.allBuffInformation.Count; i++)
            {
                if (loadJson.allBuff.allBuffInformation[i].ID == buffID)
                {
                    newBuff = new buffInformation(loadJson.allBuff.allBuffInformation[i]);
                    break;
                }
            }

            newBuff.attrValue = poisonDamage;
            newBuff.duration = poisonDamage;
            buffAll.Add(newBuff);
        }

        gameObject.GetComponent<heroIconUI>().showBuff();
    }
}
