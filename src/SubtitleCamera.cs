/*
 * Places the camera 2.5 units up and 6.5 forward in the given object's local frame, facing that
 * object, then unparents it while keeping that world pose.
 */
using UnityEngine;

public class SubtitleCamera : MonoBehaviour {

    public void CameraMove(GameObject Object) {
        transform.SetParent(Object.transform);
        transform.localPosition = new Vector3(0, 2.5f, 6.5f);
        transform.LookAt(Object.transform.position);
        transform.parent = null;
    }
}
