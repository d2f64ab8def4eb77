/*
 * Runs the intro menu screen. Update looks up the object tagged Persistent each frame until it is
 * found, then fills the high-score labels once and starts a delayed fade-in. A coroutine also
 * prepends a random digit to the Score Attack text every 0.1 s, and Update restarts it each time
 * it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GM_IntroScene : MonoBehaviour
{
	public TextMeshProUGUI[] HighScores;
	public TextMeshProUGUI ScoreAttackUI;

	public PersistentFunctions pfScript;
	public bool sceneLoaded = false;

	public FadeScreen fadeScreen;

	// Start is called before the first frame update
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	    // fadeInDelay sets sceneLoaded right away, so this block runs only on the first frame that
	    // pfScript is present.
	    if(!sceneLoaded)
	    {
		    if (!pfScript)
		    {
			    pfScript = GameObject.FindGameObjectWithTag("Persistent").GetComponent<PersistentFunctions>();
			    return;
		    }
		    else
		    {
			   int[] highScores = pfScript.getHighScores();	
			   if(highScores != null)
			   {
				   setUIHighScores(highScores);
			   }
			   StartCoroutine(fadeInDelay());
		    }
	    }

	    // loadNextNumber stays false while a coroutine waits, so only one runs at a time.
	    if(loadNextNumber)
	    {
		    StartCoroutine(funNumberGenerator());
	    }
	}

	private void setUIHighScores(int[] highScores)
	{
		// Requires at least as many HighScores labels as scores. From #10 on, the space before the
		// colon is dropped ("#9 : 120", "#10: 120") so the columns line up.
		for(int i=0; i<highScores.Length; i++)
		{
			string tempScore = "#" + (i + 1);
			if(i >= 9)
				tempScore += ": ";
			else
				tempScore += " : ";
			
			tempScore += highScores[i].ToString();
			HighScores[i].SetText(tempScore);
		}
	
	}

	bool loadNextNumber = true;
	IEnumerator funNumberGenerator()
	{
		loadNextNumber = false;
		
		yield return new WaitForSeconds(0.1f);

		// The int bound is exclusive, so digits are 0 to 9.
		string num = Random.Range(0, 10).ToString();
		int currentLength = ScoreAttackUI.text.Length;
		string tempText = "";

		// Past 106 characters the last character is removed after each insert, so the text stays
		// at 107.
		if(currentLength > 106)
		{
			tempText = ScoreAttackUI.text.Insert(0, num);
			tempText = tempText.Remove(tempText.Length - 1);
		}
		else
		{
			tempText = num + ScoreAttackUI.text;

		}
		ScoreAttackUI.SetText(tempText);
		loadNextNumber = true;
	}

	IEnumerator fadeInDelay()
	{
		sceneLoaded = true;
		yield return new WaitForSeconds(1.5f);
		
		fadeScreen.FadeIn();
	}

    public void LoadScene(int sceneIndex)
    {
        pfScript.LoadScene(sceneIndex);
    }
}
