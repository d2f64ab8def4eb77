/*
 * Drives one ball's movement and scoring. FixedUpdate caps the rigidbody's speed at the speed
 * field every physics step, and the other methods change that cap for slow-time, pauses and racket
 * hits. Update stores each frame's velocity so Bounce can reflect the approach direction rather
 * than the velocity after contact. Triggers record which goal rings hold the ball, and a back-wall
 * bounce reads those flags to score. Ball_Handler calls slowDownBall, unSlowDownBall and stopBall
 * on each ball and sets inSheildMode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallPhysics : MonoBehaviour
{
	/// <summary>
	/// Acceleration scale toward the player's head after a back-wall bounce; it multiplies the
	/// unnormalized offset, so a farther head pulls harder.
	/// </summary>
	[SerializeField] [Tooltip("nudge the bounce towards the player")]
	float aimAssist = 20;

	/// <summary>
	/// Speed caps in units per second: defaultSpeed normally, speedAfterHit for
	/// time_SpeedUpAfterHit seconds after a racket hit, speedSlowdown during slow-time.
	/// </summary>
	[SerializeField] float defaultSpeed = 4;
	[SerializeField] float speedAfterHit = 7;
	[SerializeField] float speedSlowdown = 3;
	[SerializeField] float time_SpeedUpAfterHit = 1;

	[SerializeField] GameObject impactFX;

	[SerializeField] BallSoundManager BallSM;

	/// <summary>
	/// Current cap that FixedUpdate clamps to; stopBall sets it to zero, which holds the ball
	/// still.
	/// </summary>
	float speed;
	Vector3 lastFrameVelocity;
	Rigidbody rb;
	Transform playerHead;
	/// <summary>
	/// Seconds the ball stays on the Ignore Player layer after a racket hit.
	/// </summary>
	const float racketCollisionDisabledTime = 0.3f;
	/// <summary>
	/// Set on a racket hit and not cleared here; it cancels a pending DelayMockHit.
	/// </summary>
	bool hasBeenHit = false;

	/// <summary>
	/// True from a back-wall bounce until a racket hit or the danger zone; while true, every bounce
	/// adds aim assist.
	/// </summary>
	[HideInInspector]
	public bool hasHitBackWall = false;

	[HideInInspector]
	public bool inSlowDown = false;

	[HideInInspector]
	public bool inSheildMode = false;

	//Score Tracker
	bool inCenterGoal = false, inInnerGoal = false, inOuterGoal = false;

	GM_Script gm;

	/// <summary>
	/// Needs a main camera and an object tagged GM that carries a GM_Script.
	/// </summary>
	void OnEnable()
	{
		rb = GetComponent<Rigidbody>();
		playerHead = Camera.main.transform;
		speed = defaultSpeed;
		gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GM_Script>();
	}

	/// <summary>
	/// Velocity saved when stopBall freezes the ball and restored when it is released.
	/// </summary>
	Vector3 preStopVelocity = Vector3.zero;
	bool ballStopped = false;

	void Update()
	{
		lastFrameVelocity = rb.velocity;
	}

	void FixedUpdate()
	{
		// ClampMagnitude only shortens, so a slower ball is not sped up, and a cap of 0 pins the
		// ball.
		rb.velocity = Vector3.ClampMagnitude(rb.velocity, speed);
	}

	//used for testing
	public void MockHit()
	{
		// Vector3.forward has length 1, so the result has magnitude min(1, speed).
		rb.velocity = Vector3.ClampMagnitude(Vector3.forward, speed);
	}

	public void stopBall(bool isStopped)
	{
		// The ballStopped flag turns repeated calls with the same value into no-ops, so
		// Ball_Handler can call this every paused frame.
		if (isStopped && !ballStopped)
		{
			unSlowDownBall();
			// lastFrameVelocity is saved because unSlowDownBall has just rescaled rb.velocity.
			preStopVelocity = lastFrameVelocity;
			speed = 0;
			ballStopped = true;
		}
		else if (!isStopped && ballStopped)
		{
			unSlowDownBall();
			// speed is defaultSpeed here after unSlowDownBall, so a saved velocity of 7 comes back
			// capped at 4; Ball_Handler reapplies slow-time afterward.
			rb.velocity = Vector3.ClampMagnitude(preStopVelocity, speed);
			ballStopped = false;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		Bounce(collision);
	}

	void OnTriggerEnter(Collider other)
	{
		// Triggers are matched by GameObject name, so renaming a goal or danger-zone object stops
		// it from counting.
		string triggerName = other.gameObject.name;

		switch (triggerName)
		{
			case "DangerZone":
				dangerZoneTrigger();
				break;
			case "CenterGoal":
				inCenterGoal = true;
				break;
			case "InnerGoal":
				inInnerGoal = true;
				break;
			case "OuterGoal":
				inOuterGoal = true;
				break;
		}
	}

	/// <summary>
	/// Leaving a ring clears its flag, so only rings the ball is inside at that moment count toward
	/// the next back-wall score.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		string triggerName = other.gameObject.name;

		switch (triggerName)
		{
			case "CenterGoal":
				inCenterGoal = false;
				break;
			case "InnerGoal":
				inInnerGoal = false;
				break;
			case "OuterGoal":
				inOuterGoal = false;
				break;
		}
	}

	void dangerZoneTrigger()
	{
		// A shielded ball costs no health; in both cases the back-wall flag clears, which ends aim
		// assist. Needs a Ball_Handler on this object or a parent.
		if(inSheildMode)
			Debug.Log("Cool! The ball is in the danger zone but you shielded!");
		else
			GetComponentInParent<Ball_Handler>().gm.removeHealth(1);

		hasHitBackWall = false;
	}

	void backWallScore()
	{
		// The innermost ring wins: a ball inside CenterGoal, even if it is also inside the outer
		// rings, scores 50, and a ball outside every ring scores 5.
		int scoreToAdd = 5;
		if (inCenterGoal)
		{
			scoreToAdd = 50;
		}
		else if (inInnerGoal)
		{
			scoreToAdd = 25;
		}
		else if (inOuterGoal)
		{
			scoreToAdd = 10;
		}

		gm.addScore(scoreToAdd);

	}

	public void slowDownBall()
	{
		inSlowDown = true;
		// Normalize returns zero for a zero vector, so a ball at rest stays at rest.
		rb.velocity = Vector3.Normalize(rb.velocity) * speedSlowdown;
		speed = speedSlowdown;
	}

	public void unSlowDownBall()
	{
		// This also overrides a raised cap from TempSpeedUp until that coroutine resets speed.
		speed = defaultSpeed;
		rb.velocity = Vector3.Normalize(rb.velocity) * defaultSpeed;
		inSlowDown = false;
	}

	IEnumerator EnablePlayerCollision(float delay)
	{
		yield return new WaitForSeconds(delay);

		gameObject.layer = LayerMask.NameToLayer("Ball");
	}

	/// <summary>
	/// Raises the cap to speedAfterHit for delay seconds, then drops back to defaultSpeed, or to
	/// speedSlowdown if slow-time began meanwhile.
	/// </summary>
	IEnumerator TempSpeedUp(float delay)
	{
		rb.velocity = Vector3.Normalize(rb.velocity) * speedAfterHit;
		speed = speedAfterHit;
		yield return new WaitForSeconds(delay);
		speed = inSlowDown ? speedSlowdown : defaultSpeed;
		rb.velocity = Vector3.Normalize(rb.velocity) * speed;
	}

	/// <summary>
	/// Launches along hitDirection at speedAfterHit after time seconds unless a racket hit came
	/// first; FixedUpdate then clamps to the current cap, so 7 drops to 4.
	/// </summary>
	public IEnumerator DelayMockHit(float time, Vector3 hitDirection)
	{
		yield return new WaitForSeconds(time);
		if (!hasBeenHit)
		{
			rb.velocity = Vector3.Normalize(hitDirection) * speedAfterHit;
		}
	}

	public void Bounce(Collision collision)
	{
		// Only the first contact's normal is used.
		Vector3 collisionNormal = collision.contacts[0].normal;
		// A ball at rest has no direction to reflect, so this picks the sign of the other
		// collider's up axis that points from the ball toward it, as though the ball were
		// approaching.
		if (lastFrameVelocity == Vector3.zero)
		{
			Vector3 directionToBall = collision.transform.position - transform.position;
			if (Vector3.Dot(collision.transform.up, directionToBall) < 0)
				lastFrameVelocity = collision.transform.up * -1;
			else
				lastFrameVelocity = collision.transform.up;
		}
		// The reflection is a unit vector, so speed alone sets the outgoing magnitude below.
		Vector3 direction = Vector3.Reflect(lastFrameVelocity.normalized, collisionNormal);

		if (collision.gameObject.CompareTag("Racket"))
		{
			hasHitBackWall = false;
			hasBeenHit = true;

			// The racket's motion direction is added to the reflected direction with equal weight:
			// a reflection of (0,0,1) plus a swing of (1,0,0) gives about (0.71,0,0.71).
			Vector3 racketVelocity = Vector3.Normalize(collision.gameObject.GetComponent<RacketScript>().manualVelocity);
			direction = Vector3.Normalize(direction + racketVelocity);

			if (!BallSM)
			{
				Debug.LogError("MISSING Ball Sound Manager");
			}
			BallSM.playRacketBounceSound();
			//Ignore collisions with player after hit to prevent blocks that do not actually connect with ball
			gameObject.layer = LayerMask.NameToLayer("Ignore Player");

			// Together with the layer change above, this keeps the ball from colliding with the
			// player for 0.3 s.
			StartCoroutine(EnablePlayerCollision(racketCollisionDisabledTime));

			// During slow-time the cap stays at speedSlowdown instead of getting the post-hit
			// boost.
			if (!inSlowDown)
			{
				StartCoroutine(TempSpeedUp(time_SpeedUpAfterHit));
			}

			// Every racket hit calls gameStart, which hides the intro UI.
			gm.gameStart();
		}
		else if (collision.gameObject.CompareTag("BackWall"))
		{
			hasHitBackWall = true;
			// Impact effects are parented under the GM's pool object and placed at the ball's
			// position and rotation.
			GameObject impFX = Instantiate(impactFX, gm.impactFXPool.transform);
			impFX.transform.SetPositionAndRotation(transform.position, transform.rotation);

			backWallScore();

			BallSM.playWallBounceSound();
		}
		else
		{
			BallSM.playWallBounceSound();
		}

		// speed is the current cap, so a bounce during slow-time leaves at speedSlowdown.
		rb.velocity = direction * speed;

		//AimAssist
		if (hasHitBackWall)
		{
			// The pull takes effect on the next physics step, where FixedUpdate's clamp keeps it
			// within the cap.
			Vector3 playerDirection = playerHead.position - transform.position;
			rb.AddForce(playerDirection * aimAssist, ForceMode.Acceleration);
			rb.velocity = Vector3.ClampMagnitude(rb.velocity, speed);
		}
	}
}
