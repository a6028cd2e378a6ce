/*
 * Defuses a bomb while the player stands in its trigger. Entering starts the count and shows the
 * progress bar, and leaving pauses it. Each frame adds time and reports a percentage to GamePanel.
 * At the full time it disables itself, tells its MapMarker, fires BombClearOver and destroys the
 * object.
 */
using System;
using UnityEngine;

public class BombObject : MonoBehaviour
{

    public float time = 3;

    private float timer = 0;
    private bool clear = false;

    public Action OnBombClear;
    public Action BombClearExit;
    public Action BombClearOver;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            clear = true;
            GamePanel.Instance.imgBombProgress.transform.parent.gameObject.SetActive(true);
            if (OnBombClear != null)
            {
                OnBombClear();
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            clear = false;
            if (BombClearExit != null)
            {
                BombClearExit();
            }
        }
    }

    void Update()
    {
        if (clear)
        {
            // timer is not reset on exit, so progress resumes where it stopped; with time 3, 1.5
            // seconds inside reports 50.
            timer += Time.deltaTime;
            GamePanel.Instance.UpdateBombProgress(timer / time * 100.0f);

            if (timer >= time)
            {
                this.enabled = false;
                this.gameObject.GetComponent<MapMarker>().OnDie();
                if (BombClearOver != null)
                {
                    BombClearOver();
                }
                Destroy(this.gameObject);
            }
        }
    }

}
