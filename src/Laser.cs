/*
 * Slides this laser along x from 117 to 85 with eased motion, then jumps it back to 117 and
 * randomly sets its parent's height. A player touching the trigger raises the GM alarm.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    float t;

    private void OnTriggerEnter(Collider C)
    {
        if (C.CompareTag("Player"))
        {
            GameObject.Find("GM").GetComponent<GameManager>().AlarmOn();
        }
    }

    private void Update()
    {
        // Exact equality works because SmoothStep clamps t, so once t reaches 1 it returns exactly
        // 85.
        if (transform.position.x == 85)
        {
            transform.position = new Vector3(117, transform.position.y, -39.184f);
            t = 0;
            // Random.Range with ints gives 1–10, so values 1–4 give a 40% chance of the raised 1.3
            // height.
            if (Random.Range(1, 11) < 5)
            {
                transform.parent.localPosition = new Vector3(0, 1.3f, 0);
            }
            else
            {
                transform.parent.localPosition = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // t grows per frame rather than per second, so a sweep takes about 500 frames.
            t += 0.002f;
            transform.position = new Vector3(Mathf.SmoothStep(117, 85,t), transform.position.y, -39.184f);
        }
    }
}
