/*
 * Shows the icon for a monster skill. createIcon copies the image, ID, description and name from
 * an mSkill and hides the cooldown text. A click asks buffpassiveInfoUI to show the skill panel
 * beside the icon's panel. The pointer down and up handlers are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class skillIconUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Image icon;
    public Text cold;

    public string id;
    public string des;
    /// <summary>
    /// This field hides UnityEngine.Object.name. Code holding a skillIconUI reference reads the
    /// skill name, while code holding a Component or GameObject reference reads the object's name.
    /// </summary>
    public string name;
    public int cd;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void createIcon(mSkill ms)
    {
        string picture = ms.image;
        icon.sprite = Resources.Load(picture, typeof(Sprite)) as Sprite;
        id = ms.ID;
        des = ms.des;
        name = ms.name;

        // The cooldown text is hidden every time an icon is created.
        cold.gameObject.SetActive(false);
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }

    public void OnPointerUp(PointerEventData eventData)
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Vector3 p = Vector3.zero;

        // Skill icons always use the hero-info placement: past x = 400 the panel goes 220 to the
        // left, otherwise 220 to the right.
        p = new Vector3(transform.parent.parent.parent.transform.localPosition.x, 0, 0);
        if (p.x > 400)
        {
            p = p - new Vector3(220, 0, 0);
        }
        else
        {
            p = p + new Vector3(220, 0, 0);
        }

        buffpassiveInfoUI.instance.showSkillPanel(transform.parent, p);
    }
}
