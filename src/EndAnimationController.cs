/*
 * Plays the Owari sound effect on request; Start and Update are empty.
 */
using UnityEngine;

public class EndAnimationController : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void SetSoundFinish()
    {
        Sound.PlaySE("Owari");
    }
}
