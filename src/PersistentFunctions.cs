/*
 * Keeps one object alive across scene loads that holds the player's handedness and a fixed-size
 * high-score table, both stored in the sibling persistentDataScript component. Start checks for a
 * duplicate, caches that component, optionally wipes the save, then loads from SaveSystem. Changes
 * made through switchHand, setHighScore or ClearData are written straight back to disk. Scene
 * changes go through LoadScene, which fades the screen out before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PersistentFunctions : MonoBehaviour
{
    // Variables Used
    public persistentDataScript psScript;
    public bool Debug_Toggle;
    private const int highScoreSize = 10;

    // Screen fader values
    private bool fadingIn = false;
    private bool fadingOut = false;
    private Material fadingMat;

    void Start()
    {
        singletonCheck();
        psScript = this.gameObject.GetComponent<persistentDataScript>();
        DontDestroyOnLoad(this.gameObject);

        // ClearData writes the defaults to disk, so the LoadData that follows reads back a blank
        // profile.
        if (psScript.debug_ClearDataOnLoad)
        {
            ClearData();
        }

        LoadData();
    }

    void singletonCheck()
    {
        // When more than one object tagged Persistent exists, this component's object is
        // destroyed.
        if (GameObject.FindGameObjectsWithTag("Persistent").Length > 1)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (Debug_Toggle)
        {
            // Random.Range with int arguments excludes the upper bound, so the test score is 1 to
            // 999. The flag is reset so each toggle inserts only one score.
            setHighScore(Random.Range(1, 1000));

            Debug_Toggle = false;
        }
    }

    public void switchHand()
    {
        if (psScript.isLeftHanded)
        {
            psScript.isLeftHanded = false;
            SaveData();
        }
        else
        {
            psScript.isLeftHanded = true;
            SaveData();
        }
    }

    public bool getHand()
    {
        return psScript.isLeftHanded;
    }

    public void SaveData()
    {
        SaveSystem.SaveData(psScript);
    }

    public void LoadData()
    {
        PlayerData data = SaveSystem.LoadPlayer();

        // A null result means the save file was missing or unreadable. The defaults are then an
        // unset hand and a zeroed table of highScoreSize entries.
        if (data != null)
        {
            psScript.isLeftHanded = data.isLeftHanded;
            psScript.highScores = data.highScores;
        }
        else
        {
            psScript.isLeftHanded = false;
            psScript.highScores = new int[highScoreSize];
        }
    }

    public void ClearData()
    {
        psScript.isLeftHanded = false;
        psScript.highScores = new int[highScoreSize];
        SaveData();
    }

    #region SceneTransitions
    public void LoadScene(int sceneIndex)
    {
        StartCoroutine(loadSceneTransition(sceneIndex));
    }

    IEnumerator loadSceneTransition(int sceneIndex)
    {
        FadeScreen fsScript = GameObject.FindGameObjectWithTag("FaderQuad").GetComponent<FadeScreen>();
        fsScript.FadeOut();
        // The extra 0.1 s lets the fade finish before the scene is replaced.
        yield return new WaitForSeconds(fsScript.fadeDuration + 0.1f);
        SceneManager.LoadScene(sceneIndex);
    }

    #endregion

    #region Highscore Getters & Setters
    public bool setHighScore(int incomingScore)
    {
        // Inserts incomingScore in descending order and shifts lower entries down one slot,
        // dropping the last one. Example: [50,30,10] with 40 gives [50,40,30]. A score equal to an
        // entry goes after it. A score not above any entry leaves the table unchanged and returns
        // false. The save runs either way.
        bool isNewHighscore = false;
        int incomingLength = psScript.highScores.Length;
        int[] arrayToApply = new int[incomingLength];

        for (int i = 0; i < incomingLength; i++)
        {
            int scoreFound = psScript.highScores[i];

            if (isNewHighscore)
            {
                // After the insert, each slot takes the old entry one position above it.
                arrayToApply[i] = psScript.highScores[i - 1];
            }
            else if (incomingScore > scoreFound)
            {
                arrayToApply[i] = incomingScore;
                isNewHighscore = true;
            }
            else
            {
                arrayToApply[i] = scoreFound;
            }
        }

        psScript.highScores = arrayToApply;
        SaveData();
        return isNewHighscore;
    }

    public int[] getHighScores() { return psScript.highScores; }
    #endregion

    public void QuitGame() { Application.Quit(); }
}
