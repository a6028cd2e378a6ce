/*
 * Creates the weapon set and tracks which weapon is current. The constructor makes one Weapon per
 * index of weaponNames, keys each by its WeaponName, and on the first run unlocks and equips two
 * of them. Next, previous and by-name lookup all replace CurrentWeapon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
public class WeaponProxy
{
    public const string CONST_FIRST = "CONST_FIRST";

    public static WeaponProxy Instance;

    public List<Weapon> weaponList;
    public Weapon CurrentWeapon;
    public Dictionary<string, Weapon> weaponDict;
    public Queue<Weapon> equWeapons;

    public Weapon grenade;

    public WeaponProxy(string [] weaponNames)
    {
        Instance = this;
        weaponDict = new Dictionary<string, Weapon>();
        weaponList = new List<Weapon>();
        equWeapons = new Queue<Weapon>();
        for (int i = 0; i < weaponNames.Length; i++)
        {
            Weapon weapon = new Weapon(i);
            weaponList.Add(weapon);
            // Dictionary.Add throws if two weapons share a name.
            weaponDict.Add(weapon.WeaponName, weapon);
        }
        grenade = new Weapon("Grenade");
        // CONST_FIRST defaults to true, so this runs until the flag is saved as false, and it
        // needs an M24 entry and at least seven weapons.
        if (UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_FIRST, true))
        {
            CurrentWeapon = weaponDict["M24"];
            CurrentWeapon.Locked = false;
            weaponList[6].Locked = false;
            weaponList[6].Equ = true;
            CurrentWeapon.Equ = true;
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_FIRST, false);
        }

        // Every equipped weapon is queued in list order and the last one becomes current,
        // replacing the first-run choice if a later weapon is equipped.
        for (int i = 0; i < weaponList.Count; i++)
        {
            if (weaponList[i].Equ)
            {
                equWeapons.Enqueue(weaponList[i]);
                CurrentWeapon = weaponList[i];
            }
        }
    }

    public void GetNextWeapon()
    {
        // Uses id as the list position and wraps: with 11 weapons, id 10 moves to 0.
        int index = CurrentWeapon.id;
        index++;
        if (index >= weaponList.Count)
        {
            index = 0;
        }

        CurrentWeapon = weaponList[index];
    }

    public void GetPreWeapon()
    {
        int index = CurrentWeapon.id;
        index--;
        if (index < 0)
        {
            index = weaponList.Count - 1;
        }
        CurrentWeapon = weaponList[index];
    }

    public Weapon GetWeaponByName(string weaponName)
    {
        if (weaponDict.ContainsKey(weaponName))
        {
            CurrentWeapon = weaponDict[weaponName];
            return CurrentWeapon;
        }
        Debug.LogError("No " + weaponName);
        return null;
    }
}
