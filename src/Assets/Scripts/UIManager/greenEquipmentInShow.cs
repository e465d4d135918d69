/*
 * Fills one suit-equipment row, taking its icon and name from equip. Its description lists every
 * entry in loadJson.allEquipment.allSuitInformation whose suitID matches equip.suitID.
 */
using UnityEngine;
using UnityEngine.UI;

public class greenEquipmentInShow : MonoBehaviour
{
    public Image im;
    public Text name;
    public Text des;
    public equipmentInformation equip;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setInfo()
    {
        im.sprite = Resources.Load<Sprite>(equip.image);
        name.text = equip.name;

        // No match leaves the text empty; matches for 2 and 4 pieces give "2件套:desc\n4件套:desc\n"
        // in table order.
        string tip = "";
        for(int i=0;i< loadJson.allEquipment.allSuitInformation.Count; i++)
        {
            suitInformation suit = loadJson.allEquipment.allSuitInformation[i];
            if(suit.suitID == equip.suitID)
            {
                string t1 = suit.number.ToString()+"件套:";
                t1 = t1 + suit.desc;
                t1 = t1 + "\n";
                tip += t1;
            }
        }

        des.text = tip;

        
    }
}
