using UnityEngine;
using Invector;

/// <summary>
/// Keeps the guard in reach of the player; Strangle kills him.
/// </summary>
public class StranglingRange : MonoBehaviour {

    GameObject Guard;

    void OnTriggerEnter(Collider C) {
        if (C.GetComponent<v_AIController>())
            Guard = C.gameObject;
    }

    void OnTriggerExit(Collider C) {
        if (C.gameObject.Equals(Guard))
            Guard = null;
    }

    /// <summary>
    /// Destroys the guard's v_AIController, so PickUp then gives his CLOTH. Nothing happens with
    /// nobody in reach.
    /// </summary>
    public void Strangle() {
        if (Guard != null)
            Destroy(Guard.GetComponent<v_AIController>());
    }
}
