using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.Interaction.Toolkit;

using UnityEngine.XR;
using UnityEngine.InputSystem;

/// <summary>
/// Plays the song list in order and advances whenever playback ends, unless muted.
/// </summary>
public class MusicController : MonoBehaviour
{
	public AudioClip[] songClips;
	public AudioSource audioSource;
	public int currentSongIndex; 

	public bool isMuted = false;

	public Slider musicSlider;

    // Start is called before the first frame update
    void Start()
    {
        // The int upper bound is exclusive, and ChangeSong increments first and wraps, so any
        // song can be the first.
        currentSongIndex = Random.Range(0, songClips.Length);
    }

    // Update is called once per frame
    void Update()
    {
	    // Mute stops playback each frame; unmuting starts the next song rather than resuming.
	    if(isMuted)
	    {
		    audioSource.Stop();
	    }
	    else if(!audioSource.isPlaying)
        {
	        ChangeSong();
        }		
    }

	public void ChangeSong()
	{		
		currentSongIndex++;
	    if(currentSongIndex >= songClips.Length)
	    {
		    currentSongIndex = 0;
	    }
		audioSource.clip = songClips[currentSongIndex];
		audioSource.Play();
	}

    public void setMuteMusic(bool mute)
    {
	    isMuted = mute;

    }

    public void setMusicVolume()
    {
	    audioSource.volume = musicSlider.value;
    }

    public float getMusicVolume()
    {
        return audioSource.volume;
    }
}
