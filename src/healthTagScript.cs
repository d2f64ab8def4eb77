/*
 * Shows one health marker: lit while the GM's health is at least healthNumber, dimmed otherwise,
 * with its sound played once the first time it dims.
 */
using UnityEngine;

public class healthTagScript : MonoBehaviour
{
	public int healthNumber;
	public GM_Script gm;
	public Material healthMat, noHealthMat;

	private bool soundHasPlayed = false;

    // Update is called once per frame
    void Update()
    {
        if(gm.health >= healthNumber)
        {
			GetComponent<MeshRenderer>().material = healthMat;
        }
        else
        {
			GetComponent<MeshRenderer>().material = noHealthMat;

			if (!soundHasPlayed)
            {
		        GetComponent<AudioSource>().Play();
                soundHasPlayed = true;
			}

        }
    }
}
