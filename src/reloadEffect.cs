/*
 * Two HUD coroutines that callers must run with StartCoroutine. reload lights this object's green
 * dots one by one while hiding matching dots on redBG's reloadEffect, then restores them.
 * StartAimFillerCoroutine drains an image fill over a given time, then tints its parent red.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class reloadEffect : MonoBehaviour 
{
	public GameObject[] greenDots;
	public Image FireFillerParent;
	public Image FireFiller;
	public tk2dSprite parent;
	public GameObject redBG;

	public Color white, red, Hide,Show;
	void Start () 
	{
		
	}

	public IEnumerator reload()
	{
		parent.color = Hide;
		HideAll();


		redBG.SetActive(true);

		for (int j = 0; j < greenDots.Length; j++) 
		{
			greenDots[j].SetActive(true);
			// redBG's reloadEffect needs at least as many greenDots as this one; five dots take
			// 0.6 seconds.
			redBG.GetComponent<reloadEffect>().greenDots[j].SetActive(false);
			yield return new WaitForSeconds(0.12f);
		}


		redBG.SetActive(false);
		for (int k = 0; k < redBG.GetComponent<reloadEffect>().greenDots.Length; k++) 
		{
			redBG.GetComponent<reloadEffect>().greenDots[k].SetActive(true);
		}
		HideAll();

		parent.color = Show;
		// Delays completion for callers that yield on this coroutine.
		yield return new WaitForSeconds(1);
	}

	void HideAll()
	{
		for (int i = 0; i < greenDots.Length; i++) 
		{
			greenDots[i].SetActive(false);
		}
	}

	public IEnumerator StartAimFillerCoroutine(float time)
	{	
		FireFiller.fillAmount = 1;
		FireFillerParent.color = white;

		while (FireFiller != null && FireFiller.fillAmount > 0)
		{
			// With time 2, the fill loses 0.5 per second and empties in about two seconds.
			FireFiller.fillAmount -= 1.0f/time * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		FireFillerParent.color = red;
		yield break;
	}
}
