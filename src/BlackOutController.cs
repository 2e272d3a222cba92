/*
 * Drives a full-screen black SpriteRenderer through static methods that fade it in, fade it out,
 * show it at once, or cut it off. The single scene instance registers itself in Awake, and the
 * static fields it fills are shared by every call. isBlackOuting stays true from the start of a
 * fade to black until the fade back finishes or ForceDisable runs.
 */
using UnityEngine;
using System.Collections;

public class BlackOutController : MonoBehaviour {

    private static GameObject GO;
    private static SpriteRenderer SR;
    private static BlackOutController blackOutController;
    private static Coroutine blackOutCoroutine;
    private static Coroutine blackInCoroutine;
    /// <summary>
    /// A float, so i / fadeFrameCount divides in floating point even when i is an int.
    /// </summary>
    private const float fadeFrameCount = 14f;

    public static bool isBlackOuting = false;

    private void Awake()
    {
        GO = gameObject;
        SR = GetComponent<SpriteRenderer>();
        blackOutController = GetComponent<BlackOutController>();
        // Hidden until a fade is requested; the static methods only work after this Awake has run.
        GO.SetActive(false);
    }

    public static void ToBlack(System.Action finishAction)
    {
        SR.color = new Color(0, 0, 0, 0);
        GO.SetActive(true);
        blackOutCoroutine = blackOutController.StartCoroutine(blackOutController.BlackOutCoroutine(finishAction));
    }

    IEnumerator BlackOutCoroutine(System.Action finishAction)
    {
        isBlackOuting = true;

        // Alpha steps 1/14, 2/14 … 14/14, one step per frame, so the screen is fully black on the
        // 14th frame and finishAction then runs.
        for (float i = 1; i <= fadeFrameCount; i++)
        {
            SR.color = new Color(0, 0, 0, i / fadeFrameCount);
            yield return null;
        }

        finishAction();
    }

    public static void DirectBlack()
    {
        SR.color = new Color(0, 0, 0, 1f);
        GO.SetActive(true);
        isBlackOuting = true;
    }

    public static void FromBlack()
    {
        SR.color = new Color(0, 0, 0, 1f);
        GO.SetActive(true);
        blackInCoroutine = blackOutController.StartCoroutine(blackOutController.BlackInCoroutine());
    }

    IEnumerator BlackInCoroutine()
    {
        // Holds full black for three frames before the fade starts.
        yield return null;
        yield return null;
        yield return null;

        for (int i = 1; i <= fadeFrameCount; i++)
        {
            // At i = 7, alpha is 1 - 7/14 = 0.5.
            SR.color = new Color(0, 0, 0, 1f - (i / fadeFrameCount));
            yield return null;
        }

        isBlackOuting = false;
        GO.SetActive(false);
    }

    public static void ForceDisable()
    {

        // Both handles are checked because either fade may never have started.
        if (blackOutCoroutine != null)
        {
            blackOutController.StopCoroutine(blackOutCoroutine);
        }

        if (blackInCoroutine != null)
        {
            blackOutController.StopCoroutine(blackInCoroutine);
        }

        isBlackOuting = false;
        GO.SetActive(false);
    }
}
