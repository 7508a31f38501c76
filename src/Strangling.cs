/*
 * Passes Strangle on to the StranglingRange on the child named StrangleRange.
 */
using UnityEngine;

public class Strangling : MonoBehaviour {

    public void Strangle() {
        transform.FindChild("StrangleRange").GetComponent<StranglingRange>().Strangle();
    }
}
