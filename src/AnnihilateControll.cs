/*
 * Runs the elimination round in waves, with at most onceSpawnNum (4) bots alive at once; a new
 * wave spawns only after the previous one is fully killed. The constructor sets the
 * equipped-weapon queue from a counter in PlayerPrefs, and GameStartLoadAI places the first wave.
 * Each bot's AiDeth callback counts the kill, updates the killed/total label, and then either ends
 * the round or calls SpawnEnemy. enemyNum, killedNum and currentLiveEnemy come from the
 * GameControll base, whose LoadMap sets enemyNum before GameStartLoadAI runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnnihilateControll : GameControll
{
    public GameObject ai2;
    private int onceSpawnNum = 4;

    public AnnihilateControll(GameObject ai2)
    {
        this.ai2 = ai2;

        // GetInt returns 0 when the key is absent, so the counter goes 0, 1, 2 over the first two
        // constructions. From 2 on, neither branch runs and the queue is left as it was.
        int isFirst = PlayerPrefs.GetInt ("FIRSTFIRSTFIRST_FIRSTFIRSTFIRST");
        if (isFirst == 0) {
            isFirst++;
            WeaponProxy.Instance.equWeapons.Clear ();
            Weapon temp = WeaponProxy.Instance.weaponDict ["AK"];
            temp.Equ = true;
            Weapon temp2 = WeaponProxy.Instance.weaponDict ["M24"];
            temp2.Equ = true;
            WeaponProxy.Instance.equWeapons.Enqueue (temp);
            WeaponProxy.Instance.equWeapons.Enqueue (temp2);
            PlayerPrefs.SetInt ("FIRSTFIRSTFIRST_FIRSTFIRSTFIRST", isFirst);
        } else if (isFirst == 1) {
            isFirst++;
            WeaponProxy.Instance.equWeapons.Clear ();
            Weapon temp = WeaponProxy.Instance.weaponDict ["M24"];
            temp.Equ = true;
            Weapon temp2 = WeaponProxy.Instance.weaponDict ["AK"];
            temp2.Equ = true;
            WeaponProxy.Instance.weaponDict ["M24"].Equ = true;
            WeaponProxy.Instance.equWeapons.Enqueue (temp);
            WeaponProxy.Instance.equWeapons.Enqueue (temp2);
            PlayerPrefs.SetInt ("FIRSTFIRSTFIRST_FIRSTFIRSTFIRST", isFirst);
        }
    }
    public override void GameStartLoadAI()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            list.Add(currentLevel.spawnEnemyPoint[i]);
        }
        // The first wave is min(enemyNum, onceSpawnNum): enemyNum 3 gives 3 bots, and enemyNum 7
        // gives 4.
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
    }

    /// <summary>
    /// A new wave starts only when currentLiveEnemy reaches zero, and its size is the remaining
    /// count capped at onceSpawnNum. With enemyNum 7 there are 4 bots, then 3 more after the fourth
    /// kill, and the seventh kill wins.
    /// </summary>
    private void AiDeth(bool isPlayerkilled, int team)
    {
        currentLiveEnemy--;
        killedNum++;
        GamePanel.Instance.txtKilled.text = killedNum + "/" + enemyNum;
        if (killedNum >= enemyNum)
        {
            isWin = true;
            GameOver();
        }
        else
        {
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

    private void SpawnEnemy(int num)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            list.Add(currentLevel.spawnEnemyPoint[i]);
        }
        // Keeps num points, or all of them when the level has fewer, and spawns a bot at each.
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
