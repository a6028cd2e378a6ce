/*
 * Keeps a crowd of bots that never shrinks. The first group is min(enemyNum, 4) bots at random
 * spawn points, and each death spawns one replacement. Kills only feed the label and the coin
 * payout; the round ends through the base timer or the player's death.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Survival mode: outliving the clock wins the round, the player's death loses it.
/// </summary>
public class LifeTimeControll : GameControll
{
    public GameObject ai2;
    private int onceSpawnNum = 4;

    public LifeTimeControll(GameObject ai2)
    {
        this.ai2 = ai2;

        // Uses the same PlayerPrefs counter and weapon-queue order as the other mode constructors,
        // and also logs the value read.
        int isFirst = PlayerPrefs.GetInt("FIRSTFIRSTFIRST_FIRSTFIRSTFIRST");
        Debug.Log(isFirst);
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

    public override void LoadMap()
    {
        base.LoadMap();
        // The clock running out ends the round as a win; PlayDie makes it a loss.
        isWin = true;
    }

    public override void GameStartLoadAI()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < currentLevel.spawnEnemyPoint.Count; i++)
        {
            list.Add(currentLevel.spawnEnemyPoint[i]);
        }
        // currentLiveEnemy is not counted here, and no code in this file reads it.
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
        }
    }

    private void AiDeth(bool friend, int team)
    {
        killedNum++;
        // The label shows only the kill count, with no total, because this mode has no kill
        // target.
        GamePanel.Instance.txtKilled.text = killedNum + "";
        SpawnEnemy();
    }

    private void SpawnEnemy()
    {
        // Any spawn point may be picked, including one just used; the level needs at least one.
        GameObject temp = GameObject.Instantiate(ai2, currentLevel.spawnEnemyPoint[Random.Range(0, currentLevel.spawnEnemyPoint.Count)].position, Quaternion.identity) as GameObject;
        ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
        SetAIGrade(bs, bs.gunScript, AiDeth);
    }

}
