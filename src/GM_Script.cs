/*
 * Holds the game state that other scripts share: score, health, slow-time juice and the pause and
 * game-over flags. Start finds persistent data, falling back to an object named ShadowGO, sets the
 * racket hand, fades in and schedules the first ball. Each back-wall score counts down the current
 * ballSpawnInterval entry and spawns a ball when it reaches zero. Damage can end the game and save
 * the high score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GM_Script : MonoBehaviour
{
	public int score = 0;
	public int health = 0;
	public bool isGameIntro = true;
	public bool isGameOver = false;

	//Slow Juice
	public float slowJuice = 1;
	[HideInInspector]
	public float slowJuiceMax = 1;
	public float slowJuiceDrainRate = 1;
	public float slowJuiceChargeRate = 0.25f;

	public float hitBufferTime = 2;

	/// <summary>
	/// Back-wall scores needed before each extra ball; the entries are used in order and the last
	/// one repeats.
	/// </summary>
	public int[] ballSpawnInterval = new int[5];

	public UI_ScoreText scoreText;
	public Scene_Material_Handler sceneMatHandler;
	public Ball_Spawner ballSpawner;
	public UI_Manager UIMan;

	public GameObject slowdownPostProcessing;
	public GameObject impactFXPool;

	public SlowdownFXScript slowdownFX;

	public persistentDataScript pdScript;
	public PersistentFunctions pfScript;

	public FadeScreen fsSCript;

	public int backWallHits = 0;

	public bool isPaused = false;
	public bool autoHitBalls;

	int currentSpawnIndex;
	int maxInterval;

	void Start()
	{
		GameObject persistent = GameObject.FindGameObjectWithTag("Persistent");

		if (!persistent)
		{
			GameObject shadowObj = GameObject.Find("ShadowGO");
			pdScript = shadowObj.GetComponent<persistentDataScript>();
			pfScript = shadowObj.GetComponent<PersistentFunctions>();
		}
		else
		{
			pdScript = persistent.GetComponent<persistentDataScript>();
			pfScript = persistent.GetComponent<PersistentFunctions>();
		}

		if (pfScript)
		{
			bool handedness = pfScript.getHand();
			UIMan.racketGO.GetComponent<RacketScript>().setTennisHand(handedness);
		}
		else
		{
			UIMan.racketGO.GetComponent<RacketScript>().setTennisHand(false);
		}        

        // slowJuiceMax takes the starting juice value set in the inspector.
        slowJuiceMax = slowJuice;

		// The last interval is copied because addScore counts the array entries down in place.
		maxInterval = ballSpawnInterval[ballSpawnInterval.Length - 1];

		fsSCript.FadeIn();

		StartCoroutine(firstSpawnDelay());
	}    
    
	IEnumerator firstSpawnDelay()
	{
		// Waits for the fade plus 2 s before the first spawn.
		yield return new WaitForSeconds(2 + fsSCript.fadeDuration);
		ballSpawner.spawnBall(autoHitBalls);
	}

    public void LoadScene(int sceneIndex)
    {
        pfScript.LoadScene(sceneIndex);
    }

	public void addScore(int newScore)
	{

		if(!isGameOver)
		{
			score += newScore;
			scoreText.setPlayerStatus(score, health);

			backWallHits++;

			ballSpawnInterval[currentSpawnIndex]--;

			// With intervals {3,5}, the third score spawns a ball and moves on to 5; once the last
			// entry reaches zero, it resets to 5 and a ball spawns every 5 scores.
			if (ballSpawnInterval[currentSpawnIndex] <= 0)
			{
				if (currentSpawnIndex != ballSpawnInterval.Length - 1)
				{
					currentSpawnIndex++;
				}
				else
				{
					ballSpawnInterval[currentSpawnIndex] = maxInterval;
				}
				ballSpawner.spawnBall(true);
				
			}
		}
		
	}

	public void removeHealth(int healthToRemove)
	{
		// At 1 health or less, any hit ends the game with health 0, whatever healthToRemove is.
		if (health <= 1)
		{
			health = 0;
			gameOver();
		}
		else
		{
			health -= healthToRemove;
		}
		scoreText.setPlayerStatus(score, health);
		StartCoroutine(sceneMatHandler.flashSceneLines());
		// Starts the handler's brief shield after damage.
		StartCoroutine(ballSpawner.bs.hitBuffer(hitBufferTime));
		
	}

	public void gameOver()
	{
		isGameOver = true;
		// Game over also sets isPaused, which makes Ball_Handler stop all balls.
		isPaused = true;
		UIMan.setEndGameUI(true);

		pfScript.setHighScore(score);
	}

	public void gameStart()
	{
		isGameIntro = false;
		UIMan.setBasicStartUI(false);
	}

	public void gameMenu()
	{
		if(!UIMan.gameMenuActive)
		{
			UIMan.setGameMenuActive(true);
			isPaused = true;
		}
		else
		{
			UIMan.setGameMenuActive(false);
			isPaused = false;
		}
	}
}
