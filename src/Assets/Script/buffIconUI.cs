/*
 * Shows the icon for one buff in a buff or passive list. createIcon fills the sprite, the
 * description and the remaining-duration counter from a buffInformation. A click asks
 * buffpassiveInfoUI to show the details panel for the icon's parent list, at a position set by
 * descriptionLocationType. The pointer down and up handlers are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class buffIconUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public Image icon;
    public Text duration;

    /// <summary>
    /// Holds the buff description with the {0} placeholder already filled in.
    /// </summary>
    public string des;

    [HideInInspector]
    public int descriptionLocationType = 1;  // 1、英雄信息 2、牌组信息
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void createIcon(buffInformation buff)
    {
        string picture = buff.picture;
        string desc = buff.desc;
        int duration = buff.duration;
        // The path is relative to a Resources folder; if no sprite is found the cast yields null
        // and the image shows no sprite.
        icon.sprite = Resources.Load(picture, typeof(Sprite)) as Sprite;
        string value = buff.attrValue.ToString();
        // An attrValue of 5 becomes "+5" and -3 stays "-3"; a value of 0 gets no sign.
        if (buff.attrValue > 0)  //正面效果
        {
            value = "+" + value + "";

        }
        // For example, "ATK {0}" with attrValue 5 becomes "ATK +5".
        desc = desc.Replace("{0}", value);
        des = desc;
        // A duration of -1 marks a buff without expiry, so the counter is left blank.
        if (duration != -1)
        {
            this.duration.text = duration.ToString();
        }
        else
        {
            this.duration.text = "";
        }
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
        if (descriptionLocationType == 1)
        {
            // The x of the great-grandparent transform is used. Past x = 400 the panel goes 220
            // units to the left, otherwise 220 to the right: x = 500 gives 280 and x = 100 gives
            // 320.
            p = new Vector3(transform.parent.parent.parent.transform.localPosition.x, 0, 0);
            if (p.x > 400)
            {
                p = p - new Vector3(220, 0, 0);
            }
            else
            {
                p = p + new Vector3(220, 0, 0);
            }
        }
        // Type 2 uses a fixed x of 437; any other type leaves p at zero.
        if (descriptionLocationType == 2)
        {
            p = new Vector3(437, 0, 0);
        }
        buffpassiveInfoUI.instance.showbuffpassivePanel(transform.parent, p);
    }
}
