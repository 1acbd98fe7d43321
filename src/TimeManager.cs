/*
 * Tracks minutes spent on top of an 8:00 start and, whenever addTime runs, rewrites the clock, the
 * end-screen time and the highscore minutes. Start calls it with 0 to draw the first clock.
 */
using UnityEngine;
using TMPro;

public class TimeManager : MonoBehaviour
{
    public int timeSpent;
    public TextMeshProUGUI minuteCounter;
    public TextMeshProUGUI endTextCounter;
    public TextMeshProUGUI endTextOnlySpentTime;
    public int startTime = 8 * 60;
    public GameObject highscoresTable;
    void Start()
    {
        timeSpent = 0;
        addTime(0);
    }

    void Update()
    {
        
    }

    //mērī laiku
    public void addTime(int timeToAdd) {
        timeSpent += timeToAdd;

        int time = startTime + timeSpent;

        int hours = time / 60;
        int minutes = time % 60;

        //pāries dienā
        if (hours >= 24) {
            // Wraps past midnight: a time of 1500 gives hour 25, shown as 1.
            hours -= 24 * (hours / 24);
        }

        // Pads single-digit minutes: the start of 480 plus 125 spent is 605, shown as 10:05.
        if (minutes >= 10) {
            minuteCounter.text = "Laiks: " + hours + ":" + minutes + " ";
            endTextCounter.text = "Laiks: " + hours + ":" + minutes + " ";
        } else {
            minuteCounter.text = "Laiks: " + hours + ":0" + minutes + " ";
            endTextCounter.text = "Laiks: " + hours + ":0" + minutes + " ";
        }

        int spentHours = timeSpent / 60;
        int spentMinutes = timeSpent % 60;

        //pāries dienā
        if (spentHours >= 24) {
            spentHours -= 24 * (spentHours / 24);
        }

        // The three branches choose the wording for no hours, one hour, or several.
        if (spentHours == 0) {
            endTextOnlySpentTime.text = "Kopā eksursijā pavadījāt: " + spentMinutes + " min. ";
        } else if (spentHours == 1) {
            endTextOnlySpentTime.text = "Kopā eksursijā pavadījāt: " + spentHours + " stundu un " + spentMinutes + " min. ";
        } else {
            endTextOnlySpentTime.text = "Kopā eksursijā pavadījāt: " + spentHours + " stundas un " + spentMinutes + " min. ";
        }

        // Keeps the highscore table's minutes in step, so a later addEntry saves the latest total.
        highscoresTable.GetComponent<highscoreTable>().minutes = timeSpent;
    }



}
