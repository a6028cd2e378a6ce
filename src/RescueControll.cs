/*
 * Runs the hostage round: a fixed total of enemyNum bots, two of them guarding hostage points,
 * plus one hostage the player must secure. GameStartLoadAI spawns the first group and the hostage.
 * AiDeth counts kills and adds bots one at a time until allSpawnNum reaches enemyNum. The round is
 * won once all bots are dead and the hostage is secure, in either order, and lost if the hostage
 * dies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RescueControll : GameControll
{
    public GameObject ai2;
    public GameObject hostage;
    private Hostage hostageTemp;
    /// <summary>
    /// Counts the bots spawned so far; comparing it with enemyNum keeps more than that many from
    /// ever being created.
    /// </summary>
    private int allSpawnNum;

    public RescueControll(GameObject ai2, GameObject hostage)
    {
        allSpawnNum = 0;
        this.ai2 = ai2;
        this.hostage = hostage;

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
        // enemyNum already includes the 2 that LoadMap adds for Rescue. Those two are the guards
        // below, so the general spawn points take at most enemyNum - 2 bots.
        while (list.Count > enemyNum - 2)
        {
            list.Remove(list[Random.Range(0, list.Count)]);
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject temp = GameObject.Instantiate(ai2, list[i].position, Quaternion.identity) as GameObject;
            ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
            SetAIGrade(bs, bs.gunScript, AiDeth);
            allSpawnNum++;
        }
        // HostageList[0] holds the hostage and [1] and [2] the guards, so the list needs at least
        // three entries. The guards are Berserkers aimed at the player, which needs the playerCol
        // that LoadPlayer sets.
        for (int i = 1; i < 3; i++)
        {
            GameObject temp = GameObject.Instantiate(ai2, currentLevel.HostageList[i].position, Quaternion.Euler(currentLevel.HostageList[i].eulerAngles.x, currentLevel.HostageList[i].eulerAngles.y, currentLevel.HostageList[i].eulerAngles.z)) as GameObject;
            ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
            bs.targetTransform = GameMgr.Instance.playerCol.transform;
            bs.myAIType = AIType.Berserker;
            bs.myIdleBehaviour = IdleBehaviour.Search;
            bs.keyTransform = currentLevel.HostageList[i];
            SetAIGrade(bs, bs.gunScript, AiDeth);
            allSpawnNum++;
        }

        GameObject temp3 = GameObject.Instantiate(hostage, currentLevel.HostageList[0].position, currentLevel.HostageList[0].rotation) as GameObject;
        hostageTemp = temp3.GetComponent<Hostage>();
        hostageTemp.player = GameMgr.Instance.playerCol.transform;
        // Dethed is assigned, replacing any earlier handler, while OnRescueHostage is added to.
        hostageTemp.Dethed = HostageDeth;
        hostageTemp.OnRescueHostage += OnRescue;
    }

    void AiDeth(bool isPlayerkilled, int team)
    {
        currentLiveEnemy--;
        killedNum++;
        GamePanel.Instance.txtKilled.text = killedNum + "/" + enemyNum;
        if (killedNum >= enemyNum && hostageTemp.secure)
        {
            isWin = true;
            GameOver();
        }
        else
        {
            // Example: level 3 gives enemyNum 7. With 3 spawn points, 3 bots plus 2 guards spawn,
            // then each of the first two kills adds one more bot, reaching 7.
            if (allSpawnNum < enemyNum)
            {
                SpawnEnemy();
            }
        }
    }

    public void HostageDeth()
    {
        isWin = false;
        GameOver();
    }

    public void OnRescue()
    {
        AudioSourceManager.Instance.PlayButtonSound (Other.FollowMe);
        // Securing the hostage after the last kill wins, as clearing the bomb does.
        if (killedNum >= enemyNum)
        {
            isWin = true;
            GameOver();
        }
    }

    private void SpawnEnemy()
    {
        GameObject temp = GameObject.Instantiate(ai2, currentLevel.spawnEnemyPoint[Random.Range(0, currentLevel.spawnEnemyPoint.Count)].position, Quaternion.identity) as GameObject;
        ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
        SetAIGrade(bs, bs.gunScript, AiDeth);
        allSpawnNum++;
    }
}
