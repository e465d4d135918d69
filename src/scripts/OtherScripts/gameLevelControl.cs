/*
 * Builds and drives the map scene. On Start it shows any pending battle reward and returns to the
 * Battlefield scene if a battle was in progress. It then generates brick data when no save exists
 * and instantiates one prefab per brick, plus the boss brick and a row of column markers. The
 * created objects are kept in allBrickPrefab and boss, so brick components can reach their
 * neighbours and the boss through the static instance. Each frame it copies the hero's stats into
 * the HUD texts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// 游戏等级控制
/// </summary>
public class gameLevelControl : MonoBehaviour
{
    public Transform content;   //存放砖块的地方

    /// <summary>
    /// Indexed [row, column]. The size is fixed at 4 by 6, so larger allBrickData.row or column
    /// values would index out of range.
    /// </summary>
    public GameObject[,] allBrickPrefab = new GameObject[4, 6]; //二维数组存所有prefab
    [HideInInspector]
    public GameObject boss; //boss砖块
    /// <summary>
    /// The length of this array, not allBrickData.column, sets how many markers are built, and
    /// eachColumn needs at least that many entries.
    /// </summary>
    public GameObject[] eachColumnSign = new GameObject[6]; //每列的信号标志
    public GameObject columnSignPrefab;
    public GameObject monsterBrickPrefab;   //所有prefab
    public GameObject bossBrickPrefab;
    public Sprite seniorMonsterImage;
    public GameObject shopBrickPrefab;
    public GameObject levelUpBrickPrefab;
    public GameObject deleteCardBrickPrefab;
    public GameObject dropBrickPrefab;
    public GameObject randomBrickPrefab;
    public GameObject emptyBrickPrefab;

    /// <summary>
    /// Local position of the brick in row 0, column 0. Each column adds spacing on x and each row
    /// adds spacing on y.
    /// </summary>
    private Vector2 origin = new Vector2(-500, -210);   //表格左下角坐标
    private Vector2 bossPosition = new Vector2(580, 17);    //boss坐标
    private Vector2 signPosition = new Vector2(-500, 380);   //每列标记坐标
    private int spacing = 155;    //间隔

    public Text hp;
    public Text atk;
    public Text def;
    public Text gold;

    /// <summary>
    /// Set in Awake so bricks and other scripts can reach this scene's controller before and during
    /// their own Start.
    /// </summary>
    public static gameLevelControl instance;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Forces normal time so the map runs even if timeScale was left at another value.
        Time.timeScale = 1;
        showAward();

        // LoadScene takes effect on a later frame, so Start carries on and still builds the grid.
        if (allBrickData.inBattle == true)
        {
            SceneManager.LoadScene("Battlefield");
        }
        // With a save, the loaded allBrickData is used as is.
        if (allBrickData.haveSave == false)     //没有存档时，自己生成
        {
            allBrickData.createAllBrick();
        }
        createAllBrickPrefab();            //获取数据后，创建prefab
    }

    void Update()
    {
        // Refreshed every frame rather than when the values change.
        hp.text = hero.theHero.currentHP.ToString() + "/" + hero.theHero.basicHP.ToString();
        atk.text = hero.theHero.basicATK.ToString();
        def.text = hero.theHero.basicDEF.ToString();
        gold.text = hero.gold.ToString();
    }


    /// <summary>
    /// 需要时显示获得
    /// </summary>
    public void showAward()
    {
        // Nothing is shown unless a battle left a pending reward. The setters then fill gold,
        // attributes, card and equipment.
        if (battleAwardData.haveAward == false)
        {
            return;
        }
        awardInfoUI.instance.awardInfoPanel.SetActive(true);
        awardInfoUI.instance.setGoldNum();
        awardInfoUI.instance.setAttr();
        awardInfoUI.instance.setCard();
        awardInfoUI.instance.setEquip();
    }

    /// <summary>
    /// 创建砖块的prefab
    /// </summary>
    public void createAllBrickPrefab()
    {
        // allBrick is a flat list in row-major order at index j + column * i. For example, with 6
        // columns, row 2, column 3 is index 15.
        for (int i = 0; i < allBrickData.row; i++)
        {
            for (int j = 0; j < allBrickData.column; j++)
            {
                // A placeholder that each type branch replaces with an instantiated prefab.
                GameObject go = new GameObject();

                if (allBrickData.allBrick[j + allBrickData.column * i].type == 1)    //怪物砖块
                {
                    go = Instantiate(monsterBrickPrefab, content);
                    // The component shares the brick's monster data object, so createMonsterList
                    // fills the same data that is saved.
                    go.GetComponent<monsterBrick>().mb = allBrickData.allBrick[j + allBrickData.column * i].mbc;
                    go.GetComponent<monsterBrick>().createMonsterList();

                    // Elite monsters (mbc.type 2) get a different sprite.
                    if (allBrickData.allBrick[j + allBrickData.column * i].mbc.type == 2)
                    {
                        go.GetComponent<Image>().sprite = seniorMonsterImage;
                    }

                }
                else if (allBrickData.allBrick[j + allBrickData.column * i].type == 2)      //商店砖块
                {
                    go = Instantiate(shopBrickPrefab, content);
                    go.GetComponent<shopBrick>().sb = allBrickData.allBrick[j + allBrickData.column * i].sbc;
                    go.GetComponent<shopBrick>().createShop();
                }

                else if (allBrickData.allBrick[j + allBrickData.column * i].type == 3)      //升级砖块
                {
                    go = Instantiate(levelUpBrickPrefab, content);
                    go.GetComponent<UpDeleteBrick>().udbc = allBrickData.allBrick[j + allBrickData.column * i].udbc;
                    go.GetComponent<UpDeleteBrick>().isUp = true;
                }
                else if (allBrickData.allBrick[j + allBrickData.column * i].type == 4)      //删卡砖块
                {
                    go = Instantiate(deleteCardBrickPrefab, content);
                    go.GetComponent<UpDeleteBrick>().udbc = allBrickData.allBrick[j + allBrickData.column * i].udbc;
                    go.GetComponent<UpDeleteBrick>().isUp = false;
                }
                else if (allBrickData.allBrick[j + allBrickData.column * i].type == 5)      //掉落世界物品
                {
                    go = Instantiate(dropBrickPrefab, content);
                    go.GetComponent<dropBrick>().dbc = allBrickData.allBrick[j + allBrickData.column * i].dbc;
                    // The drop type doubles as the index into sp, so sp needs an image for each
                    // type (0 heal, 1 gold).
                    go.GetComponent<dropBrick>().im.sprite = go.GetComponent<dropBrick>().sp[go.GetComponent<dropBrick>().dbc.type];
                }
                else if (allBrickData.allBrick[j + allBrickData.column * i].type == 6)     //随机事件
                {
                    go = Instantiate(randomBrickPrefab, content);
                    go.GetComponent<randomBrick>().rb = allBrickData.allBrick[j + allBrickData.column * i].rbc;
                    go.GetComponent<randomBrick>().createRandomEvent();
                }
                else if (allBrickData.allBrick[j + allBrickData.column * i].type == 7)      //空砖块
                {
                    go = Instantiate(emptyBrickPrefab, content);
                }

                // brickAll shares the same brickClass held in allBrick, so state changes from
                // clicks land in the saved data.
                go.GetComponent<brickAll>().brick = allBrickData.allBrick[j + allBrickData.column * i];
                go.GetComponent<brickAll>().xj = j;
                go.GetComponent<brickAll>().yi = i;

                //选上状态
                if (go.GetComponent<brickAll>().brick.state == 1)
                {
                    go.GetComponent<brickAll>().mask1.SetActive(false);
                }
                else if (go.GetComponent<brickAll>().brick.state == 2)
                {
                    go.GetComponent<brickAll>().mask1.SetActive(false);
                    go.GetComponent<brickAll>().mask2.SetActive(true);
                }
                else if (go.GetComponent<brickAll>().brick.state == 3)
                {
                    go.GetComponent<brickAll>().mask3.SetActive(true);
                }

                // For example, row 1, column 2 lands at (-500 + 310, -210 + 155) = (-190, -55).
                go.transform.localPosition = new Vector3(origin.x + spacing * j, origin.y + spacing * i, 0);
                allBrickPrefab[i, j] = go;      //赋值
            }
        }

        {
            GameObject go;
            go = Instantiate(bossBrickPrefab, content);
            go.GetComponent<brickAll>().brick = allBrickData.bossBrick;
            // The boss sits one past the last column and row. checkColumnSign returns early for
            // it, and clickBrick's right-neighbour check skips it.
            go.GetComponent<brickAll>().xj = allBrickData.column;
            go.GetComponent<brickAll>().yi = allBrickData.row;
            //选上状态
            if (go.GetComponent<brickAll>().brick.state == 1)
            {
                go.GetComponent<brickAll>().mask1.SetActive(false);
            }
            else if (go.GetComponent<brickAll>().brick.state == 2)
            {
                go.GetComponent<brickAll>().mask1.SetActive(false);
                go.GetComponent<brickAll>().mask2.SetActive(true);
            }
            else if (go.GetComponent<brickAll>().brick.state == 3)
            {
                go.GetComponent<brickAll>().mask3.SetActive(true);
            }

            // The boss gets its monster list the same way as a normal monster brick, from
            // bossBrick.mbc.
            go.GetComponent<monsterBrick>().mb = allBrickData.bossBrick.mbc;
            go.GetComponent<monsterBrick>().createMonsterList();
            go.transform.localPosition = new Vector3(bossPosition.x, bossPosition.y, 0);
            boss = go;
        }
        for (int i = 0; i < eachColumnSign.Length; i++)
        {
            GameObject go = Instantiate(columnSignPrefab, content);
            // Markers for columns already flagged show their first child as a completion sign.
            if (allBrickData.eachColumn[i] == true)
            {
                go.transform.GetChild(0).gameObject.SetActive(true);
            }

            go.transform.localPosition = new Vector3(signPosition.x + i * spacing, signPosition.y, 0);
            eachColumnSign[i] = go;
        }

        
    }

    public void back()
    {
        SceneManager.LoadScene("mainMenu");
    }


}
