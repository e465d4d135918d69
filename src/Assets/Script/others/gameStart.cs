/*
 * Runs the opening scene. It plays the background music if history.musicOn is set and shows three
 * distinct random sprites from jojoList. It reveals the three part objects one every 1.2 s and
 * then shows three distinct starting boons drawn from six. confirm applies the clicked boon,
 * saves, and loads the "gameLevel" scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameStart : MonoBehaviour
{
    public UnityEngine.GameObject[] part = new UnityEngine.GameObject[3];
    public UnityEngine.UI.Image[] imList = new UnityEngine.UI.Image[3];
    public List<UnityEngine.Sprite> jojoList = new List<UnityEngine.Sprite>();
    /// <summary>
    /// Seconds between revealing consecutive part objects; t accumulates toward it and index counts
    /// revealed parts.
    /// </summary>
    private float clock = 1.2f;
    private float t;
    private int index;
    public UnityEngine.GameObject options;
    public UnityEngine.UI.Text[] text = new UnityEngine.UI.Text[3];
    /// <summary>
    /// Option code (0–5) behind each of the three text buttons, filled by setOptions and read by
    /// confirm.
    /// </summary>
    private int[] op = new int[3];
    public UnityEngine.AudioSource bgm;
    // Start is called before the first frame update
    void Start()
    {
        if (history.musicOn == true)
        {
            bgm.Play();
        }
        // Draws from a copy and removes each pick, so the three images never repeat; jojoList
        // needs at least three sprites.
        List<Sprite> l = new List<Sprite>(jojoList);
        for (int i = 0; i < 3; i++)
        {
            int r = UnityEngine.Random.Range(0, l.Count);
            imList[i].sprite = l[r];
            l.Remove(l[r]);
        }
        index = 0;
        for (int i = 0; i < 3; i++)
        {
            part[i].SetActive(false);
        }
        options.SetActive(false);
        t = 0;
        setOptions();
    }

    // Update is called once per frame
    void Update()
    {
        // Part 0 appears about 1.2 s in, part 1 about 2.4 s and part 2 about 3.6 s. In that same
        // frame index reaches 3, the options show, and index moves to 4 so neither branch runs
        // again.
        if (index < 3)
        {
            if (t<clock)
            {
                t += Time.deltaTime;
            }
            else
            {
                part[index].SetActive(true);
                t = 0;
                index += 1;
            }
        }
        if (index == 3)
        {
            options.SetActive(true);
            index += 1;
        }
    }

    public void setOptions()
    {
        // Draws three distinct codes from 0–5 by removing each pick from the pool, and labels
        // button i with that code's text.
        List<int> l = new List<int>();
        for (int i = 0; i < 6; i++)
        {
            l.Add(i);
        }
        for (int i = 0; i < 3; i++)
        {
            int r = UnityEngine.Random.Range(0, l.Count);
            op[i] = l[r];
            l.Remove(l[r]);
            switch (op[i])
            {
                case 0:
                    text[i].text = "最大生命+10";
                    break;
                case 1:
                    text[i].text = "攻击+1";
                    break;
                case 2:
                    text[i].text = "异常抵抗+1";
                    break;
                case 3:
                    text[i].text = "金币+20";
                    break;
                case 4:
                    text[i].text = "损失30%生命，升级1张卡牌";
                    break;
                case 5:
                    text[i].text = "损失70%生命，获得1个宝物";
                    break;
            }
        }
    }

    /// <summary>
    /// n is the button index 0–2, translated through op to the boon code. Codes 0–2 call
    /// attrControl.changeAttr with fixed string arguments after setting isHero.
    /// </summary>
    public void confirm(int n)
    {
        switch (op[n])
        {
            case 0:
                attrControl.isHero = true;
                attrControl.changeAttr("10", "10", true);
                break;
            case 1:
                attrControl.isHero = true;
                attrControl.changeAttr("30", "1", true);
                break;
            case 2:
                attrControl.isHero = true;
                attrControl.changeAttr("170", "1", true);
                break;
            case 3:
                hero.gold += 20;
                break;
            case 4:
                // HP loss is 30% of basicHP truncated (basicHP 75 loses 22) and is not clamped.
                // The upgrade matches the upgrade step in randomEventUI.confirm.
                hero.theHero.currentHP -= (int)(hero.theHero.basicHP * 0.3f);
                List<cardInformation> l = new List<cardInformation>();
                for (int i = 0; i < deckManager.deck.Count; i++)
                {
                    if (deckManager.deck[i].up != "")
                    {
                        l.Add(deckManager.deck[i]);
                    }
                }
                if (l.Count > 0)
                {
                    int r = UnityEngine.Random.Range(0, l.Count);
                    for (int i = 0; i < loadJson.allCard.allCardInformation.Count; i++)
                    {
                        if (loadJson.allCard.allCardInformation[i].ID == l[r].up)
                        {
                            for (int j = 0; j < deckManager.deck.Count; j++)
                            {
                                if (deckManager.deck[j].ID == l[r].ID)
                                {
                                    deckManager.deck[j] = new cardInformation(loadJson.allCard.allCardInformation[i]);
                                    break;
                                }
                            }
                            break;
                        }

                    }
                }
                break;
            case 5:
                // Loses 70% of basicHP truncated (75 loses 52), then draws gold or suit equipment
                // on a 50/50 roll. The gold draw is not checked against an empty list.
                hero.theHero.currentHP -= (int)(hero.theHero.basicHP * 0.7f);
                int r5 = UnityEngine.Random.Range(0, 100);
                equipmentInformation e = new equipmentInformation();
                if (r5 < 50)
                {
                    r5 = UnityEngine.Random.Range(0, hero.goldEquipment.Count);
                    e = new equipmentInformation(hero.goldEquipment[r5]);
                    for (int i = 0; i < hero.goldEquipment.Count; i++)
                    {
                        if (hero.goldEquipment[i].ID == e.ID)
                        {
                            hero.goldEquipment.Remove(hero.goldEquipment[i]);
                            break;
                        }
                    }
                }
                else
                {
                    r5 = UnityEngine.Random.Range(0, hero.suitEquipment.Count);
                    e = new equipmentInformation(hero.suitEquipment[r5]);
                }

                bool b = false;
                for (int i = 0; i < 6; i++)
                {
                    if (hero.heroEquipment[i] == null)
                    {
                        if (e.attrID != "")
                        {
                            attrControl.isHero = true;
                            attrControl.changeAttr(e.attrID, e.attrValue, true);
                        }
                        hero.heroEquipment[i] = new equipmentInformation(e);
                        hero.countSuit();
                        b = true;
                        break;
                    }
                }
                if (b == false)
                {
                    hero.knapsack.Add(e);
                }
                break;
        }
        // Saving before the scene load keeps the boon's effects.
        saveData.saveAllData();
        SceneManager.LoadScene("gameLevel");
    }
}
