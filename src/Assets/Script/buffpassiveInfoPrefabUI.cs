using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Only holds references to the icon, duration and description elements; it has no behaviour of its
/// own.
/// </summary>
public class buffpassiveInfoPrefabUI : MonoBehaviour {
    public Image icon;
    public Text duration;
    public Text des;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
}
