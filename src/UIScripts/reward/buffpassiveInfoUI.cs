/*
 * Fills one shared popup with info rows, either for the passive and buff icons under a given
 * parent or for its skill icons, then places the list at a given position. Both methods follow the
 * same order: show the panel and bring it to the front, clear old rows, add one row per child of
 * the source, then move the list. Each row is a copy of one prefab, and its icon, label and
 * description texts are set from the source icon's component.
 */
using UnityEngine;
using UnityEngine.UI;

public class buffpassiveInfoUI : MonoBehaviour
{
    public GameObject buffpassivePanel;//里面有背景、滑动框
    public GameObject buffpassivePrefab;
    public Transform bpList;

    /// <summary>
    /// Set in Awake so other scripts can reach the popup without a reference; the last instance to
    /// wake is the one kept.
    /// </summary>
    public static buffpassiveInfoUI instance;

    void Awake()
    {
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

    public void showbuffpassivePanel(Transform content, Vector3 pos)//buff，被动，位置
    {
        buffpassivePanel.SetActive(true);
        // Moved to the end of its siblings, so it is drawn over the other panels under the same
        // parent.
        buffpassivePanel.transform.SetAsLastSibling();

        foreach (Transform item in bpList)
        {
            Destroy(item.gameObject);
        }

        for (int i = 0; i < content.childCount; i++)//被动和buff的子物体大小一样
        {
            // Children tagged neither passiveIcon nor buffIcon get no row.
            if (content.GetChild(i).tag == "passiveIcon")
            {
                passiveIconUI p = content.GetChild(i).gameObject.GetComponent<passiveIconUI>();
                GameObject g = Instantiate(buffpassivePrefab, bpList);
                g.GetComponent<buffpassiveInfoPrefabUI>().icon.sprite = p.icon.sprite;
                g.GetComponent<buffpassiveInfoPrefabUI>().duration.text = "被动";
                g.GetComponent<buffpassiveInfoPrefabUI>().des.text = p.des;
            }
            if (content.GetChild(i).tag == "buffIcon")
            {
                buffIconUI p = content.GetChild(i).gameObject.GetComponent<buffIconUI>();
                GameObject g = Instantiate(buffpassivePrefab, bpList);
                g.GetComponent<buffpassiveInfoPrefabUI>().icon.sprite = p.icon.sprite;
                // Wraps the buff's remaining-turn text, so a duration text of 3 reads 持续3回合.
                g.GetComponent<buffpassiveInfoPrefabUI>().duration.text = "持续" + p.duration.text + "回合";
                g.GetComponent<buffpassiveInfoPrefabUI>().des.text = p.des;
            }
        }
        

        bpList.parent.localPosition = pos;
    }

    public void showSkillPanel(Transform content, Vector3 pos)//技能
    {
        buffpassivePanel.SetActive(true);
        buffpassivePanel.transform.SetAsLastSibling();

        foreach (Transform item in bpList)
        {
            Destroy(item.gameObject);
        }

        for (int i = 0; i < content.childCount; i++)//被动和buff的子物体大小一样
        {
            skillIconUI p = content.GetChild(i).gameObject.GetComponent<skillIconUI>();
            GameObject g = Instantiate(buffpassivePrefab, bpList);
            g.GetComponent<buffpassiveInfoPrefabUI>().icon.sprite = p.icon.sprite;
            g.GetComponent<buffpassiveInfoPrefabUI>().duration.text = p.name;
            // Only skills with a positive cooldown get the suffix; cd 2 adds （冷却2回合）.
            if(p.cd > 0)
            {
                g.GetComponent<buffpassiveInfoPrefabUI>().duration.text += "（冷却" + p.cd.ToString() + "回合）";
            }
            g.GetComponent<buffpassiveInfoPrefabUI>().des.text = p.des;
           
        }

        bpList.parent.localPosition = pos;
    }
}
