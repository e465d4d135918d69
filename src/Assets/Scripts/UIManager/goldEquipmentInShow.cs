using UnityEngine;
using UnityEngine.UI;

public class goldEquipmentInShow : MonoBehaviour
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
        des.text = equip.desc;
    }
}
