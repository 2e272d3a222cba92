/*
 * Starts two endless relative yoyo tweens with DOTween, one through the DOMove shortcut and one
 * through the generic getter/setter form.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {

    public Transform cubeA;
    public Transform cubeB;


	// Use this for initialization
	void Start () {

    // Arguments are: no recycling of tweens, safe mode on, and only errors logged.
    DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
    // With SetRelative, the target is an offset from the current position, so the cube swings
    // between its start and start plus (-2,2,0), one second each way; -1 loops forever.
    cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
	}
}
