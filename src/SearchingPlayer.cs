/*
 * Each frame, turns this object toward the player and casts a ray up to 500 units; a hit on the
 * player, or on an object named BladeRange, calls Alert on the parent's AlarmEnemy.
 */
using UnityEngine;

public class SearchingPlayer : MonoBehaviour {

    GameObject PlayerGO;
    Ray ray;
    RaycastHit hit;

    void Awake() {
        PlayerGO = GameObject.FindGameObjectWithTag("Player");

    }

    void Update() {
        // The player is looked up again if the stored one is gone, as happens after an outfit
        // change.
        if (PlayerGO == null) {
            PlayerGO = GameObject.FindGameObjectWithTag("Player");
        }

        transform.LookAt(PlayerGO.transform.position);
        ray.origin = transform.position;
        ray.direction = transform.forward;


        bool hasHit = Physics.Raycast(ray, out hit, 500);

        if (hasHit && ((hit.collider.gameObject.name == "BladeRange") || (hit.collider.gameObject.CompareTag("Player")))) {
            transform.parent.GetComponent<AlarmEnemy>().Alert();
        }
    }

}
