/*
 * Plain holder for a reward's coins, medikits, weapon id and map id.
 */
using UnityEngine;

/// <summary>
/// 奖励值
/// </summary>
public class Award {
    public int coins;
    public int medikit;
    public int weaponid;
    public int mapid;
}
