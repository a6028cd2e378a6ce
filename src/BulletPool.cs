/*
 * Keeps a reusable set of bullet objects and flies them. Awake fills the list with maxBulletNum
 * inactive copies, and GetBullet takes the first inactive one, places and shows it, and starts a
 * coroutine that moves it. An inactive bullet counts as free, so the end of a flight, which
 * deactivates it, returns it to the pool. The two GetBullet overloads differ only in setting
 * rotation or forward direction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulletPool : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last BulletPool to wake replaces any earlier one.
    /// </summary>
    public static BulletPool Instance;

    public GameObject bullet;
    public int maxBulletNum;

    public List<GameObject> bulletList;

    void Awake()
    {
        Instance = this;
        bulletList = new List<GameObject>();
        for (int i = 0; i < maxBulletNum; ++i)
        {
            GameObject go = Instantiate(bullet);
            go.SetActive(false);
            bulletList.Add(go);
        }
    }

    public void GetBullet(Vector3 pos, Quaternion qua, Vector3 endPos, float t, bool targetPos = true)
    {
        GameObject go = null;
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (bulletList[i].activeSelf == false)
            {
                go = bulletList[i];
                break;
            }
        }

        // With every bullet in flight, the oldest entry is destroyed and a new one appended, so
        // the list stays at maxBulletNum; the old coroutine sees the destroyed object and stops.
        if (go == null)
        {
            if (bulletList.Count >= maxBulletNum)
            {
                Destroy(bulletList[0]);
                bulletList.RemoveAt(0);
            }
            go = Instantiate(bullet);
            bulletList.Add(go);
        }

        go.transform.position = pos;
        go.transform.rotation = qua;
        go.SetActive(true);

        // targetPos true lerps to endPos over t seconds; false flies straight ahead for t seconds
        // and ignores endPos.
        if (targetPos)
        {
            StartCoroutine(MoveBullet(go, endPos, t));
        }
        else
        {
            StartCoroutine(MoveBullet(go.transform, t));
        }
    }

    public void GetBullet(Vector3 pos, Vector3 forward, Vector3 endPos, float t, bool targetPos = true)
    {
        GameObject go = null;
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (bulletList[i].activeSelf == false)
            {
                go = bulletList[i];
                break;
            }
        }

        if (go == null)
        {
            if (bulletList.Count >= maxBulletNum)
            {
                Destroy(bulletList[0]);
                bulletList.RemoveAt(0);
            }
            go = Instantiate(bullet);
            bulletList.Add(go);
        }

        go.transform.position = pos;
        go.transform.forward = forward;
        go.SetActive(true);

        if (targetPos)
        {
            StartCoroutine(MoveBullet(go, endPos, t));
        }
        else
        {
            StartCoroutine(MoveBullet(go.transform, t));
        }
    }

    /// <summary>
    /// The bullet returns to the pool by deactivating itself when the flight ends. With t at 0 the
    /// loop never runs and it is freed at once. A bullet destroyed by a full pool ends its flight.
    /// </summary>
    IEnumerator MoveBullet(GameObject go, Vector3 endPos, float t)
    {
        float timer = 0;
        Vector3 startPos = go.transform.position;
        while (go && timer < t)
        {
            go.transform.position = Vector3.Lerp(startPos, endPos, timer / t);
            timer += Time.deltaTime;
            // Yielding a plain value waits one frame.
            yield return 1f;
        }
        if (go)
        {
            go.SetActive(false);
        }
    }

    IEnumerator MoveBullet(Transform go, float t)
    {
        float timer = 0;
        while (go && timer < t)
        {
            // Moves 100 units per second along the bullet's own forward axis; with t at 0.5 it
            // covers about 50 units.
            go.Translate(Vector3.forward * 100 * Time.deltaTime);
            timer += Time.deltaTime;
            yield return 1f;
        }
        if (go)
        {
            go.gameObject.SetActive(false);
        }
    }
}
