/*
 * Survives scene loads, checks Initializer.isInitialized once per frame until it is true, then
 * loads TitleScene and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class BootManager : MonoBehaviour
{
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		StartCoroutine(WaitInitialize());
	}

	IEnumerator WaitInitialize()
	{
		while (!Initializer.isInitialized)
		{
			yield return null;
		}

		SceneManager.LoadScene("TitleScene");

		Destroy(gameObject);
	}
}
