/*
 * A popup message: ShowMessage sets the text and restarts Show, which scales the window up over
 * timeA, waits, scales it down over timerV and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MessageWindow : MonoBehaviour {
    public static MessageWindow Instance;
    public Text txt;
    public float timeA = 0.3f;
    public float wait = 0.6f;
    public float timerV = 0.3f;

    void Awake() {
        Instance = this;
        gameObject.SetActive(false);
        transform.localScale = Vector3.zero;
    }
    public void ShowMessage(string mes) {
        txt.text = mes;
        // Stopping by name lets a new message cut short a running animation.
        StopCoroutine("Show");
        // Activation must come before StartCoroutine, since a coroutine cannot start on an
        // inactive object.
        gameObject.SetActive(true);
        StartCoroutine("Show");
    }
    IEnumerator Show() {
        float t = 0;
        while (t < timeA) {
            t += Time.deltaTime;
            // Lerping from the current scale with a growing fraction eases in and reaches one once
            // t reaches timeA.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, t / timeA);
            yield return 1;
        }
        yield return new WaitForSeconds(wait);
        float t1 = 0;
        while (t1 < timerV) {
            t1 += Time.deltaTime;
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, t1 / timerV);
            yield return 1;
        }
        gameObject.SetActive(false);
    }
}
