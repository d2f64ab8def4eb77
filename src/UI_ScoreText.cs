/*
 * Writes the score, zero-padded to ten digits, into a child TextMeshPro label. In debug mode it
 * adds health on a second line.
 */
using UnityEngine;
using TMPro;

public class UI_ScoreText : MonoBehaviour
{
    private TextMeshProUGUI textOutput;
    public bool isDebug;

    private void Awake()
    {
        textOutput = GetComponentInChildren<TextMeshProUGUI>();
    }    

    public void setPlayerStatus(int gmScore, int gmHealth)
    {
        string incomingString;
        

        if (isDebug) 
        {
            // D10 pads to ten digits, so a score of 42 shows as 0000000042.
            incomingString = "Score: " + gmScore.ToString("D10") + "\r\n";
            incomingString = incomingString + "Health: " + gmHealth.ToString() + "\r\n";

            textOutput.SetText(incomingString);
        } else
        {
            incomingString = gmScore.ToString("D10");
            textOutput.SetText(incomingString);
        }


    }
}
