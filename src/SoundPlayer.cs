/*
 * Plays one clip on its own GameObject and destroys that object when a fade-out ends or a one-shot
 * clip finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SoundPlayer : MonoBehaviour
{
    AudioSource audioSource;
    static WaitForSeconds autoDestroyWait = new WaitForSeconds(0.5f);

    public void Play(AudioClip clip, float volume, bool isLoop)
    {
        // Play must come first, because FadeOut and Stop use this AudioSource.
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.loop = isLoop;
        audioSource.clip = clip;
        // For example, masterVolume 0.5 and volume 0.8 give 0.4.
        audioSource.volume = Sound.masterVolume * volume;
        audioSource.Play();
        if (!isLoop)
        {
            StartCoroutine(AutoDestroy());
        }
    }

    public void FadeOut(float fadeTime)
    {
        audioSource.DOFade(0, fadeTime).SetEase(Ease.InCubic).OnComplete(Stop);
    }

    public void Stop()
    {
        audioSource.loop = false;
        audioSource.Stop();
        Object.Destroy(gameObject);
    }

    IEnumerator AutoDestroy()
    {
        while (true)
        {
            if (!audioSource.isPlaying)
            {
                Sound.isLipAnimation = false;
                Object.Destroy(this.gameObject);
                yield break;
            }
            // The check runs every half second, so the object may outlive its clip by up to 0.5s.
            yield return autoDestroyWait;
        }
    }
}
