using UnityEngine;

public class AlarmEnemy : MonoBehaviour {

    public void Alert() {
        // A player in the guard's dress is not taken for a thief.
        GameManager gameManager = GameObject.Find("GM").GetComponent<GameManager>();
        if (!gameManager.disguised) {
            gameManager.AlarmOn();
        }
    }
}
