/*
 * Keeps a second laser hidden when the scene starts and activates it 7 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserControl : MonoBehaviour {

    public GameObject SecondLaser;
    // Use this for initialization
    void Start ()
    {
        SecondLaser.SetActive(false);
        StartCoroutine(StartSecondLaser());
    }
	
    IEnumerator StartSecondLaser ()
    {
        yield return new WaitForSeconds(7);
        SecondLaser.SetActive(true);
    }
}
