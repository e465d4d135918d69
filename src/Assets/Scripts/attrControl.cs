/*
 * Applies stat changes to the hero or a chosen monster. The changes arrive as two parallel
 * comma-separated strings, one of numeric attribute codes and one of amounts. A caller sets the
 * static isHero flag first, and targetMonster too when isHero is false, then calls changeAttr;
 * both fields keep their values across calls. Most codes add the amount to one layer field (basic,
 * passive or temp, chosen by the code's last digit) and to the matching current field, with bounds
 * on some attributes. Code 28 changes only current energy, then notifies the hero's passive
 * handler and rechecks the hand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no instance state; every member is static, so all callers share one target selection.
/// </summary>
public class attrControl
{
    /// <summary>
    /// Selects the target for the HP, ATK, DEF, HIT, DODGE, CRIT, thorny, turn HP and resist codes:
    /// true sends them to hero.theHero, false to targetMonster. The MP, energy, card HP, turn MP,
    /// draw count and hand size codes always change the hero, whatever this says. It starts true
    /// and changeAttr never resets it, so once a caller sets it false it stays false until some
    /// caller sets it again.
    /// </summary>
    public static bool isHero = true;
    /// <summary>
    /// Read only when isHero is false and the code has a monster branch; it is dereferenced without
    /// a check, so it has to be assigned before such a call.
    /// </summary>
    public static monsterClass targetMonster;

    /// <summary>
    /// Reads id and value position by position: the amount at index i goes with the code at index
    /// i. Passing plus false negates every amount, which is how a caller undoes an earlier change.
    /// Example: id "30,40", value "5,3", plus false lowers basic and current ATK by 5 and basic and
    /// current DEF by 3. Codes that match no case are skipped without error.
    /// </summary>
    public static void changeAttr(string id, string value, bool plus)
    {
        // value must have at least as many entries as id. Extra values are ignored, and a shorter
        // list throws when the loop below indexes past its end.
        string[] idSplit = id.Split(',');
        string[] valueSplit = value.Split(',');
        
        // Every entry is parsed into these lists before any attribute is touched, so an exception
        // from a short value list leaves every field unchanged.
        List<int> idArray = new List<int>();
        List<int> valueArray = new List<int>();
        
        for (int i = 0; i < idSplit.Length; i++)
        {
            int tempID = 0;
            // A code that fails to parse becomes 0, which no case handles, so that entry does
            // nothing; an empty id string gives one such entry.
            int.TryParse(idSplit[i], out tempID);

            int tempValue = 0;
            // An amount that fails to parse becomes 0. The addition is then a no-op, though the
            // bounds checks in the chosen case still run.
            int.TryParse(valueSplit[i], out tempValue);

            idArray.Add(tempID);
            // The sign is applied here, once, so each case below is written as a plain addition
            // for both applying and undoing.
            if (plus)
            {
                valueArray.Add(tempValue);
            }
            else
            {
                valueArray.Add(-tempValue);
            }
        }
        
        // Entries are applied in list order, and a code repeated in id is applied once per
        // occurrence. Because bounds are enforced after each step, the order of entries can change
        // the final values.
        for (int i = 0; i < idArray.Count; i++)
        {
            int n = idArray[i];
            // Codes group by tens: the tens part picks the attribute and the last digit picks the
            // layer, 0 for basic, 1 for passive, 2 for temp. Every layered case moves the current
            // value by the same amount, so current tracks the sum of layer changes made here,
            // apart from clamping.
            switch (n)
            {
                // Basic HP: both the layer and current HP are floored at 1, so this method never
                // brings HP to 0.
                case 10:
                    if (isHero)
                    {
                        hero.theHero.basicHP += valueArray[i];
                        // The floor discards the excess, so a change followed by its negation need
                        // not restore the old value: basicHP 10 with -20 becomes 1, and a later
                        // +20 gives 21.
                        if (hero.theHero.basicHP < 1)
                            hero.theHero.basicHP = 1;
                        
                        // currentHP is shifted by the same amount rather than recomputed. Example:
                        // basicHP 30 and currentHP 12 with +5 become 35 and 17.
                        hero.theHero.currentHP += valueArray[i];
                        if (hero.theHero.currentHP < 1)
                            hero.theHero.currentHP = 1;
                    }
                    else
                    {
                        // Same rules, applied to targetMonster's fields.
                        targetMonster.basicHP += valueArray[i];
                        if (targetMonster.basicHP < 1)
                            targetMonster.basicHP = 1;
                        
                        targetMonster.currentHP += valueArray[i];
                        if (targetMonster.currentHP < 1)
                            targetMonster.currentHP = 1;
                    }

                    break;
                
                // Passive HP layer, with the same floor at 1 for the layer and for current HP.
                case 11:
                    if (isHero)
                    {
                        hero.theHero.passiveHP += valueArray[i];
                        if (hero.theHero.passiveHP < 1)
                            hero.theHero.passiveHP = 1;
                        
                        hero.theHero.currentHP += valueArray[i];
                        if (hero.theHero.currentHP < 1)
                            hero.theHero.currentHP = 1;
                    }
                    else
                    {
                        // Monster passive HP, same floor at 1.
                        targetMonster.passiveHP += valueArray[i];
                        if (targetMonster.passiveHP < 1)
                            targetMonster.passiveHP = 1;
                        
                        targetMonster.currentHP += valueArray[i];
                        if (targetMonster.currentHP < 1)
                            targetMonster.currentHP = 1;
                    }

                    break;
                
                // Temp HP layer. Because the layer is floored at 1, removing a temp bonus of 4
                // from a layer that holds 4 leaves 1, not 0.
                case 12:
                    if (isHero)
                    {
                        hero.theHero.tempHP += valueArray[i];
                        if (hero.theHero.tempHP < 1)
                            hero.theHero.tempHP = 1;
                        
                        hero.theHero.currentHP += valueArray[i];
                        if (hero.theHero.currentHP < 1)
                            hero.theHero.currentHP = 1;
                    }
                    else
                    {
                        // Monster temp HP, same floor at 1.
                        targetMonster.tempHP += valueArray[i];
                        if (targetMonster.tempHP < 1)
                            targetMonster.tempHP = 1;
                        
                        targetMonster.currentHP += valueArray[i];
                        if (targetMonster.currentHP < 1)
                            targetMonster.currentHP = 1;
                    }
                    
                    break;
                
                // The MP codes have no monster branch and ignore isHero. Both the layer and
                // current MP are floored at 0 rather than 1.
                case 20:
                    hero.theHero.basicMP += valueArray[i];
                    if (hero.theHero.basicMP < 0)
                        hero.theHero.basicMP = 0;
                        
                    // Example: currentMP 3 with -5 becomes 0, so a later +5 brings it to 5, not 3.
                    hero.theHero.currentMP += valueArray[i];
                    if (hero.theHero.currentMP < 0)
                        hero.theHero.currentMP = 0;

                    break;
                
                // Passive MP layer; same hero-only rule and floor at 0.
                case 21:
                    hero.theHero.passiveMP += valueArray[i];
                    if (hero.theHero.passiveMP < 0)
                        hero.theHero.passiveMP = 0;
                        
                    hero.theHero.currentMP += valueArray[i];
                    if (hero.theHero.currentMP < 0)
                        hero.theHero.currentMP = 0;
                    
                    break;
                
                // Code 28 changes only the current value and has no layer field, so nothing here
                // records the change for later reversal.
                case 28:
                    // The value before the change is kept so that changeEnergy receives both the
                    // old amount and the new amount, taken after the floor at 0.
                    int preMP = hero.theHero.currentMP;
                    
                    hero.theHero.currentMP += valueArray[i];
                    if (hero.theHero.currentMP < 0)
                        hero.theHero.currentMP = 0;
                    
                    // Runs after the floor so the passive handler sees the value actually stored.
                    // It needs heroIconUI.instance and a passiveControl component on its heroIcon.
                    heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeEnergy(preMP, hero.theHero.currentMP);
                    
                    //检查是否有卡片无法激活
                    discardStage.checkHandCardUsability();
                break;
                
                // ATK has no bounds in either direction, so the layers and the current value can
                // go negative.
                case 30:
                    if (isHero) 
                    {
                        hero.theHero.basicATK += valueArray[i];
                        hero.theHero.currentATK += valueArray[i];
                    }
                    else
                    {
                        // Monster basic ATK, unbounded.
                        targetMonster.basicATK += valueArray[i];
                        targetMonster.currentATK += valueArray[i];
                    }
                    break;
                
                // Passive ATK; same unbounded addition as basic.
                case 31:
                    if (isHero) 
                    {
                        hero.theHero.passiveATK += valueArray[i];
                        hero.theHero.currentATK += valueArray[i];
                    }
                    else
                    {
                        targetMonster.passiveATK += valueArray[i];
                        targetMonster.currentATK += valueArray[i];
                    }
                    
                    break;
                
                // Temp ATK; same unbounded addition, so removing a temp bonus subtracts exactly
                // what was added.
                case 32:
                    if (isHero) 
                    {
                        hero.theHero.tempATK += valueArray[i];
                        hero.theHero.currentATK += valueArray[i];
                    }
                    else
                    {
                        targetMonster.tempATK += valueArray[i];
                        targetMonster.currentATK += valueArray[i];
                    }
                    break;
                
                // The DEF layers follow the ATK pattern, with no bounds.
                case 40:
                    if (isHero) 
                    {
                        hero.theHero.basicDEF += valueArray[i];
                        hero.theHero.currentDEF += valueArray[i];
                    }
                    else
                    {
                        targetMonster.basicDEF += valueArray[i];
                        targetMonster.currentDEF += valueArray[i];
                    }
                    break;
                
                // Passive DEF, unbounded.
                case 41:
                    if (isHero) 
                    {
                        hero.theHero.passiveDEF += valueArray[i];
                        hero.theHero.currentDEF += valueArray[i];
                    }
                    else
                    {
                        targetMonster.passiveDEF += valueArray[i];
                        targetMonster.currentDEF += valueArray[i];
                    }
                    
                    break;
                
                // Temp DEF, unbounded.
                case 42:
                    if (isHero) 
                    {
                        hero.theHero.tempDEF += valueArray[i];
                        hero.theHero.currentDEF += valueArray[i];
                    }
                    else
                    {
                        targetMonster.tempDEF += valueArray[i];
                        targetMonster.currentDEF += valueArray[i];
                    }
                    break;
                
                // HIT, DODGE and CRIT layers and their current values are each kept within 0 to
                // 100 after every change.
                case 50:
                    if (isHero) 
                    {
                        hero.theHero.basicHIT += valueArray[i];
                        // The two checks are exclusive, since no int is both above 100 and below
                        // 0, so their order does not matter.
                        if (hero.theHero.basicHIT > 100)
                            hero.theHero.basicHIT = 100;
                        if (hero.theHero.basicHIT < 0)
                            hero.theHero.basicHIT = 0;
                        
                        // The layer and current are clamped separately, so their gap can close.
                        // Example: basicHIT 95 and currentHIT 98 with +10 both become 100, and a
                        // later -10 leaves 90 and 90.
                        hero.theHero.currentHIT += valueArray[i];
                        if (hero.theHero.currentHIT > 100)
                            hero.theHero.currentHIT = 100;
                        if (hero.theHero.currentHIT < 0)
                            hero.theHero.currentHIT = 0;
                    }
                    else
                    {
                        // Monster basic HIT, same 0 to 100 bounds on the layer and on current.
                        targetMonster.basicHIT += valueArray[i];
                        if (targetMonster.basicHIT > 100)
                            targetMonster.basicHIT = 100;
                        if (targetMonster.basicHIT < 0)
                            targetMonster.basicHIT = 0;
                        
                        targetMonster.currentHIT += valueArray[i];
                        if (targetMonster.currentHIT > 100)
                            targetMonster.currentHIT = 100;
                        if (targetMonster.currentHIT < 0)
                            targetMonster.currentHIT = 0;
                    }
                    break;
                
                // Passive HIT, same bounds.
                case 51:
                    if (isHero) 
                    {
                        hero.theHero.passiveHIT += valueArray[i];
                        if (hero.theHero.passiveHIT > 100)
                            hero.theHero.passiveHIT = 100;
                        if (hero.theHero.passiveHIT < 0)
                            hero.theHero.passiveHIT = 0;
                        
                        hero.theHero.currentHIT += valueArray[i];
                        if (hero.theHero.currentHIT > 100)
                            hero.theHero.currentHIT = 100;
                        if (hero.theHero.currentHIT < 0)
                            hero.theHero.currentHIT = 0;
                    }
                    else
                    {
                        targetMonster.passiveHIT += valueArray[i];
                        if (targetMonster.passiveHIT > 100)
                            targetMonster.passiveHIT = 100;
                        if (targetMonster.passiveHIT < 0)
                            targetMonster.passiveHIT = 0;
                        
                        targetMonster.currentHIT += valueArray[i];
                        if (targetMonster.currentHIT > 100)
                            targetMonster.currentHIT = 100;
                        if (targetMonster.currentHIT < 0)
                            targetMonster.currentHIT = 0;
                    }
                    
                    break;
                
                // Temp HIT, same bounds.
                case 52:
                    if (isHero) 
                    {
                        hero.theHero.tempHIT += valueArray[i];
                        if (hero.theHero.tempHIT > 100)
                            hero.theHero.tempHIT = 100;
                        if (hero.theHero.tempHIT < 0)
                            hero.theHero.tempHIT = 0;
                        
                        hero.theHero.currentHIT += valueArray[i];
                        if (hero.theHero.currentHIT > 100)
                            hero.theHero.currentHIT = 100;
                        if (hero.theHero.currentHIT < 0)
                            hero.theHero.currentHIT = 0;
                    }
                    else
                    {
                        targetMonster.tempHIT += valueArray[i];
                        if (targetMonster.tempHIT > 100)
                            targetMonster.tempHIT = 100;
                        if (targetMonster.tempHIT < 0)
                            targetMonster.tempHIT = 0;
                        
                        targetMonster.currentHIT += valueArray[i];
                        if (targetMonster.currentHIT > 100)
                            targetMonster.currentHIT = 100;
                        if (targetMonster.currentHIT < 0)
                            targetMonster.currentHIT = 0;
                    }
                    break;
                
                // Basic DODGE, with the same 0 to 100 bounds applied separately to the layer and
                // to current.
                case 60:
                    if (isHero) 
                    {
                        hero.theHero.basicDODGE += valueArray[i];
                        if (hero.theHero.basicDODGE > 100)
                            hero.theHero.basicDODGE = 100;
                        if (hero.theHero.basicDODGE < 0)
                            hero.theHero.basicDODGE = 0;
                        
                        hero.theHero.currentDODGE += valueArray[i];
                        if (hero.theHero.currentDODGE > 100)
                            hero.theHero.currentDODGE = 100;
                        if (hero.theHero.currentDODGE < 0)
                            hero.theHero.currentDODGE = 0;
                    }
                    else
                    {
                        // Monster basic DODGE, same bounds.
                        targetMonster.basicDODGE += valueArray[i];
                        if (targetMonster.basicDODGE > 100)
                            targetMonster.basicDODGE = 100;
                        if (targetMonster.basicDODGE < 0)
                            targetMonster.basicDODGE = 0;
                        
                        targetMonster.currentDODGE += valueArray[i];
                        if (targetMonster.currentDODGE > 100)
                            targetMonster.currentDODGE = 100;
                        if (targetMonster.currentDODGE < 0)
                            targetMonster.currentDODGE = 0;
                    }

                    break;
                
                // Passive DODGE, same bounds.
                case 61:
                    if (isHero) 
                    {
                        hero.theHero.passiveDODGE += valueArray[i];
                        if (hero.theHero.passiveDODGE > 100)
                            hero.theHero.passiveDODGE = 100;
                        if (hero.theHero.passiveDODGE < 0)
                            hero.theHero.passiveDODGE = 0;
                        
                        hero.theHero.currentDODGE += valueArray[i];
                        if (hero.theHero.currentDODGE > 100)
                            hero.theHero.currentDODGE = 100;
                        if (hero.theHero.currentDODGE < 0)
                            hero.theHero.currentDODGE = 0;
                    }
                    else
                    {
                        targetMonster.passiveDODGE += valueArray[i];
                        if (targetMonster.passiveDODGE > 100)
                            targetMonster.passiveDODGE = 100;
                        if (targetMonster.passiveDODGE < 0)
                            targetMonster.passiveDODGE = 0;
                        
                        targetMonster.currentDODGE += valueArray[i];
                        if (targetMonster.currentDODGE > 100)
                            targetMonster.currentDODGE = 100;
                        if (targetMonster.currentDODGE < 0)
                            targetMonster.currentDODGE = 0;
                    }

                    break;
                
                // Temp DODGE, same bounds.
                case 62:
                    if (isHero) 
                    {
                        hero.theHero.tempDODGE += valueArray[i];
                        if (hero.theHero.tempDODGE > 100)
                            hero.theHero.tempDODGE = 100;
                        if (hero.theHero.tempDODGE < 0)
                            hero.theHero.tempDODGE = 0;
                        
                        hero.theHero.currentDODGE += valueArray[i];
                        if (hero.theHero.currentDODGE > 100)
                            hero.theHero.currentDODGE = 100;
                        if (hero.theHero.currentDODGE < 0)
                            hero.theHero.currentDODGE = 0;
                    }
                    else
                    {
                        targetMonster.tempDODGE += valueArray[i];
                        if (targetMonster.tempDODGE > 100)
                            targetMonster.tempDODGE = 100;
                        if (targetMonster.tempDODGE < 0)
                            targetMonster.tempDODGE = 0;
                        
                        targetMonster.currentDODGE += valueArray[i];
                        if (targetMonster.currentDODGE > 100)
                            targetMonster.currentDODGE = 100;
                        if (targetMonster.currentDODGE < 0)
                            targetMonster.currentDODGE = 0;
                    }

                    break;
                
                // Basic CRIT, with the same 0 to 100 bounds applied separately to the layer and to
                // current.
                case 70:
                    if (isHero) 
                    {
                        hero.theHero.basicCRIT += valueArray[i];
                        if (hero.theHero.basicCRIT > 100)
                            hero.theHero.basicCRIT = 100;
                        if (hero.theHero.basicCRIT < 0)
                            hero.theHero.basicCRIT = 0;
                        
                        hero.theHero.currentCRIT += valueArray[i];
                        if (hero.theHero.currentCRIT > 100)
                            hero.theHero.currentCRIT = 100;
                        if (hero.theHero.currentCRIT < 0)
                            hero.theHero.currentCRIT = 0;
                    }
                    else
                    {
                        // Monster basic CRIT, same bounds.
                        targetMonster.basicCRIT += valueArray[i];
                        if (targetMonster.basicCRIT > 100)
                            targetMonster.basicCRIT = 100;
                        if (targetMonster.basicCRIT < 0)
                            targetMonster.basicCRIT = 0;
                        
                        targetMonster.currentCRIT += valueArray[i];
                        if (targetMonster.currentCRIT > 100)
                            targetMonster.currentCRIT = 100;
                        if (targetMonster.currentCRIT < 0)
                            targetMonster.currentCRIT = 0;
                    }

                    break;
                
                // Passive CRIT, same bounds.
                case 71:
                    if (isHero) 
                    {
                        hero.theHero.passiveCRIT += valueArray[i];
                        if (hero.theHero.passiveCRIT > 100)
                            hero.theHero.passiveCRIT = 100;
                        if (hero.theHero.passiveCRIT < 0)
                            hero.theHero.passiveCRIT = 0;
                        
                        hero.theHero.currentCRIT += valueArray[i];
                        if (hero.theHero.currentCRIT > 100)
                            hero.theHero.currentCRIT = 100;
                        if (hero.theHero.currentCRIT < 0)
                            hero.theHero.currentCRIT = 0;
                    }
                    else
                    {
                        targetMonster.passiveCRIT += valueArray[i];
                        if (targetMonster.passiveCRIT > 100)
                            targetMonster.passiveCRIT = 100;
                        if (targetMonster.passiveCRIT < 0)
                            targetMonster.passiveCRIT = 0;
                        
                        targetMonster.currentCRIT += valueArray[i];
                        if (targetMonster.currentCRIT > 100)
                            targetMonster.currentCRIT = 100;
                        if (targetMonster.currentCRIT < 0)
                            targetMonster.currentCRIT = 0;
                    }
                    break;
                
                // Temp CRIT, same bounds.
                case 72:
                    if (isHero) 
                    {
                        hero.theHero.tempCRIT += valueArray[i];
                        if (hero.theHero.tempCRIT > 100)
                            hero.theHero.tempCRIT = 100;
                        if (hero.theHero.tempCRIT < 0)
                            hero.theHero.tempCRIT = 0;
                        
                        hero.theHero.currentCRIT += valueArray[i];
                        if (hero.theHero.currentCRIT > 100)
                            hero.theHero.currentCRIT = 100;
                        if (hero.theHero.currentCRIT < 0)
                            hero.theHero.currentCRIT = 0;
                    }
                    else
                    {
                        targetMonster.tempCRIT += valueArray[i];
                        if (targetMonster.tempCRIT > 100)
                            targetMonster.tempCRIT = 100;
                        if (targetMonster.tempCRIT < 0)
                            targetMonster.tempCRIT = 0;
                        
                        targetMonster.currentCRIT += valueArray[i];
                        if (targetMonster.currentCRIT > 100)
                            targetMonster.currentCRIT = 100;
                        if (targetMonster.currentCRIT < 0)
                            targetMonster.currentCRIT = 0;
                    }
                    break;
                
                // Thorny layers are unbounded, like ATK and DEF.
                case 80:
                    if (isHero) 
                    {
                        hero.theHero.basicThorny += valueArray[i];
                        hero.theHero.currentThorny += valueArray[i];
                    }
                    else
                    {
                        targetMonster.basicThorny += valueArray[i];
                        targetMonster.currentThorny += valueArray[i];
                    }
                    break;
                
                // Passive thorny, unbounded.
                case 81:
                    if (isHero) 
                    {
                        hero.theHero.passiveThorny += valueArray[i];
                        hero.theHero.currentThorny += valueArray[i];
                    }
                    else
                    {
                        targetMonster.passiveThorny += valueArray[i];
                        targetMonster.currentThorny += valueArray[i];
                    }

                    break;
                
                // Temp thorny, unbounded.
                case 82:
                    if (isHero) 
                    {
                        hero.theHero.tempThorny += valueArray[i];
                        hero.theHero.currentThorny += valueArray[i];
                    }
                    else
                    {
                        targetMonster.tempThorny += valueArray[i];
                        targetMonster.currentThorny += valueArray[i];
                    }
                    break;
                
                // The card HP codes ignore isHero and always change the hero, with no bounds.
                case 90:
                    hero.theHero.basicCardHP += valueArray[i];
                    hero.theHero.currentCardHP += valueArray[i];

                    break;
                
                case 91:
                    hero.theHero.passiveCardHP += valueArray[i];
                    hero.theHero.currentCardHP += valueArray[i];
                    break;
                
                case 92:
                    hero.theHero.tempCardHP += valueArray[i];
                    hero.theHero.currentCardHP += valueArray[i];
                    break;
                
                // Turn HP has hero and monster branches but no bounds.
                case 100:
                    if (isHero) 
                    {
                        hero.theHero.basicTurnHP += valueArray[i];
                        hero.theHero.currentTurnHP += valueArray[i];
                    }
                    else
                    {
                        targetMonster.basicTurnHP += valueArray[i];
                        targetMonster.currentTurnHP += valueArray[i];
                    }
                    break;
                
                // Passive turn HP, unbounded.
                case 101:
                    if (isHero) 
                    {
                        hero.theHero.passiveTurnHP += valueArray[i];
                        hero.theHero.currentTurnHP += valueArray[i];
                    }
                    else
                    {
                        targetMonster.passiveTurnHP += valueArray[i];
                        targetMonster.currentTurnHP += valueArray[i];
                    }
                    break;
                
                // Temp turn HP, unbounded.
                case 102:
                    if (isHero) 
                    {
                        hero.theHero.tempTurnHP += valueArray[i];
                        hero.theHero.currentTurnHP += valueArray[i];
                    }
                    else
                    {
                        targetMonster.tempTurnHP += valueArray[i];
                        targetMonster.currentTurnHP += valueArray[i];
                    }
                    break;
                
                // Turn MP is hero-only and unbounded; unlike the MP codes, it has no floor at 0.
                case 110:
                    hero.theHero.basicTurnMP += valueArray[i];
                    hero.theHero.currentTurnMP += valueArray[i];
                    break;
                
                case 111:
                    hero.theHero.passiveTurnMP += valueArray[i];
                    hero.theHero.currentTurnMP += valueArray[i];
                    break;
                
                case 112:
                    hero.theHero.tempTurnMP += valueArray[i];
                    hero.theHero.currentTurnMP += valueArray[i];

                    break;
                
                // Draw count has only basic and passive codes (130 and 131); 132 would match no
                // case and be skipped.
                case 130:
                    hero.theHero.basicDrawCardNum += valueArray[i];
                    hero.theHero.currentDrawCardNum += valueArray[i];
                    break;
                
                case 131:
                    hero.theHero.passiveDrawCardNum += valueArray[i];
                    hero.theHero.currentDrawCardNum += valueArray[i];

                    break;
                
                // Hand size likewise has only 140 and 141, both hero-only and unbounded.
                case 140:
                    hero.theHero.basicHandCardNum += valueArray[i];
                    hero.theHero.currentHandCardNum += valueArray[i];
                    break;
                
                case 141:
                    hero.theHero.passiveHandCardNum += valueArray[i];
                    hero.theHero.currentHandCardNum += valueArray[i];
                    break;
                
                // Resist has hero and monster branches. buffControl spends currentResist one point
                // at a time, and nothing here keeps it from going negative.
                case 170:
                    if (isHero) 
                    {
                        hero.theHero.basicResist += valueArray[i];
                        hero.theHero.currentResist += valueArray[i];
                    }
                    else
                    {
                        targetMonster.basicResist += valueArray[i];
                        targetMonster.currentResist += valueArray[i];
                    }

                    break;
                
                // Passive resist; same unbounded addition.
                case 171:
                    if (isHero) 
                    {
                        hero.theHero.passiveResist += valueArray[i];
                        hero.theHero.currentResist += valueArray[i];
                    }
                    else
                    {
                        targetMonster.passiveResist += valueArray[i];
                        targetMonster.currentResist += valueArray[i];
                    }

                    break;
            }
        }
    }
}
