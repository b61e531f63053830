/*
 * Drives the game's sounds from one component. Background music plays on one source; crowd,
 * cleaner and ball sounds each have their own source, and short effects play as one-shots on the
 * component's own AudioSource. Awake publishes the component in the static instance, and Start
 * reads both volumes through EventManager.DataStorage and applies them to the sources. Update runs
 * three timers: it rotates the gameplay music when a track's length has elapsed, releases the
 * cleaner lock, and switches from the launch clip to the looping roll clip. All ball clips share
 * one source, so starting one replaces whatever ball clip was playing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays all music and effects. Other scripts reach it through the static instance field.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;
    public AudioSource bgMusicController;
    public AudioSource audienceEffectController;
    public AudioSource cleanerSoundController;
    public AudioSource ballSoundController;

    public AudioClip[] gamePlayBGClips;
    public AudioClip UIBGClip;
    public AudioClip clickClip;
    public AudioClip errorClip;
    public AudioClip unlockClip;

    public AudioClip ballLaunchClip;
    public AudioClip ballRollClip;
    public AudioClip ballGutterClip;
    public AudioClip ballFallClip;

    public AudioClip crowdSadMoodClip;
    public AudioClip crowdClapMoodForStrikeClip;
    public AudioClip crowdClapMoodForSpareClip;
    public AudioClip crowdGiggleMoodSound;

    public AudioClip cleanerSound;

    public AudioClip pinCleanerCollisionSound;
    public AudioClip ballAndPinSingleCollisionSound;
    public AudioClip ballAndPinMultiCollisionSound;

    private bool isGamePlayMusic = false;
    private float timer = 0;
    /// <summary>
    /// Length in seconds of the current gameplay track; Update picks a new track when timer reaches
    /// it.
    /// </summary>
    private float clipTime;

    private float cleanerClipTime;
    private float cleanerClipTimer = 0;

    /// <summary>
    /// One-based index of the current gameplay track, read from the array at currentGamePlayClip -
    /// 1; at 0 no track is excluded from the next pick.
    /// </summary>
    private int currentGamePlayClip = 0;

    public float FXVolume = 1f;
    public float BGVolume = 1f;

    List<int> gamePlaySoundIndexes = new List<int>();

    bool isCleanerActivated = false;
    bool isBallLaunchActivated = false;
    float ballLaunchTimer = 0;
    float ballLaunchclipTime = 0;
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Both volumes are read before UpdateVolume(false) pushes them to the sources.
        BGVolume = EventManager.instance.DataStorage("MusicVolume", BGVolume, true);
        FXVolume = EventManager.instance.DataStorage("FXVolume", FXVolume, true);

        audienceEffectController.loop = false;

        UpdateVolume(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (isGamePlayMusic)
        {
            timer += Time.deltaTime;

            // When the clip's time is up, a random gameplay clip is chosen, excluding the one just
            // played unless it is the only one.
            if (timer >= clipTime)
            {
                timer = 0;
                gamePlaySoundIndexes.Clear();

                for (int i = 0; i < gamePlayBGClips.Length; i++)
                {
                    // With three tracks and track 2 just played, the candidates are indices 0 and
                    // 2; a lone track is never excluded, so it repeats. The pick below needs at
                    // least one clip in gamePlayBGClips.
                    if (i == currentGamePlayClip - 1 && gamePlayBGClips.Length > 1) continue;

                    gamePlaySoundIndexes.Add(i);
                }

                int index = gamePlaySoundIndexes[Random.Range(0, gamePlaySoundIndexes.Count)];

                currentGamePlayClip = index + 1;

                currentGamePlayClip = currentGamePlayClip > gamePlayBGClips.Length ? gamePlayBGClips.Length : currentGamePlayClip;

                clipTime = gamePlayBGClips[currentGamePlayClip - 1].length;
                bgMusicController.clip = gamePlayBGClips[currentGamePlayClip - 1];
                bgMusicController.Play();
            }
        }

        // The cleaner lock lasts one clip length, so CleanerSound calls made in that window are
        // ignored.
        if (isCleanerActivated)
        {
            cleanerClipTimer += Time.deltaTime;
            if (cleanerClipTimer >= cleanerClipTime)
            {
                isCleanerActivated = false;
            }
        }

        // Once the launch clip has played for its full length, the ball source switches to the
        // looping roll sound; BallFallSound clears the flag so the roll never starts after a fall.
        if(isBallLaunchActivated)
        {
            ballLaunchTimer += Time.deltaTime;
            if(ballLaunchTimer >= ballLaunchclipTime)
            {
                isBallLaunchActivated = false;
                BallRollSound();
            }
        }
    }


    public void UIBGMusicSound()
    {
        isGamePlayMusic = false;

        // Returns early when the menu track is already set, so returning to the menu does not
        // restart it; the gameplay rotation is stopped either way.
        if (bgMusicController.clip == UIBGClip) return;
       
        bgMusicController.volume = BGVolume;
        bgMusicController.clip = UIBGClip;
        bgMusicController.loop = true;
        bgMusicController.Play();
    }

    public void GamePlayBGMusicSound()
    {
        // Always restarts the rotation from the first track; the early return skips only when that
        // track is already assigned, leaving timer and clipTime as they are.
        currentGamePlayClip = 1;

        if (bgMusicController.clip == gamePlayBGClips[currentGamePlayClip - 1]) return;

        timer = 0;

        isGamePlayMusic = true;

        clipTime = gamePlayBGClips[currentGamePlayClip - 1].length;

        bgMusicController.volume = BGVolume;
        bgMusicController.clip = gamePlayBGClips[currentGamePlayClip - 1];
        bgMusicController.loop = true;
        bgMusicController.Play();
    }

    public void ClickSound()
    {
        // Effects at exactly zero volume are skipped instead of played silently.
        if (FXVolume.Equals(0)) return;

        // Uses the AudioSource on this same GameObject, where PlayOneShot lets several effects
        // overlap.
        GetComponent<AudioSource>().PlayOneShot(clickClip, FXVolume);
    }

    public void ErrorSound()
    {
        if (FXVolume.Equals(0)) return;

        GetComponent<AudioSource>().PlayOneShot(errorClip, FXVolume);
    }

    public void UnlockSound()
    {
        if (FXVolume.Equals(0)) return;

        GetComponent<AudioSource>().PlayOneShot(unlockClip, FXVolume);
    }

    public void BallGutterSound()
    {
        // Ball sounds have no zero-volume check and always start, at the current FXVolume.
        ballSoundController.volume = FXVolume;
        ballSoundController.clip = ballGutterClip;
        ballSoundController.loop = false;
        ballSoundController.Play();

    }

    public void BallRollSound()
    {
        ballSoundController.volume = FXVolume;
        ballSoundController.clip = ballRollClip;
        ballSoundController.loop = true;
        ballSoundController.Play();
    }

    public void BallLaunchSound()
    {
        // Arms the Update timer that replaces this clip with the roll loop after
        // ballLaunchClip.length seconds.
        isBallLaunchActivated = true;
        ballLaunchclipTime = ballLaunchClip.length;
        ballLaunchTimer = 0;

        ballSoundController.volume = FXVolume;
        ballSoundController.clip = ballLaunchClip;
        ballSoundController.loop = false;
        ballSoundController.Play();
    }

    public void BallFallSound()
    {
        isBallLaunchActivated = false;

        ballLaunchclipTime = ballFallClip.length;
        ballLaunchTimer = 0;

        ballSoundController.volume = FXVolume;
        ballSoundController.clip = ballFallClip;
        ballSoundController.loop = false;
        ballSoundController.Play();
    }

    public void PinCleanerCollisionSound()
    {
        if (FXVolume.Equals(0)) return;

        GetComponent<AudioSource>().PlayOneShot(pinCleanerCollisionSound, FXVolume);
    }

    public void BallAndPinSingleCollisionSound()
    {
        if (FXVolume.Equals(0)) return;

        GetComponent<AudioSource>().PlayOneShot(ballAndPinSingleCollisionSound, FXVolume);
    }

    public void BallAndPinMultiCollisionSound()
    {
        if (FXVolume.Equals(0)) return;

        GetComponent<AudioSource>().PlayOneShot(ballAndPinMultiCollisionSound, FXVolume);
    }
    public void AudienceEffectSound(FrameState state)
    {
        // None also plays the gutter clip on the ball source; the crowd source's volume is set
        // only by UpdateVolume, not here.
        switch (state)
        {
            case FrameState.None:
                audienceEffectController.clip = crowdGiggleMoodSound;
                audienceEffectController.Play();
                BallGutterSound();
                break;
            case FrameState.Normal:
                audienceEffectController.clip = crowdSadMoodClip;
                audienceEffectController.Play();
                break;
            case FrameState.Spare:
                audienceEffectController.clip = crowdClapMoodForSpareClip;
                audienceEffectController.Play();
                break;
            case FrameState.Strike:
                audienceEffectController.clip = crowdClapMoodForStrikeClip;
                audienceEffectController.Play();
                break;
        }
    }

    public void CleanerSound()
    {
        // Repeat calls are ignored until Update clears the flag after one clip length, so
        // overlapping triggers do not restart the clip.
        if (isCleanerActivated) return;
        isCleanerActivated = true;

        cleanerClipTime = cleanerSound.length;
        cleanerClipTimer = 0;

        cleanerSoundController.volume = FXVolume/2;
        cleanerSoundController.clip = cleanerSound;
        cleanerSoundController.loop = false;
        cleanerSoundController.Play();
    }

    public void UpdateVolume(bool updateInDevice)
    {
        // With true, the current values are only passed to DataStorage under the keys Start reads,
        // and the sources are left alone; with false, they are only applied to the four sources,
        // with the cleaner at half the effects volume.
        if (updateInDevice)
        {
            EventManager.instance.DataStorage("MusicVolume", BGVolume, false);
            EventManager.instance.DataStorage("FXVolume", FXVolume, false);
        }
        else
        {
            audienceEffectController.volume = FXVolume;
            cleanerSoundController.volume = FXVolume/2;
            bgMusicController.volume = BGVolume;
            ballSoundController.volume = FXVolume;
        }
    }
}
