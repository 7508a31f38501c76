/*
 * A player entering this trigger calls CubeCollider on the GM object.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour {
	
	void OnTriggerEnter(Collider C)
    {
        if(C.CompareTag("Player"))
        {
            GameObject.Find("GM").GetComponent<GameManager>().CubeCollider();
        }
    }
}
