/*
 * Moves the racket's rigidbody to follow whichever hand attach point is selected and tracks its
 * own per-frame velocity from position changes. When it hits an object tagged Ball, it spawns a
 * particle burst at the contact point. The GM_Script is found by tag at Start and supplies the
 * parent for the spawned effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RacketScript : MonoBehaviour
{
    public Transform HeldHand;
    public Transform leftAttachLink;
    public Transform rightAttachLink;

    public Vector3 rotationOffset;
    [HideInInspector]
    public Vector3 manualVelocity; // Used this because I was noticing the velocity spiking upon object disable/enable

    // Collision FX Variables
    public GameObject ImpactFX;
    public Transform FXPool;

    private Rigidbody rb;
    private Vector3 pos;
    private ParticleSystem collPS;

    // Script References
    public GM_Script gm;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        pos = transform.position;

        gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GM_Script>();
    }

    // Update is called once per frame
    void Update()
    {
        // Velocity from the last frame's displacement: moving 0.02 units in a 0.01 s frame gives 2
        // units per second.
        manualVelocity = (transform.position - pos) / Time.deltaTime;

        pos = transform.position;
    }

    public void setTennisHand(bool isLeft)
    {
        if (isLeft)
        {
            HeldHand = leftAttachLink;
        }
        else
        {
            HeldHand = rightAttachLink;
        }
    }

    private void FixedUpdate()
    {
        // Runs every physics step, so HeldHand must already be set, normally through
        // setTennisHand.
        rb.MovePosition(HeldHand.position);

        Vector3 poseEuler = HeldHand.eulerAngles;
        // rotationOffset is added to the hand's Euler angles, in degrees, before they are turned
        // into a rotation.
        poseEuler += rotationOffset;
        rb.MoveRotation(Quaternion.Euler(poseEuler));
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Ball"))
        {
            ContactPoint contact = collision.GetContact(0);
            // The ImpactFX template itself is moved to the contact point, so the clone copies its
            // position and rotation below.
            ImpactFX.transform.position = contact.point;

            GameObject newImpactFX = Instantiate(ImpactFX, gm.impactFXPool.transform);

            newImpactFX.transform.SetPositionAndRotation(ImpactFX.transform.position, ImpactFX.transform.rotation);
            // The clone is created under gm.impactFXPool and then reparented to FXPool.
            newImpactFX.transform.parent = FXPool;
            StartCoroutine(particleImpactBurst(newImpactFX));

        }
    }

    /// <summary>
    /// Enables emission, plays once, waits for the system's main duration and disables emission.
    /// </summary>
    IEnumerator particleImpactBurst(GameObject newImpactFX)
    {        
        // collPS is overwritten on each hit, so it refers only to the latest burst.
        collPS = newImpactFX.GetComponent<ParticleSystem>();

        ParticleSystem.EmissionModule emModule = collPS.emission;        
        float particleDuration = collPS.main.duration;

        emModule.enabled = true;
        collPS.Play();

        yield return new WaitForSeconds(particleDuration);
        emModule.enabled = false;
    }
}
