/*
 * Plays a random clip from the racket list or the wall list on one shared AudioSource, so a new
 * bounce cuts off the sound before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallSoundManager : MonoBehaviour
{
    [Header("Ball Audio")]
    [SerializeField] List<AudioClip> RacketBounceAudioClips;
    [SerializeField] List<AudioClip> WallBounceAudioClips;
    [SerializeField] AudioSource audSource;

    public void playRacketBounceSound()
    {
        // The int upper bound of Random.Range is exclusive, so every index from 0 to Count-1 can
        // be picked.
        int audioClipIndex = Random.Range(0, RacketBounceAudioClips.Count);
        audSource.clip = RacketBounceAudioClips[audioClipIndex];
        audSource.Play();
    }
    public void playWallBounceSound()
    {
        int audioClipIndex = Random.Range(0, WallBounceAudioClips.Count);
        audSource.clip = WallBounceAudioClips[audioClipIndex];
        audSource.Play();
    }
}
