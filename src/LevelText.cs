/*
 * Labels the scene as "Level-N", parsing N from the scene name after its first five characters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelText : MonoBehaviour {
	
	void Start () {
        // int.Parse drops leading zeros, so "level03" displays "Level-3".
        this.gameObject.GetComponent<Text>().text = "Level-" + int.Parse(SceneManager.GetActiveScene().name.Substring(5));
	}
}
