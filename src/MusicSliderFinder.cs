/*
 * Links this slider to the MusicController on the object named PersistentGM and starts it at the
 * current volume; setMusicVolume passes the slider's value on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.XR.Interaction.Toolkit;

using UnityEngine.XR;
using UnityEngine.InputSystem;

public class MusicSliderFinder : MonoBehaviour
{
    public MusicController musicController;

    // Start is called before the first frame update
    void Start()
    {
        musicController = GameObject.Find("PersistentGM").GetComponent<MusicController>();
        musicController.musicSlider = GetComponent<Slider>();

        GetComponent<Slider>().value = musicController.getMusicVolume();
    }

    public void setMusicVolume()
    {
        musicController.setMusicVolume();
    }
}
