/*
 * Runs a battle from start to end. Start loads saved game data, resets time and the discard state,
 * and calls battleBegin. battleBegin builds the hero and monsters, fills the draw pile, applies
 * equipment, card and passive effects, adds inherent cards, shows buffs and starts the first hero
 * turn. heroTurnStart and heroTurnEnd run the per-turn steps in a fixed order. heroDie shows the
 * failure panel, and battleEnd saves and loads the next scene. The inTest flag turns on a shortcut
 * setup from JSON data and a Space key that draws three cards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class systemControl : MonoBehaviour
{
    public GameObject successPanel;
    public GameObject failurePanel;

    public bool heroTurn = true;

    /// <summary>
    /// inTest is private and not serialized, so the test branches can only be switched on by
    /// changing this value in code.
    /// </summary>
    bool inTest = false;

    public static systemControl instance;
    private void Awake()
    {
        instance = this;
        if (inTest)
        {
            loadJson.loadjson();
        }
    }

    // Use this for initialization
    void Start()
    {
        loadData.loadGameData();
        if (inTest)
        {
            hero.p = 2;
            hero.afterChooseProfession();
            deckManager.afterChooseProfession();
            string monsterIDList = loadJson.allmCombination.allmCombination[0].monsterIDList;
            List<monsterInformation> monsterList = new List<monsterInformation>();
            // A list "A,B" gives two IDs. Each ID is matched against every monster entry, so a
            // repeated ID adds that monster twice and an unknown ID adds nothing.
            string[] monsters = monsterIDList.Split(',');
            foreach (var item in monsters)
            {
                for (int j = 0; j < loadJson.allMonster.allMonsterInformation.Count; j++)
                {
                    var monster = loadJson.allMonster.allMonsterInformation[j];
                    if (monster.ID == item)
                    {
                        monsterList.Add(monster);
                    }
                }
            }
            monsterManager.mList = new List<monsterInformation>(monsterList);
        }
        // Resets time, because a panel opened before the scene loaded may have left timeScale at
        // 0.
        Time.timeScale = 1;

        // Static fields survive scene loads, so the waiting cards and running flag from a previous
        // battle are cleared here.
        discardStage.waitingCardList.Clear();

        discardStage.running = false;

        battleBegin();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space)&&inTest)
        {
            handField.instance.drawCard(3);
        }
    }
    //战斗开始的步骤
    public void battleBegin()
    {
        //1、创建英雄并初始化
        battleBeginStage.createHero();
        // heroTurnStart copies limit into remain at the start of each turn, so the first turn uses
        // whatever limit holds once battleBegin finishes.
        discardStage.limit = -1;
        //2、创建怪物并初始化
        battleBeginStage.createMonster();
        //3、添加抽牌堆牌(在宝箱有添加了一些牌)
        deckManager.addCardtoDraw();
        //4.战斗开始装备被动生效
        battleBeginStage.addEquipmentPassive();
        battleBeginStage.addCardPassive();
        //初始化玩家法力值
        passiveControl.instance.mpBefore = 0;
        passiveControl.instance.mpAfter = hero.theHero.currentMP;
        //英雄被动触发
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().battleBegin();
        //怪物被动触发
        for (int i = 0; i < monsterInBattle.instance.monsterIconList.Count; i++)
        {
            // Monster passives run after the hero's battle-begin passives, one monster after
            // another in list order.
            monsterInBattle.instance.monsterIconList[i].gameObject.GetComponent<passiveMControl>().battleBegin();
        }
        //5、添加先天带入牌
        battleBeginStage.addInherentCard();
        //开始显示Buff
        heroIconUI.instance.showBuff();
        //英雄回合开始
        heroTurnStart();
    }

    //英雄回合开始阶段
    //1、英雄加血
    //2、怪物获得流血
    //3、怪物获得中毒
    //4.回法力
    //5.被动触发
    //6.抽卡
    public void heroTurnStart()
    {
        // The discard allowance is reset from limit at the start of each turn.
        discardStage.remain = discardStage.limit;
        heroTurnStartStage.turnHpPlus();
        heroTurnStartStage.bleeding();
        heroTurnStartStage.poison();
        heroTurnStartStage.turnMpPlus();
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().turnBegin();
        // Cards are drawn last, after HP, damage-over-time, MP and turn-begin passives have been
        // applied.
        handField.instance.drawCard(hero.theHero.currentDrawCardNum);
    }

    public void heroTurnEnd()
    {
        // heroTurn makes repeated end-turn calls do nothing; this class only ever sets it to
        // false.
        if (heroTurn == false)
        {
            return;
        }
        // Hero buff durations tick down before the discard check.
        heroIconUI.instance.heroIcon.GetComponent<buffControl>().buffDurationMinus();
        heroTurn = false;
        // With 7 cards in hand and a hand limit of 5, num is 2 and the drop panel opens. Otherwise
        // the turn-end passives and the pet's action run here directly.
        int num = handField.instance.cardList.Count - hero.theHero.currentHandCardNum;
        if (num > 0)
        {
           
            selectCardPanel.instance.showDropCard(num);
        }
        else
        {
            heroIconUI.instance.heroIcon.GetComponent<passiveControl>().turnEnd();
            petControl.instance.petAction();
        }
        // The whole discard pile is appended, in order, to the draw pile at every turn end, and
        // the discard pile is then emptied; no shuffling happens here.
        for (int i = 0; i < deckManager.dropDeck.Count; i++)
        {
            deckManager.drawDeck.Add(deckManager.dropDeck[i]);
        }
        deckManager.dropDeck.Clear();
    }

    public void heroDie(GameObject m)
    {
        // The hero's death passives run before the failure sound and panel.
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().die(heroIconUI.instance.heroIcon, m);

        musicControl.instance.playVoice(2);
        failurePanel.SetActive(true);
    }
    public void battleEnd()
    {
        // After the final boss, the save, award and in-battle flags are cleared and the history is
        // saved before the end scene loads. Otherwise an award is marked as pending before the
        // level scene loads.
        if (allBrickData.finalBoss)
        {
            allBrickData.haveSave = false;
            battleAwardData.haveAward = false;
            allBrickData.inBattle = false;
            saveData.saveAllData();
            historyData.saveHistory();
            SceneManager.LoadScene("gameEnd");
            return;
        }
        else
        {
            battleAwardData.haveAward = true;
            allBrickData.inBattle = false;
            saveData.saveAllData();
            SceneManager.LoadScene("gameLevel");
        }
        
    }
}
