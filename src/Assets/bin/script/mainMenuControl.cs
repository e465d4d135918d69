/*
 * Drives the main menu. On load it reads the JSON tables and saved data, and shows the continue
 * button only when a saved map exists. It lets the player page between two professions. On confirm
 * it resets the run state in allBrickData, resets the hero and deck for the chosen profession,
 * saves, and loads the start scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainMenuControl : MonoBehaviour
{
    public Sprite[] pImage = new Sprite[3]; 
    public GameObject newGamePanel;
    public GameObject settingPanel;
    public GameObject continueButton;
    public GameObject leftButton;
    public GameObject rightButton;
    public Image pBg;
    public Text pName;
    public Text pDes;
    public static mainMenuControl instance;

    private void Awake()
    {
        // Awake runs before Start, so the JSON tables, including the profession list used in
        // newGame, are loaded before the saved data in Start.
        instance = this;
        loadJson.loadjson();
    }
    void Start()
    {
        loadData.loadGameData();  //从json读取游戏数据
        historyData.loadHistory();//加载历史数据
        // Depends on haveSave as restored by loadGameData just above.
        if(!allBrickData.haveSave)
        {
            continueButton.SetActive(false);
        }
        else
        {
            continueButton.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void newGame() //选择职业界面
    {
        newGamePanel.SetActive(true);//显示选职业界面UI
        leftButton.SetActive(false);
        rightButton.SetActive(true);
        // hero.p is 1-based, so profession p uses index p - 1 in pImage and in the profession
        // list.
        hero.p = 1;
        pBg.sprite = pImage[0];
        pName.text = loadJson.allProfession.allProfessionInformation[0].name;
        pDes.text = loadJson.allProfession.allProfessionInformation[0].des;
    }

    public void leftright(bool l)//在选择职业里 按箭头选择职业
    {
        // hero.p moves between 1 and 2: the left arrow is hidden at 1 and the right arrow at 2, so
        // clicks cannot move p out of that range.
        if(l == true)
        {
            hero.p--;
            if(hero.p == 1)
            {
                leftButton.SetActive(false);
            }
            if(hero.p < 2)
            {
                rightButton.SetActive(true);
            }
        }
        else
        {
            hero.p++;
            if(hero.p == 2)
            {
                rightButton.SetActive(false);
            }
            if(hero.p > 1)
            {
                leftButton.SetActive(true);
            }
        }

        pBg.sprite = pImage[hero.p - 1];
        pName.text = loadJson.allProfession.allProfessionInformation[hero.p - 1].name;
        pDes.text = loadJson.allProfession.allProfessionInformation[hero.p - 1].des;
    }

    public void confirm()//确定选择职业 开始新游戏
    {
        allBrickData.chapter = 1;
        // haveSave goes false so the menu offers no continue until a new map is generated, and the
        // save below stores this reset state.
        allBrickData.haveSave = false;
        allBrickData.inBattle = false;
        allBrickData.finalBoss = false;
        hero.afterChooseProfession();//根据选择的职业reset 角色信息
        deckManager.afterChooseProfession();
        saveData.saveAllData();  //保存数据
        newGamePanel.SetActive(false);
        SceneManager.LoadScene("gameStart");
    }

    public void continueGame() //继续游戏
    {
        SceneManager.LoadScene("gameLevel");
    }

    public void book()
    {
        SceneManager.LoadScene("AllCardShow");
    }

    public void quit()
    {
        Application.Quit();
    }
}
