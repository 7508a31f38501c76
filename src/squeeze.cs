using UnityEngine;

/// <summary>
/// Moves the wall a step at a time until its SqueezeCollider cancels the invoke.
/// </summary>
public class squeeze : MonoBehaviour {

    public Vector3 step = new Vector3(0f, 0f, 0.05f);
    public float repeatRate = 0.02f;

    void Start() {
        InvokeRepeating("Squeeze", 0f, repeatRate);
    }

    void Squeeze() {
        transform.position = transform.position + step;
    }
}
