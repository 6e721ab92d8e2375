/*
 * One second after the object starts, and again each time it is enabled, shows the banner and the
 * interstitial ad through AdsManager.
 */
using UnityEngine;
using System.Collections;

public class adsCaller : MonoBehaviour {

	void Start () {
		StartCoroutine(ShowThem());
		
		
	}
	
	void Update () {
	
	}
	
	void OnEnable () {
		
		StartCoroutine(ShowThem());
	
		
	}
	
	IEnumerator ShowThem ()
	{
		
		yield return new WaitForSeconds (1); // let them start first
		AdsManager.ShowBanner();
		AdsManager.ShowAdmobInterstitial();
		

		yield break;
		
	}
	
}
