/*
 * Runs team deathmatch: friendly bots (ai1) and enemy bots (ai2) fight alongside the player, and
 * each side scores when the other loses a member. A fallen bot's side respawns after a delay,
 * cycling through that team's spawn points, and the player is revived after dying. The round
 * therefore ends only when a side reaches GameRoot.teamEnemyNum or the base timer runs out.
 * indexTeam1 and indexTeam2 are the rotating spawn cursors the respawn coroutines share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeamControll : GameControll
{
    public GameObject ai1;
    public GameObject ai2;
    public int indexTeam1;
    public int indexTeam2;

    public int team1Killed;
    public int team2Killed;

    private float restTime = 2f;

    public TeamControll(GameObject ai1, GameObject ai2)
    {
        team1Killed = 0;
        team2Killed = 0;
        this.ai1 = ai1;
        this.ai2 = ai2;
    }

    public override void GameStartLoadAI()
    {
        List<Transform> list1 = new List<Transform>();
        // Stops one short of the end because the last team1 point is where LoadPlayer puts the
        // player in Team mode. At least two team1 points are needed, since list1[list1.Count - 1]
        // below throws on an empty list.
        for (int i = 0; i < currentLevel.team1SpawnPoint.Count - 1; i++)
        {
            list1.Add(currentLevel.team1SpawnPoint[i]);
        }
        while (list1.Count > 4)
        {
            list1.Remove(list1[Random.Range(0, list1.Count)]);
        }
        List<Transform> list2 = new List<Transform>();
        for (int i = 0; i < currentLevel.team2SpawnPoint.Count; i++)
        {
            list2.Add(currentLevel.team2SpawnPoint[i]);
        }
        while (list2.Count > 4)
        {
            list2.Remove(list2[Random.Range(0, list2.Count)]);
        }

        // The last kept point gets no bot, so at most three friends spawn against up to four
        // enemies.
        currentLevel.playerPoint = list1[list1.Count - 1];
        for (int i = 0; i < list1.Count - 1; i++)
        {
            GameObject temp = GameObject.Instantiate(ai1, list1[i].position, Quaternion.identity) as GameObject;
            ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
            // Starting bots get 20 health and skip SetAIGrade; respawned ones keep the prefab's
            // health and get damage 40.
            bs.healthScript.health = 20;
            bs.AiDeth += AiDeth;
        }

        for (int i = 0; i < list2.Count; i++)
        {
            GameObject temp = GameObject.Instantiate(ai2, list2[i].position, Quaternion.identity) as GameObject;
            ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
            bs.healthScript.health = 20;
            bs.AiDeth += AiDeth;
        }
    }

    public void AiDeth(bool isPlayerkilled, int team)
    {
        if (isPlayerkilled)
        {
            // killedNum only feeds the coin payout; team scores are counted separately below.
            killedNum++;
        }
        // team is the side of the bot that died: a team 1 death scores for team 2 and respawns a
        // friend.
        if (team == 1)
        {
            
            team2Killed++;
            GamePanel.Instance.txtTeam2Killed.text = team2Killed.ToString();
            if (team2Killed == GameRoot.teamEnemyNum)
            {
                isWin = false;
                GameOver();
            }
            else
            {
                GameMgr.Instance.StartCoroutine(SpawnFriend());
            }
        }
        else if (team == 2)
        {
            
            team1Killed++;
            GamePanel.Instance.txtTeam1Killed.text = team1Killed.ToString();
            if (team1Killed >= GameRoot.teamEnemyNum)
            {
                isWin = true;
                GameOver();
            }
            else
            {
                GameMgr.Instance.StartCoroutine(SpawnEnemy());
            }
        }
    }
    public override void GameOver()
    {
        base.GameOver();

        TouchRotate.Instance.Close();
        TouchMove.Instance.Close();
    }

    public override void PlayDie()
    {
        TouchRotate.Instance.Close();
        TouchMove.Instance.Close();

        // Each player death counts as a point for the enemy team: with teamEnemyNum 10 and the
        // score at 9, dying ends the round as a loss.
        team2Killed++;
        GamePanel.Instance.txtTeam2Killed.text = team2Killed.ToString();
        if (team2Killed >= GameRoot.teamEnemyNum)
        {
            isWin = false;
            GameOver();
        }
        else
        {
            GameMgr.Instance.StartCoroutine(RestPlayer());
        }
    }

    IEnumerator RestPlayer()
    {
        GamePanel.Instance.imgTeamProgress.transform.parent.gameObject.SetActive(true);
        float t = 0;
        // Progress is t / restTime, so at t = 1 the bar shows 0.5; yield return 1 waits one frame.
        float temp = 1 / restTime;
        while (t < restTime)
        {
            yield return 1;
            t += Time.deltaTime;
            GamePanel.Instance.UpdateTeamProgress(t * temp);
        }

        // Shared with SpawnFriend: the cursor wraps to the first point after passing the last, so
        // respawns cycle through every team1 point, the player's included.
        if (indexTeam1 == currentLevel.team1SpawnPoint.Count)
        {
            indexTeam1 = 0;
        }

        MoveController.Instance.transform.position = currentLevel.team1SpawnPoint[indexTeam1].position;

        MoveController.Instance.healthController.CurrentHP = 100;
        GamePanel.Instance.imgHp.fillAmount = 1;
        TouchRotate.Instance.Rest();
        TouchMove.Instance.Rest();
        indexTeam1++;
        GamePanel.Instance.imgTeamProgress.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator SpawnFriend()
    {
        yield return new WaitForSeconds(2f);
        if (indexTeam1 == currentLevel.team1SpawnPoint.Count)
        {
            indexTeam1 = 0;
        }
        GameObject temp = GameObject.Instantiate(ai1, currentLevel.team1SpawnPoint[indexTeam1].position, Quaternion.identity) as GameObject;
        ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
        bs.gunScript.damage = 40f;
        bs.AiDeth += AiDeth;
        indexTeam1++;
    }

    IEnumerator SpawnEnemy()
    {
        yield return new WaitForSeconds(2f);

        if (indexTeam2 == currentLevel.team2SpawnPoint.Count)
        {
            indexTeam2 = 0;
        }
        GameObject temp = GameObject.Instantiate(ai2, currentLevel.team2SpawnPoint[indexTeam2].position, Quaternion.identity) as GameObject;
        ParagonAI.BaseScript bs = temp.GetComponent<ParagonAI.BaseScript>();
        bs.gunScript.damage = 40f;
        bs.AiDeth += AiDeth;
        indexTeam2++;
    }
}
