/*
 * Shared base for the pointer handler components. It has one event entry point that drops input
 * during several timed lockouts and otherwise runs every registered Action. Three coroutines each
 * raise a flag for a fixed span: the first on enable, the others after each accepted event.
 * OnDisable stops them and clears the flags, so a re-enabled object starts fresh apart from the
 * new enable wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickEventBase : MonoBehaviour
{
    Coroutine antiChainClickCoroutine;
    Coroutine antiHighSpeedClickCoroutine;
    Coroutine firstClickWaitCoroutine;

    public Dictionary<int, System.Action> action = new Dictionary<int, System.Action>();
    public bool enableChainClick = false;
    public bool antiChainClick = false;
    bool antiHighSpeedClick = false;
    bool firstClickWait = false;

    /// <summary>
    /// These waits are static, so one instance is reused by all components instead of being
    /// allocated on each call.
    /// </summary>
    static WaitForSeconds antiChainClickWait = new WaitForSeconds(1);
    static WaitForSeconds firstClickWaitWait = new WaitForSeconds(0.3f);

    public void MainAction(PointerEventData eventData)
    {
        // 初期タップウェイト
        if (firstClickWait)
        {
            Debug.LogWarning("初期タップウェイト");
            return;
        }
        // 連続タップ防止
        if (antiChainClick)
        {
            Debug.LogWarning("連続タップ防止");
            return;
        }
        // 高速タップ防止
        if (antiHighSpeedClick)
        {
            Debug.LogWarning("高速タップ防止");
            return;
        }
        // ブラックアウト中のタップ防止
        if (BlackOutController.isBlackOuting)
        {
            Debug.LogWarning("ブラックアウト中のタップ防止");
            return;
        }

        // With enableChainClick false, an accepted event blocks further events for one second,
        // e.g. taps at 0s and 0.5s run the actions once.
        if (!enableChainClick)
        {
            antiChainClickCoroutine = StartCoroutine(AntiChainClick());
        }
        // This lockout always starts, so even chain-click objects ignore events during the next
        // three frames.
        antiHighSpeedClickCoroutine = StartCoroutine(AntiHighSpeedClick());

        // 辞書の複製を作って、辞書型の要素をいじってもforeach内で触らないようにする
        Dictionary<int, System.Action> tmpActionDic = new Dictionary<int, System.Action>();
        // Handlers may add or remove entries in action. Running them from a copy avoids changing
        // the dictionary being enumerated, which would throw.
        foreach (KeyValuePair<int, System.Action> ac in action)
        {
            tmpActionDic[ac.Key] = ac.Value;
        }
        foreach (KeyValuePair<int, System.Action> ac in tmpActionDic)
        {
            ac.Value();
        }
    }

    void OnEnable()
    {
        firstClickWaitCoroutine = StartCoroutine(FirstClickWait());
    }

    void OnDisable()
    {
        if (antiChainClickCoroutine != null) StopCoroutine(antiChainClickCoroutine);
        if (antiHighSpeedClickCoroutine != null) StopCoroutine(antiHighSpeedClickCoroutine);
        if (firstClickWaitCoroutine != null) StopCoroutine(firstClickWaitCoroutine);
        antiChainClick = false;
        antiHighSpeedClick = false;
        firstClickWait = false;
    }

    IEnumerator AntiChainClick()
    {
        antiChainClick = true;
        yield return antiChainClickWait;
        antiChainClick = false;
    }

    IEnumerator AntiHighSpeedClick()
    {
        antiHighSpeedClick = true;
        yield return null;
        yield return null;
        yield return null;
        antiHighSpeedClick = false;
    }

    IEnumerator FirstClickWait()
    {
        firstClickWait = true;
        yield return firstClickWaitWait;
        firstClickWait = false;
    }
}
