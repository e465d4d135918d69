/*
 * Opens one of three hero panels from the bottom icon bar. Each open method first refreshes the
 * panel's contents through its UI component, then moves the panel to the front and activates it.
 * Awake stores this component in a static field for shared access.
 */
using UnityEngine;

/// <summary>
/// 底部图标UI
/// </summary>
public class bottomIconUI : MonoBehaviour
{
    public GameObject heroAttrPanel;    //属性面板
    public GameObject heroItemPanel;    //装备面板
    public GameObject heroCardPanel;    //卡组面板

    public static bottomIconUI instance;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// 打开英雄属性面板
    /// </summary>
    public void openHeroInfoPanel()
    {
        heroAttrPanel.GetComponent<heroAttrUI>().setInfo();
        // Moving the panel to the end of its sibling list makes it draw above the other panels
        // under the same parent.
        heroAttrPanel.transform.SetAsLastSibling();
        heroAttrPanel.SetActive(true);
    }

    /// <summary>
    /// 打开装备面板
    /// </summary>
    public void openEquipmentPanel()
    {
        heroItemPanel.GetComponent<heroItemUI>().setImage();
        heroItemPanel.transform.SetAsLastSibling();
        heroItemPanel.SetActive(true);
    }

    /// <summary>
    /// 打开卡组面板
    /// </summary>
    public void openDeckPanel()
    {
        heroCardPanel.GetComponent<heroCardUI>().setDeck();
        heroCardPanel.transform.SetAsLastSibling();
        heroCardPanel.SetActive(true);
    }

    /// <summary>
    /// Sets up the hero and the deck for the chosen profession and sets basic attack to 100. The
    /// two saves run last so they record these changed values.
    /// </summary>
    public void test2()
    {
        hero.afterChooseProfession();
        deckManager.afterChooseProfession();
        hero.theHero.basicATK = 100;
        saveData.saveHeroInfo();
        saveData.saveHeroDeck();
    }
}
