/*
 * Spawns a named effect prefab, loaded from Resources, under the object named Canvas at a local
 * position and removes it after 0.7 seconds; BattleUIcontrol calls it for each queued hit that has
 * an effect name.
 */
using UnityEngine;

public class particleControl : MonoBehaviour
{
    GameObject efPrefab;
    GameObject other;
    public static particleControl instance;
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void createEffect(Vector3 p,string name)
    {
        Transform parentTransform = GameObject.Find("Canvas").transform;
        // efPrefab and other hold only the latest load and instance; each call overwrites both.
        efPrefab = Resources.Load(name, typeof(GameObject)) as GameObject;
        other = GameObject.Instantiate(efPrefab, parentTransform);
        if(other == null)
        {
            return;
        }
        other.transform.localPosition = p;
        // The 0.7-second lifetime matches the lifetime of the damage popups.
        Destroy(other, 0.7f);
    }
}
