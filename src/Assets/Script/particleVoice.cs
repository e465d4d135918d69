using UnityEngine;

public class particleVoice : MonoBehaviour
{
    public AudioSource au;
    // Use this for initialization
    void Start()
    {
        // Plays once on spawn, and only if voiceOn is true at that moment; turning it on later
        // does not start this sound.
        if(history.voiceOn == false)
        {
            return;
        }
        au.Play();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
