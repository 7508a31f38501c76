/*
 * Waits 5 seconds, shows interstitial 0, waits another 5 seconds, then loads the "Menu" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingSplash : MonoBehaviour {
	
	void Start ()
    {
        StartCoroutine(LoadSplash());
	}
	
    IEnumerator LoadSplash ()
    {
        yield return new WaitForSeconds(5f);
        ConsoliAds.Instance.ShowInterstitial(0);
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene("Menu");
    }
}
