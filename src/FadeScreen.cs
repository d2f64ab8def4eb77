using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the quad in front of the camera: FadeOut fades its material from clear to fadeColor over
/// fadeDuration seconds, and FadeIn fades it back to clear.
/// </summary>
public class FadeScreen : MonoBehaviour
{
	public float fadeDuration = 2;
	public Color fadeColor;

	private MeshRenderer rend;

	// Awake, so the renderer is there when another script fades from its Start.
	void Awake()
	{
		rend = GetComponent<MeshRenderer>();
	}

	public void FadeIn()
	{
		StartCoroutine(Fade(fadeColor, clearColor()));
	}

	public void FadeOut()
	{
		StartCoroutine(Fade(clearColor(), fadeColor));
	}

	private Color clearColor()
	{
		return new Color(fadeColor.r, fadeColor.g, fadeColor.b, 0);
	}

	/// <summary>
	/// Moves the colour one step each frame and ends exactly on the target.
	/// </summary>
	IEnumerator Fade(Color from, Color to)
	{
		float timer = 0;
		while (timer < fadeDuration)
		{
			rend.material.color = Color.Lerp(from, to, timer / fadeDuration);
			timer += Time.deltaTime;
			yield return null;
		}
		rend.material.color = to;
	}
}
