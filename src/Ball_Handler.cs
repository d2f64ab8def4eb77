/*
 * Reads two controller inputs each frame and applies slow-time and shield to every ball in balls,
 * a list that Ball_Spawner fills. Update handles the inputs first and then takes one branch of a
 * chain. If the game is paused, all balls stop; on unpause they resume and slow-time is reapplied.
 * Active slow-time drains the GM's slowJuice; otherwise the juice recharges toward slowJuiceMax.
 * Once the juice runs out, slow-time stays locked until it refills to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.Interaction.Toolkit;

using UnityEngine.XR;
using UnityEngine.InputSystem;

public class Ball_Handler : MonoBehaviour
{
    public List<GameObject> balls;

    //Slow TIme
    public bool ballsSlowed = false;
    /// <summary>
    /// Records whether the slowdown screen effect is faded out, so FadeOut and FadeIn run once per
    /// transition.
    /// </summary>
    bool isSlowFXOn = false;

    //Shield
    public bool sheildUp = false;

    //Controls
    public InputActionReference slowButtonPress;
    public InputActionReference sheildButtonPress;

    //UI
    public GM_Script gm;

    public AudioSource slowdownFXAudio;
    bool slowdownFXAudioPlaying = false;

    /// <summary>
    /// hitSlowJuiceMin locks slow-time after the juice empties; ballsStopped remembers that a pause
    /// stopped the balls.
    /// </summary>
    bool hitSlowJuiceMin = false, ballsStopped = false;
    public void Update()
    {

        float slowButtonValue = slowButtonPress.action.ReadValue<float>();
        float sheildButtonValue =sheildButtonPress.action.ReadValue<float>();

        ballSpeedInput(slowButtonValue);
        ballSheildInput(sheildButtonValue);
        // stopBalls runs on every paused frame; BallPhysics.stopBall ignores the repeats.
        if(gm.isPaused)
        {
            stopBalls();
            ballsStopped = true;
            slowdownFXAudio.Stop();
            slowdownFXAudioPlaying = false;
        }
        else if(ballsStopped && !gm.isPaused)
        {
            unStopBalls();
            ballsStopped = false;
            if (ballsSlowed)
            {
                slowDownBalls();
            }
        }
        else if (ballsSlowed && gm.slowJuice > 0)
        {
            // The drain is per second: at rate 1, a full juice of 1 empties after one second of
            // held slow-time.
            gm.slowJuice -= gm.slowJuiceDrainRate * Time.deltaTime;
            gm.sceneMatHandler.setTealEmission(gm.slowJuice);

            if (!slowdownFXAudioPlaying)
            {
                slowdownFXAudio.Play();
                slowdownFXAudioPlaying = true;
            }
        }
        else if (gm.slowJuice < gm.slowJuiceMax)
        {
            // At 0.25 per second, juice refills from 0 to 1 in 4 seconds; the last frame's step
            // can carry it slightly past slowJuiceMax.
            gm.slowJuice += gm.slowJuiceChargeRate * Time.deltaTime;
            gm.sceneMatHandler.setTealEmission(gm.slowJuice);

            if(slowdownFXAudioPlaying)
            {
                slowdownFXAudio.Stop();
                slowdownFXAudioPlaying = false;
            }
        }
	}

    /// <summary>
    /// Raises sheildUp for hitBufferTime seconds after damage; it sets only this handler's flag,
    /// not each ball's inSheildMode.
    /// </summary>
    public IEnumerator hitBuffer(float hitBufferTime)
    {
        sheildUp = true;
        yield return new WaitForSeconds(hitBufferTime);
        sheildUp = false;
    }

    public void ballSpeedInput(float value)
    {
        // 0.1 is the press threshold on the analog input value.
        if (value >= 0.1f && !ballsSlowed && !hitSlowJuiceMin)
        {
            ballsSlowed = true;
            slowDownBalls();
        }
        else if (value < 0.1f && ballsSlowed)
        {
            ballsSlowed = false;
            unSlowDownBalls();
        }


        // While the juice is empty, slow-time is forced off every frame; the lock clears once the
        // juice reaches 1.
        if (gm.slowJuice <= 0)
        {
            hitSlowJuiceMin = true;
            ballsSlowed = false;
            unSlowDownBalls();
        }

        if (gm.slowJuice >= 1)
        {
            hitSlowJuiceMin = false;
        }



    }

    void slowDownBalls()
    {
        // Fades the slowdown effect once per transition, and not while paused.
        if(!isSlowFXOn && !gm.isPaused)
        {
            gm.slowdownFX.FadeOut();
	        isSlowFXOn = true;
        }

        foreach (GameObject ball in balls)
        {
            ball.GetComponent<BallPhysics>().slowDownBall();
        }
    }

    public void stopBalls()
    {
        foreach (GameObject ball in balls)
        {
            ball.GetComponent<BallPhysics>().stopBall(true);
        }
    }

    public void unStopBalls()
    {
        foreach (GameObject ball in balls)
        {
            ball.GetComponent<BallPhysics>().stopBall(false);
        }
    }

    void unSlowDownBalls()
    {
        if(isSlowFXOn)
        {
            gm.slowdownFX.FadeIn();
	        isSlowFXOn = false;
        }
        foreach (GameObject ball in balls)
        {
            ball.GetComponent<BallPhysics>().unSlowDownBall();
        }
    }

    public void ballSheildInput(float value)
    {
        // Shield state is copied to each ball, where dangerZoneTrigger reads it.
        if (value >= 0.1f && !sheildUp)
        {
            sheildUp = true;
            foreach(GameObject ball in balls)
            {
                ball.GetComponent<BallPhysics>().inSheildMode = true;
            }
            Debug.Log("Sheild Up!");
        }
        else if(value < 0.1f && sheildUp)
        {
            sheildUp = false;
            foreach (GameObject ball in balls)
            {
                ball.GetComponent<BallPhysics>().inSheildMode = false;
            }
            Debug.Log("Sheild Down!");
        }
    }
}
