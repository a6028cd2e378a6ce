/*
 * Holds one level's player, bomb, enemy, team and hostage point transforms for GameMgr and its
 * controller.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour
{
    public Transform playerPoint;
    public List<Transform> bombPoint;
    public List<Transform> spawnEnemyPoint;
    public List<Transform> team1SpawnPoint;
    public List<Transform> team2SpawnPoint;
    public List<Transform> HostageList;
}
