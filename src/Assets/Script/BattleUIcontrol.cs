/*
 * Shows floating battle text on the Canvas: damage numbers, energy gains, monster skill names and
 * a turn-end notice. Damage batches are queued as damageUI entries in damageUIList, and Update
 * takes them off the queue one entry per wave with at least 0.3 seconds between waves, so hits
 * queued in the same frame still appear as separate waves. Every popup is a damageText copy
 * parented to the object named Canvas and wrapped in a rich-text color tag. It fades in while
 * rising 30 units over 0.5 seconds and is destroyed after 0.7 seconds. Other scripts reach the
 * component through the static instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// One queued wave of popups. position, damage and type are parallel lists read by the same index;
/// effectList may be shorter, and positions past its end get no particle effect.
/// </summary>
public class damageUI
{
    public List<Vector3> position = new List<Vector3>();
    public List<int> damage = new List<int>();
    public List<int> type = new List<int>();
    public List<string> effectList = new List<string>();
    public int colorType = 1; // 1 红色  2绿色 3 青色 

}
public class BattleUIcontrol : MonoBehaviour {
    public GameObject damageText;
    public Transform mpIcon;

    public List<damageUI> damageUIList = new List<damageUI>();
    public damageUI suckblood = new damageUI();

    /// <summary>
    /// cooldown blocks the queue while clarm adds up elapsed seconds; together they space waves at
    /// least 0.3 seconds apart.
    /// </summary>
    bool cooldown = false;
    float clarm = 0;
    public static BattleUIcontrol instance;
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if(cooldown == false)
        {
            if (damageUIList.Count > 0)
            {
                cooldown = true;
                // The loop count comes from position, so damage and type need at least as many
                // entries as position.
                for (int i = 0; i < damageUIList[0].position.Count; i++)
                {
                    showDamage(damageUIList[0].position[i], damageUIList[0].damage[i], damageUIList[0].type[i], damageUIList[0].colorType);
                    if (i < damageUIList[0].effectList.Count)
                    {
                        particleControl.instance.createEffect(damageUIList[0].position[i], damageUIList[0].effectList[i]);
                    }
                }
                // Removing the head only after showing it keeps first-in, first-out order; the
                // next entry waits for the cooldown to end.
                damageUIList.Remove(damageUIList[0]);
                
            }
        }
        else
        {
            // At 60 fps about 18 frames add deltaTime before clarm reaches 0.3. The frame that
            // reaches it clears cooldown, so the next wave starts one frame later. Time.deltaTime
            // is scaled, so the queue pauses while Time.timeScale is 0.
            if (clarm >= 0.3f)
            {
                cooldown = false;
                clarm = 0;
            }
            else
            {
                clarm += Time.deltaTime;
            }
        }
	}
    /// <summary>
    /// type 1 shows the plain number, 2 the number with a critical suffix, and 3 a dodge word with
    /// no number; any other type leaves the text empty. A colortype outside 1 to 3 adds no color
    /// tag, so the prefab's own text color shows.
    /// </summary>
    public void showDamage(Vector3 p,int damage,int type,int colortype)
    {  // 1 对怪物 数字  2 暴击 3 miss  
        Transform parentTransform = GameObject.Find("Canvas").transform;
        GameObject hurtNum = GameObject.Instantiate(damageText, parentTransform);
        // Popups start 50 units above the given Canvas-local point.
        hurtNum.transform.localPosition = p + new Vector3(0, 50, 0);
        string text = "";
        switch (type)
        {
            case 1:
                text = damage.ToString();
                break;
            case 2:
                text = damage.ToString() + "暴击！";
                break;
            case 3:
                text = "闪避";
                break;
        }
        if(colortype == 1)
        {
            text = "<color=#ff5e2f>" + text + "</color>";
        }
        else if(colortype == 2)
        {
            text = "<color=#2af31e>" + text + "</color>";
        }
        else if(colortype == 3)
        {
            text = "<color=#1ef2f3>" + text + "</color>";
        }
        
        hurtNum.GetComponent<Text>().text = text;
        Graphic hurt = hurtNum.GetComponent<Graphic>();
        RectTransform hurtTransform = hurt.rectTransform;
        // Alpha starts at zero so that the DOColor tween fades the text in from invisible to fully
        // opaque.
        Color c = hurt.color;
        c.a = 0;
        hurt.color = c;

        Sequence s = DOTween.Sequence();
        Tweener t1 = hurtTransform.DOLocalMoveY(hurtTransform.localPosition.y + 30, 0.5f);
        Tweener t2 = hurt.DOColor(new Color(c.r, c.g, c.b, 1f), 0.5f);
        // Append followed by Join runs the rise and the fade together over the same 0.5 seconds.
        s.Append(t1);
        s.Join(t2);
        // Destroying at 0.7 seconds leaves the finished popup fully visible for 0.2 seconds before
        // it disappears.
        Destroy(hurtNum, 0.7f);
    }
    public void showEnergy(int e)
    {
        
        Transform parentTransform = GameObject.Find("Canvas").transform;
        GameObject hurtNum = GameObject.Instantiate(damageText, parentTransform);
        // The position is the MP icon's offset inside its parent plus the parent's own local
        // offset, lifted 50 units.
        hurtNum.transform.localPosition = mpIcon.localPosition + mpIcon.parent.localPosition + new Vector3(0, 50, 0);
        string text = e.ToString();
       
            text = "<color=#5879ff>" + text + "</color>";
        

        hurtNum.GetComponent<Text>().text = text;
        Graphic hurt = hurtNum.GetComponent<Graphic>();
        RectTransform hurtTransform = hurt.rectTransform;
        Color c = hurt.color;
        c.a = 0;
        hurt.color = c;

        Sequence s = DOTween.Sequence();
        Tweener t1 = hurtTransform.DOLocalMoveY(hurtTransform.localPosition.y + 30, 0.5f);
        Tweener t2 = hurt.DOColor(new Color(c.r, c.g, c.b, 1f), 0.5f);
        s.Append(t1);
        s.Join(t2);
        Destroy(hurtNum, 0.7f);
    }
    public void showMSkillName(Vector3 p, string name)
    {  
        Transform parentTransform = GameObject.Find("Canvas").transform;
        GameObject hurtNum = GameObject.Instantiate(damageText, parentTransform);
        // Skill names are placed 50 units below p, the opposite offset to damage numbers shown at
        // the same point.
        hurtNum.transform.localPosition = p + new Vector3(0, -50, 0);
        string text = name;
        
        text = "<color=#ffff78>" + text + "</color>";
        
        hurtNum.GetComponent<Text>().text = text;
        Graphic hurt = hurtNum.GetComponent<Graphic>();
        RectTransform hurtTransform = hurt.rectTransform;
        Color c = hurt.color;
        c.a = 0;
        hurt.color = c;

        Sequence s = DOTween.Sequence();
        Tweener t1 = hurtTransform.DOLocalMoveY(hurtTransform.localPosition.y + 30, 0.5f);
        Tweener t2 = hurt.DOColor(new Color(c.r, c.g, c.b, 1f), 0.5f);
        s.Append(t1);
        s.Join(t2);
        Destroy(hurtNum, 0.7f);
    }
    public void showTurnEnd()
    {

        Transform parentTransform = GameObject.Find("Canvas").transform;
        GameObject hurtNum = GameObject.Instantiate(damageText, parentTransform);
        // The turn-end notice uses a fixed position that does not depend on any unit.
        hurtNum.transform.localPosition = new Vector3(0, 50, 0);
        string text = "回合结束";

        text = "<color=#ffff78>" + text + "</color>";


        hurtNum.GetComponent<Text>().text = text;
        Graphic hurt = hurtNum.GetComponent<Graphic>();
        RectTransform hurtTransform = hurt.rectTransform;
        Color c = hurt.color;
        c.a = 0;
        hurt.color = c;

        Sequence s = DOTween.Sequence();
        Tweener t1 = hurtTransform.DOLocalMoveY(hurtTransform.localPosition.y + 30, 0.5f);
        Tweener t2 = hurt.DOColor(new Color(c.r, c.g, c.b, 1f), 0.5f);
        s.Append(t1);
        s.Join(t2);
        Destroy(hurtNum, 0.7f);
    }
}
