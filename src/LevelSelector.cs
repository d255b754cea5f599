/*
 * Lets the player pick a starting level from 1, 4, 8 and 12 and begin a run with it. next and
 * previous move a clamped index over that list and show its number. The play button is shown for
 * level 1 always, and for 4, 8 and 12 only once their load counts, saved by the game scene under
 * l4, l8 and l12, reach 3; otherwise a notification appears. play stores the choice as both
 * current and starting level, sets isFirstLevel and loads scene1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelector : MonoBehaviour
{

    public Text levelname;

    public GameObject notification;

    public GameObject nextButton;
    public GameObject prevButton;
    public GameObject playButton;

    /// <summary>
    /// Index into levels, kept within 0..3.
    /// </summary>
    int currentindex;

    /// <summary>
    /// Level numbers as strings; they are shown as text and parsed back to ints.
    /// </summary>
    string[] levels;

    /// <summary>
    /// Read once in Start.
    /// </summary>
    int level4count, level8count, level12count;

    // Use this for initialization
    void Start()
    {
        levels = new string[4];
        levels[0] = "1";
        levels[1] = "4";
        levels[2] = "8";
        levels[3] = "12";

        levelname.text = levels[0];
        currentindex = 0;

        level4count = PlayerPrefs.GetInt("l4");
        level8count = PlayerPrefs.GetInt("l8");
        level12count = PlayerPrefs.GetInt("l12");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void next()
    {

        currentindex++;
        // Clamps at the last entry, so pressing next on level 12 keeps 12 shown.
        if (currentindex > 3)
        {
            currentindex = 3;
        }


        levelname.text = levels[currentindex];

        // Levels 4, 8 and 12 stay locked, with play hidden and the notification shown, until each
        // has been loaded at least 3 times.
        int levelValue = int.Parse(levels[currentindex]);
        if (levelValue == 4)
        {
            if (level4count < 3)
            {
                playButton.SetActive(false);
                notification.SetActive(true);
            }
            else
            {
                playButton.SetActive(true);
                notification.SetActive(false);
            }
        }
        if (levelValue == 8)
        {
            if (level8count < 3)
            {
                playButton.SetActive(false);
                notification.SetActive(true);
            }
            else
            {
                playButton.SetActive(true);
                notification.SetActive(false);
            }
        }
        if (levelValue == 12)
        {
            if (level12count < 3)
            {
                playButton.SetActive(false);
                notification.SetActive(true);
            }
            else
            {
                playButton.SetActive(true);
                notification.SetActive(false);
            }
        }
        if (levelValue == 1)
        {
            playButton.SetActive(true);
            notification.SetActive(false);
        }

    }

    public void previous()
    {
        // Mirrors next, but clamps at the first entry.
        currentindex--;
        if (currentindex < 0)
        {
            currentindex = 0;
        }

        levelname.text = levels[currentindex];
        int levelValue = int.Parse(levels[currentindex]);
        if (levelValue == 4)
        {
            if (level4count < 3)
            {
                playButton.SetActive(false);
                notification.SetActive(true);
            }
            else
            {
                playButton.SetActive(true);
                notification.SetActive(false);
            }
        }
        if (levelValue == 8)
        {
            if (level8count < 3)
            {
                playButton.SetActive(false);
                notification.SetActive(true);
            }
            else
            {
                playButton.SetActive(true);
                notification.SetActive(false);
            }
        }
        if (levelValue == 12)
        {
            if (level12count < 3)
            {
                playButton.SetActive(false);
                notification.SetActive(true);
            }
            else
            {
                playButton.SetActive(true);
                notification.SetActive(false);
            }
        }
        if (levelValue == 1)
        {
            playButton.SetActive(true);
            notification.SetActive(false);
        }
    }

    /// <summary>
    /// isFirstLevel makes the game scene's Start seed a fresh run, and startingLevel is where
    /// restart returns.
    /// </summary>
    public void play()
    {
        PlayerPrefs.SetInt("currentLevel", int.Parse(levels[currentindex]));
        PlayerPrefs.SetInt("isFirstLevel", 1);
        PlayerPrefs.SetInt("startingLevel", int.Parse(levels[currentindex]));
        Application.LoadLevel("scene1");
    }
}
