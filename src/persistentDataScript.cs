/*
 * Holds handedness, high scores and a debug flag on the persistent object.
 */
using UnityEngine;

public class persistentDataScript : MonoBehaviour
{
	public bool isLeftHanded;
	public int[] highScores;

	public bool debug_ClearDataOnLoad;
}
