/*
 * Builds the battle's monster icons from monsterManager.monsterInBattle, runs every monster's turn
 * in order, and handles monster deaths. Awake fills the slot positions and sets the static
 * instance. createMonsterIcon must run first, because action and monsterDie use the
 * monsterIconList and targetMonster it sets. When the last monster dies, the game is paused and
 * the success panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class monsterInBattle : MonoBehaviour
{
    public List<monsterIconUI> monsterIconList = new List<monsterIconUI>();
    public GameObject monsterPrefab;
    public GameObject monsterInfoPanel;
    public monsterIconUI currentMonster;
    public monsterIconUI targetMonster;

    public Vector3[] location = new Vector3[5];

    public static monsterInBattle instance;


    private void Awake()
    {
        // Slot 4 is the far left at -440, and slots 0 to 3 run from -220 to 440, so a fifth
        // monster fills the left edge.
        location[4] = new Vector3(-440, 0, 0);
        location[0] = new Vector3(-220, 0, 0);
        location[1] = new Vector3(0, 0, 0);
        location[2] = new Vector3(220, 0, 0);
        location[3] = new Vector3(440, 0, 0);

        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void createMonsterIcon()
    {
        List<monsterClass> monsterInBattle = new List<monsterClass>(monsterManager.monsterInBattle);
        for (int i = 0; i < monsterInBattle.Count; i++)
        {
            GameObject m = GameObject.Instantiate(monsterPrefab, transform);
            // One monster sits in the centre slot 1, and two monsters use slots 0 and 2 (-220 and
            // 220). Three or more use slot i directly, so three monsters land at -220, 0 and 220.
            if (monsterInBattle.Count == 1)
            {
                m.transform.localPosition = location[1];
                m.GetComponent<monsterIconUI>().index = 1;
            }
            else if (monsterInBattle.Count == 2 && i == 1)
            {
                m.transform.localPosition = location[2];
                m.GetComponent<monsterIconUI>().index = 2;
            }
            else
            {
                m.transform.localPosition = location[i];
                m.GetComponent<monsterIconUI>().index = i;
            }
            m.GetComponent<monsterIconUI>().theMonster = monsterInBattle[i];
            m.GetComponent<monsterIconUI>().setInfo();
            m.GetComponent<monsterIconUI>().addPassive();
            monsterIconList.Add(m.GetComponent<monsterIconUI>());
        }
        // The first icon becomes both the default target and the current monster, and its xzk
        // object is switched on.
        targetMonster = monsterIconList[0];
        targetMonster.xzk.SetActive(true);
        currentMonster = monsterIconList[0];
    }


    public void monsterAction()
    {
        StartCoroutine(action());
    }
    IEnumerator action()
    {
        // The loop runs over a copy, so monsters removed by monsterDie during these turns don't
        // shift the loop.
        List<monsterIconUI> temp = new List<monsterIconUI>(monsterIconList);
        for (int i = 0; i < temp.Count; i++)
        {
            monsterStage.currentMonster = temp[i];
            monsterStage.instance.monsterTurnStart();
            // WaitForSeconds uses scaled time, so once victory sets timeScale to 0 this wait never
            // ends.
            yield return new WaitForSeconds(2);
        }
        systemControl.instance.heroTurn = true;
        systemControl.instance.heroTurnStart();
    }



    public void monsterDie(GameObject m)
    {
        m.GetComponent<passiveMControl>().die();
        // If mDie is false, this death only sets mDie and returns, and the monster stays in the
        // list. Only a death with mDie already true removes it.
        if (m.GetComponent<passiveMControl>().mDie == false)
        {
            m.GetComponent<passiveMControl>().mDie = true;
            return;
        }
        heroIconUI.instance.heroIcon.GetComponent<passiveControl>().die(m, heroIconUI.instance.heroIcon);
        monsterIconList.Remove(m.GetComponent<monsterIconUI>());
        // If the dead monster was the target, the first remaining icon becomes the target, or null
        // if none are left.
        if (m.GetComponent<monsterIconUI>() == targetMonster)
        {
            if (monsterIconList.Count != 0)
            {
                targetMonster = monsterIconList[0];
                targetMonster.xzk.SetActive(true);
            }
            else
            {
                targetMonster = null;
            }
        }

        Destroy(m, 0.5f);
        // The object lives for 0.5 more seconds, so every CanvasRenderer under it is set to alpha
        // 0 to hide it at once.
        Transform[] allComponents = m.GetComponentsInChildren<Transform>();
        for (int i = 0; i < allComponents.Length; i++)
        {
            if (allComponents[i].gameObject.GetComponent<CanvasRenderer>() != null)
            {
                allComponents[i].gameObject.GetComponent<CanvasRenderer>().SetAlpha(0);
            }
        }

        if (monsterIconList.Count == 0)//游戏胜利
        {
            musicControl.instance.playVoice(1);
            Time.timeScale = 0;
            systemControl.instance.successPanel.SetActive(true);
        }

    }


}
