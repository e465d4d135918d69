/*
 * Applies the hero's start-of-turn changes: per-turn HP and MP gains, plus damage from bleeding
 * and poison buffs. Each method changes the hero's values directly and tells the hero's
 * passiveControl about the change. For HP changes it also queues a damageUI entry in
 * BattleUIcontrol for display.
 */
using UnityEngine;
public class heroTurnStartStage : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        
    }
    //英雄回合开始
    public static void turnHpPlus()
    {
        // colorType 2 is set only here. The bleeding and poison entries below keep the default.
        damageUI dUI = new damageUI();
        dUI.colorType = 2;
        int change= hero.theHero .currentTurnHP ;//获得回合增量
        if (change==0)
            return;
        int from = hero.theHero.currentHP;
        hero.theHero.currentHP += change;//当前英雄血量改变
        // Only the upper end is capped. With currentHP 45, basicHP 50 and change 10, HP ends at
        // 50, but afterHpp and the queued number still receive the full 10.
        if (hero.theHero.currentHP > hero.theHero.basicHP)
            hero.theHero.currentHP = hero.theHero.basicHP;
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(from, hero.theHero.currentHP, hero.theHero.basicHP);
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().afterHpp(change);

        dUI.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);
        dUI.damage.Add(change);
        dUI.type.Add(1);
        BattleUIcontrol.instance.damageUIList.Add(dUI);
    }
    public static void turnMpPlus()
    {
        if (hero.theHero.currentTurnMP == 0)
            return;
        int from = hero.theHero.currentMP;
        // MP is clamped at zero from below and has no upper cap here.
        hero.theHero.currentMP += hero.theHero.currentTurnMP;
        if (hero.theHero.currentMP<0)
            hero.theHero.currentMP = 0;
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeEnergy(from, hero.theHero.currentMP);
        // Re-checks which hand cards can be played now that MP has changed.
        discardStage.checkHandCardUsability();//刷新点数
    }

    //流血扣血
    public static void bleeding()
    {
        int change = 0;
        bool canChange = false;
        // Only the first buff of type blood counts. Its attrValue is the damage and stays
        // unchanged, unlike poison.
        for(int i=0;i< buffControl.instance.buffAll.Count;i++)
        {
            if (buffControl.instance.buffAll[i].type == "blood")
            {
                canChange = true;
                change = buffControl.instance.buffAll[i].attrValue;
                break;
            }
                
        }
        if (canChange)
        {
            damageUI dUI = new damageUI();

            int from = 0;
            
            from = hero.theHero.currentHP;
            dUI.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);
            dUI.damage.Add(change);
            dUI.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(dUI);
            // Shield absorbs damage first. Shield 3 and bleed 5 leave shield 0 and take 2 HP.
            // Shield 6 and bleed 5 leave shield 1 and HP untouched, and changeHp is not called.
            // Both cases display the full 5.
            if (hero.theHero.shield <= change)
            {
                change -= hero.theHero.shield;
                hero.theHero.shield = 0;
                hero.theHero.currentHP -= change;
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(from, hero.theHero.currentHP, hero.theHero.basicHP);
            }
            else
            {
                hero.theHero.shield -= change;
            }
            // Checked after both branches, so heroDie is reached whenever HP is at or below zero.
            // It receives the current target monster's object.
            if (hero.theHero.currentHP <= 0)
            {
                systemControl.instance.heroDie(monsterInBattle.instance.targetMonster.gameObject);
            }
            
        }
    }

    //中毒扣血
    public static void poison()
    {
        int change = 0;
        bool canChange = false;
        for (int i = 0; i < buffControl.instance.buffAll.Count; i++)
        {
            if (buffControl.instance.buffAll[i].type == "poison")
            {
                canChange = true;
                change = buffControl.instance.buffAll[i].attrValue;
                // Poison weakens by one after each hit: a value of 3 deals 3 now and 2 next turn.
                buffControl.instance.buffAll[i].attrValue--;
                break;
            }

        }
        if (canChange)
        {
            damageUI dUI = new damageUI();

            int from = 0;

            from = hero.theHero.currentHP;
            dUI.position.Add(heroIconUI.instance.heroIcon.gameObject.transform.localPosition);
            dUI.damage.Add(change);
            dUI.type.Add(1);
            BattleUIcontrol.instance.damageUIList.Add(dUI);
            // Same shield handling as bleeding.
            if (hero.theHero.shield <= change)
            {
                change -= hero.theHero.shield;
                hero.theHero.shield = 0;
                hero.theHero.currentHP -= change;
                heroIconUI.instance.heroIcon.GetComponent<passiveControl>().changeHp(from, hero.theHero.currentHP, hero.theHero.basicHP);
            }
            else
            {
                hero.theHero.shield -= change;
            }
            if (hero.theHero.currentHP <= 0)
            {
                systemControl.instance.heroDie(monsterInBattle.instance.targetMonster.gameObject);
            }
        }
    }
	
}
