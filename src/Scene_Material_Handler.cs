/*
 * Changes the emission colour of two shared glow materials: a one-second purple flash, and a teal
 * brightness tied to a slowdown amount. The original colours recorded at Start are put back when
 * the application quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene_Material_Handler : MonoBehaviour
{
    public Material glowPurple;
    public Material glowTeal;

    public Color flashColor;
    public Color darkTeal;

    private Color origPurple;
    private Color origTeal;


    void Start()
    {
        origPurple = glowPurple.GetColor("_EmissionColor");
        origTeal = glowTeal.GetColor("_EmissionColor");
    }

    /// <summary>
    /// Works only as a coroutine, so the caller must start it with StartCoroutine.
    /// </summary>
    public IEnumerator flashSceneLines()
    {
        glowPurple.SetColor("_EmissionColor", flashColor);
        yield return new WaitForSeconds(1.0f);
        glowPurple.SetColor("_EmissionColor", origPurple);
    }

    public void setTealEmission(float slowJuice)
    {
        // Color.Lerp clamps slowJuice to 0–1: 0 gives darkTeal, 1 the original teal, 0.5 the
        // midpoint.
        Color emissionSet = Color.Lerp(darkTeal, origTeal, slowJuice);
        glowTeal.SetColor("_EmissionColor", emissionSet);
    }

    // Resetting values so I don't get burned by editor-time changes
    private void OnApplicationQuit()
    {
        glowPurple.SetColor("_EmissionColor", origPurple);
        glowTeal.SetColor("_EmissionColor", origTeal);
    }
}
