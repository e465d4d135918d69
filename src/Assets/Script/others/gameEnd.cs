/*
 * Runs the end screen: Start resets the time scale and the discard stage, starts music if it is
 * enabled and assigns three random pictures. Update then reveals the three parts one by one before
 * showing the return button, and back loads the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class gameEnd : MonoBehaviour
{
    public UnityEngine.GameObject[] part = new UnityEngine.GameObject[3];
    public UnityEngine.UI.Image[] imList = new UnityEngine.UI.Image[3];
    public List<UnityEngine.Sprite> jojoList = new List<UnityEngine.Sprite>();
    private float clock = 1.2f;
    private float t;
    private int index;
    public UnityEngine.GameObject reButton;
    public UnityEngine.AudioSource bgm;
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        discardStage.waitingCardList.Clear();
        discardStage.running = false;
        if (history.musicOn == true)
        {
            bgm.Play();
        }
        // Picks from a copy so jojoList stays unchanged, and removing each pick gives three
        // different sprites, which needs at least three in the list.
        List<Sprite> l = new List<Sprite>(jojoList);
        for (int i = 0; i < 3; i++)
        {
            int r = UnityEngine.Random.Range(0, l.Count);
            imList[i].sprite = l[r];
            l.Remove(l[r]);
        }
        index = 0;
        for (int i = 0; i < 3; i++)
        {
            part[i].SetActive(false);
        }
        reButton.SetActive(false);
        t = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (index < 3)
        {
            // Each part waits about 1.2 seconds, so part 0 shows near 1.2 s, part 1 near 2.4 s and
            // part 2 near 3.6 s.
            if (t < clock)
            {
                t += Time.deltaTime;
            }
            else
            {
                part[index].SetActive(true);
                t = 0;
                index += 1;
            }
        }
        // Raising index to 4 makes both branches skip from then on, so the button is enabled only
        // once.
        if (index == 3)
        {
            reButton.SetActive(true);
            index += 1;
        }
    }

    public void back()
    {
        SceneManager.LoadScene("mainMenu");
    }
}
