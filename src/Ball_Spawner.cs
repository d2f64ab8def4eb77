/*
 * Creates balls at this object's position and rotation under BallPool and adds each one to the
 * handler's balls list, so slow-time and shield reach it. Each spawn is gated by a
 * buttonBuffer-second cooldown and by maxBallCount; setting debugSpawn spawns one ball on the next
 * frame.
 */
using System;
using UnityEngine;

public class Ball_Spawner : MonoBehaviour
{
	public GameObject Ball;
	public Transform BallPool;
	public Ball_Handler bs;
	public int maxBallCount = 35;
	public float timeToHitAfterSpawn = 3;

	//button/debug spawning
	public float buttonBuffer;
	float buttonTimer;
	public bool debugSpawn, debugHit;

    void Update()
    {
		if(buttonTimer > 0)
		{
			buttonTimer -= Time.deltaTime;
		}
		
		if (debugSpawn)
		{
			spawnBall(false);
			debugSpawn = false;
		}
    }

	public void spawnBall(bool autoHit)
    {
		Debug.Log("Should spawn ball");
		if (buttonTimer <= 0 && bs.balls.Count < maxBallCount)
		{
			GameObject ball = Instantiate(Ball);
			ball.transform.SetPositionAndRotation(transform.position, transform.rotation);
			buttonTimer = buttonBuffer;

			ball.transform.SetParent(BallPool);

			if (autoHit)
			{
				// Auto-hit balls launch diagonally right and forward after timeToHitAfterSpawn
				// seconds unless a racket hits them first.
				StartCoroutine(ball.GetComponent<BallPhysics>().DelayMockHit(timeToHitAfterSpawn, Vector3.Normalize(Vector3.right + Vector3.forward)));
			}

			bs.balls.Add(ball);
		}
    }
}
