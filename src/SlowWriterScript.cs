/*
 * Types a text into its TextMeshPro label one character at a time. Each (SCORE) token in the text
 * is first replaced with the game manager's current score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SlowWriterScript : MonoBehaviour
{
    [TextArea(10, 10)]
    public string textToWrite;

    public float writeSpeed;

    public TextMeshProUGUI thisTMP;
    public GM_Script gm;
    private bool writeNextCharacter;
    private string consumableString;

    private void Awake()
    {
        thisTMP = GetComponent<TextMeshProUGUI>();
        consumableString = textToWrite;

        // gm must already be assigned in the Inspector, since Awake reads its score and does not
        // look it up.
        string scoreText = gm.score.ToString();
        consumableString = consumableString.Replace("(SCORE)", scoreText);

        writeNextCharacter = true; // Kick off the writing script
    }

    private void Update()
    {        
        if (writeNextCharacter)
        {
            StartCoroutine(slowWrite()); // Run the "writing" script
        }
    }

    IEnumerator slowWrite()
    {
        // Cleared before the first yield, so Update starts no second coroutine while this one
        // waits.
        writeNextCharacter = false;

        // Wait a moment
        yield return new WaitForSeconds(writeSpeed);

        // Write first character
        if (consumableString.Length > 0)
        {
            // Appends to whatever text the label already holds. Once the string is used up, the
            // loop keeps running but writes nothing.
            thisTMP.SetText(thisTMP.text + consumableString[0], true);
            consumableString = consumableString.Substring(1);
        }

        // Allow the script to re-run 
        writeNextCharacter = true;
    }
}
