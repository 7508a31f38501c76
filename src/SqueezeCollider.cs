/*
 * Hides the parent's Damage child at start. When this trigger meets an object named Wall, it shows
 * that child and cancels every pending Invoke on the parent's squeeze component.
 */
using UnityEngine;

public class SqueezeCollider : MonoBehaviour {

    GameObject DamageWall;

    void OnTriggerEnter(Collider C) {
        if (C.gameObject.name == "Wall") {
            DamageWall.SetActive(true);
            transform.parent.GetComponent<squeeze>().CancelInvoke();
        }
    }

    void Start() {
        DamageWall = transform.parent.FindChild("Damage").gameObject;
        DamageWall.SetActive(false);

    }
}
