/*
 * Runs the bomb round: enemies come in waves of up to four, and one bomb is placed at a random
 * bombPoint whose events show and hide the progress panel. A win needs both every enemy killed and
 * the bomb cleared. AiDeth checks bombClear and CloseBombOver checks killedNum, so whichever of
 * the two finishes last calls GameOver. The constructor also reorders the equipped-weapon queue
 * from a PlayerPrefs counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombModeControll : GameControll
{
    public GameObject ai2;
    public GameObject bomb;

    /// <summary>
    /// Only CloseBombOver sets this; CloseBombExit hides the panel without setting it.
    /// </summary>
    private bool bombClear;
    private int onceSpawnNum = 4;
    public BombModeControll(GameObject ai2, GameObject bomb)
    {
        this.ai2 = ai2;
        this.bomb = bomb;

        // The counter is 0 when the key is absent. The first two constructions queue weaponList[0]
        // and [6] in opposite orders and advance the counter to 1, then 2; after that the queue is
        // untouched.
        int isFirst = PlayerPrefs.GetInt("FIRSTFIRSTFIRST_FIRSTFIRSTFIRST");
        if (isFirst == 0)
        {
            isFirst++;
            WeaponProxy.Instance.equWeapons.Clear();
            WeaponProxy.Instance.equWeapons.Enqueue(WeaponProxy.Instance.weaponList[0]);
            WeaponProxy.Instance.equWeapons.Enqueue(WeaponProxy.Instance.weaponList[6]);
            PlayerPrefs.SetInt("FIRSTFIRSTFIRST_FIRSTFIRSTFIRST", isFirst);
        }
        else if (isFirst == 1)
        {
            isFirst++;
            WeaponProxy.Instance.equWeapons.Clear();
            WeaponProxy.Instance.equWeapons.Enqueue(WeaponProxy.Instance.weaponList[6]);
            WeaponProxy.Instance.equWeapons.Enqueue(WeaponProxy.Instance.weaponList[0]);
            PlayerPrefs.SetInt("FIRSTFIRSTFIRST_FIRSTFIRSTFIRST", isFirst);
        }
    }

    public override void GameStartLoadAI()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            list.Add(currentLevel.spawnEnemyPoint[i]);
        }
        int num = enemyNum > onceSpawnNum ? onceSpawnNum : enemyNum;
        while (list.Count > num)
        {
            list.Remove(list[Random.Range(0, list.Count)]);
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject temp = GameObject.Instantiate(ai2, list[i].position, Quaternion.identity) as GameObject;
            ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
            SetAIGrade(bs, bs.gunScript, AiDeth);
            currentLiveEnemy++;
        }
        // Any bombPoint entry may be chosen. The list must hold at least one point, because
        // Random.Range(0, 0) returns 0 and indexing an empty list throws.
        Transform point = currentLevel.bombPoint[Random.Range(0, currentLevel.bombPoint.Count)];
        GameObject bombGameObject = GameObject.Instantiate(bomb, point.position, point.rotation) as GameObject;
        BombObject bombObject = bombGameObject.GetComponent<BombObject>();
        bombObject.BombClearOver += CloseBombOver;
        bombObject.BombClearExit += CloseBombExit;
        bombObject.OnBombClear += OnCloseBomb;
    }


    private void AiDeth(bool isPlayerkilled, int team)
    {
        currentLiveEnemy--;
        killedNum++;
        GamePanel.Instance.txtKilled.text = killedNum + "/" + enemyNum;
        if (killedNum >= enemyNum && bombClear)
        {
            isWin = true;
            GameOver();
        }
        else
        {
            // If every kill is done but the bomb is still live, the remaining count is zero or
            // less. SpawnEnemy then trims the point list to empty and spawns nobody.
            if (currentLiveEnemy == 0)
            {
                if (enemyNum - killedNum > onceSpawnNum)
                {
                    SpawnEnemy(onceSpawnNum);
                }
                else
                {
                    SpawnEnemy(enemyNum - killedNum);
                }
            }
        }
    }

    void CloseBombOver()
    {
        // The bar's parent object is toggled so the whole panel appears or disappears; OnCloseBomb
        // opens it, and both end events close it.
        GamePanel.Instance.imgBombProgress.transform.parent.gameObject.SetActive(false);
        bombClear = true;
        if (killedNum >= enemyNum)
        {
            isWin = true;
            GameOver();
        }
    }
    void CloseBombExit()
    {
        GamePanel.Instance.imgBombProgress.transform.parent.gameObject.SetActive(false);
    }

    void OnCloseBomb()
    {
        GamePanel.Instance.imgBombProgress.transform.parent.gameObject.SetActive(true);
    }

    private void SpawnEnemy(int num)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            list.Add(currentLevel.spawnEnemyPoint[i]);
        }
        while (list.Count > num)
        {
            list.Remove(list[Random.Range(0, list.Count)]);
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject temp = GameObject.Instantiate(ai2, list[i].position, Quaternion.identity) as GameObject;
            ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
            SetAIGrade(bs, bs.gunScript, AiDeth);
            currentLiveEnemy++;
        }
    }
}
