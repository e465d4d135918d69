/*
 * Plays background music and one-shot sounds according to the on/off settings kept in history.
 * Start copies those settings into the optional toggles and starts the music chosen by musicType.
 * Changing a toggle writes the setting back to history and saves it with historyData.save. For
 * music, the change also starts or stops playback. Other scripts such as systemControl request
 * sounds by number through the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class musicControl : MonoBehaviour
{
    public AudioSource bgMusic;
    public AudioSource voice;
    public int musicType = 0; // 1、主界面 2、关卡界面 3、战斗过程 4、百科界面
    public Toggle mt;
    public Toggle vt;
    public static musicControl instance;
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // The toggles are optional, so scenes without settings controls can still play music.
        if (mt != null)
        {
            mt.isOn = history.musicOn;
        }
        if (vt != null)
        {
            vt.isOn = history.voiceOn;
        }
        playMusic();
    }

    // Update is called once per frame
    void Update()
    {

    }
    //改变背景音乐的选项
    public void changeMusic()
    {
        history.musicOn = mt.isOn;
        playMusic();
        historyData.save();
    }
    //改变声音的选项
    public void changeVoice()
    {
        history.voiceOn = vt.isOn;
        historyData.save();
    }
    //播放背景音乐
    public void playMusic()
    {
        // Music is stopped only when it is turned off and playing, and started only when it is
        // turned on and silent, so a second call while it is playing does not restart the clip.
        if (history.musicOn == false && bgMusic.isPlaying == true)
        {
            bgMusic.Stop();
        }
        if (history.musicOn == true && bgMusic.isPlaying == false)
        {
            bgMusic.loop = true;
            string path = "";
            // musicType selects the clip and the volume, with battle music quieter at 0.2. The
            // default 0 or an unknown type leaves path empty and returns before any loading, so
            // nothing plays.
            switch (musicType)
            {
                case 1:
                    bgMusic.volume = 0.5f;
                    path = "voice/主界面";
                    break;
                case 2:
                    bgMusic.volume = 0.5f;
                    path = "voice/关卡界面";
                    break;
                case 3:
                    bgMusic.volume = 0.2f;
                    path = "voice/战斗音乐";
                    break;
                case 4:
                    bgMusic.volume = 0.5f;
                    path = "voice/百科界面";
                    break;
            }
            if (path == "")
            {
                return;
            }
            bgMusic.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
            bgMusic.Play();
        }
    }
    //播放特殊音乐
    public void playVoice(int type)
    {
        // When sounds are off the request is dropped. heroDie requests type 2.
        if (history.voiceOn == false)
        {
            return;
        }
        string path = "";
        switch (type)
        {
            case 1:
                voice.volume = 0.5f;
                path = "voice/胜利";
                break;
            case 2:
                voice.volume = 0.5f;
                path = "voice/失败";
                break;
            case 3:
                voice.volume = 0.5f;
                path = "voice/滴水的魔法";
                break;
        }
        voice.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
        voice.Play();
    }
}
