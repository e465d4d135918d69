/*
 * Holds the prices a level-up or delete-card brick carries. When the brick is clicked, it passes
 * this component to the shared UpDeleteUI, fills the panel for the chosen mode and shows the
 * panel.
 */
using UnityEngine;

/// <summary>
/// 砖块升级删除类
/// </summary>
public class upDeleteBrickClass
{
    public int levelUpPrice;        //强化价格
    public int deleteCardPrice;     //删除价格
}

/// <summary>
/// 砖块升级删除事件
/// </summary>
public class UpDeleteBrick : MonoBehaviour
{
    public upDeleteBrickClass udbc = new upDeleteBrickClass();
    [HideInInspector]
    public int increment = 50;        //价格增量
    public bool isUp;       //升还是删

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 升级牌
    /// </summary>
    public void openLevelUp()
    {
        // This is assigned before setLevelUp so the panel reads this brick's prices.
        UpDeleteUI.instance.udb = this;
        UpDeleteUI.instance.setLevelUp();
        UpDeleteUI.instance.UpDeletePanel.SetActive(true);
    }

    /// <summary>
    /// 删牌
    /// </summary>
    public void openDeleteCard()
    {
        UpDeleteUI.instance.udb = this;
        UpDeleteUI.instance.setDeleteCard();
        UpDeleteUI.instance.UpDeletePanel.SetActive(true);
    }
}
