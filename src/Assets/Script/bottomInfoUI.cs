/*
 * Runs the bottom bar of the battle screen: it rewrites the hero's current MP text every frame,
 * opens the hero info, equipment and deck panels, and switches scenes. Each panel opener freezes
 * game time, fills the panel, moves it to the last sibling so it draws over the rest of the UI,
 * and then activates it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class bottomInfoUI : MonoBehaviour {
    public Text mpText;
    public GameObject heroInfoPanel;
    public GameObject equipmentPanel;
    public GameObject deckPanel;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        setInfo();
	}
    public void setInfo()
    {
        mpText.text = hero.theHero.currentMP.ToString();
    }
    //打开英雄信息面板
    public void openHeroInfoPanel()
    {
        // Time stays frozen until something sets timeScale back. systemControl.Start resets it to
        // 1 when a battle starts.
        Time.timeScale = 0;
        heroInfoPanel.GetComponent<heroInfoUI>().setInfo();
        heroInfoPanel.GetComponent<heroInfoUI>().showPassiveAndBuff();
        heroInfoPanel.transform.SetAsLastSibling();
        heroInfoPanel.SetActive(true);
    }
    //打开英雄装备面板
    public void openEquipmentPanel()
    {
        Time.timeScale = 0;
        equipmentPanel.GetComponent<heroEquipUI>().setImage();
        equipmentPanel.transform.SetAsLastSibling();
        equipmentPanel.SetActive(true);
    }
    //打开英雄牌组面板
    public void openDeckPanel()
    {
        Time.timeScale = 0;
        deckPanel.GetComponent<heroDeckUI>().setDeck();
        deckPanel.transform.SetAsLastSibling();
        deckPanel.SetActive(true);
    }

    public void restart()
    {
        // Scenes are loaded by name, so the names have to match scenes in the build settings.
        SceneManager.LoadScene("Battlefield");
    }

    public void back()
    {
        SceneManager.LoadScene("mainMenu");
    }
}
