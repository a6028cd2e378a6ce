/*
 * Weapon model. The int constructor reads stats from the Data arrays at that index and restores
 * the locked and equipped flags through UitlPlayerPrefabs.PlayerPrefs.GetBool. The string
 * constructor builds the grenade with id 50, the Data grenade stats, unlocked and equipped. Locked
 * and Equ write changes back under keys built from the constants plus the id; the other stats are
 * read-only.
 */
using UnityEngine;

/// <summary>
/// 武器 Model
/// </summary>
public class Weapon {
    /// <summary>
    /// Keys append the id, so id 3 gives "CONST_WEAPON_LOCKED3".
    /// </summary>
    public const string CONST_WEAPON_LOCKED = "CONST_WEAPON_LOCKED";
    public const string CONST_WEAPON_EQU = "CONST_WEAPON_EQU";
    public int id;
    bool locked = false;
    string weaponName;
    int price;
    float fireRate;                //射速
    float range;                   //射程
    float damage;                  //伤害
    int magazineSize;
    float accuracy;                //精确度
    bool equ;                      //是否携带
    public int magazineNum;            //备用弹夹数量

    public Weapon(int id) {
        this.id = id;
        weaponName = Data.weaponName[id];
        price = Data.weaponPrice[id];
        fireRate = Data.weaponFireRate[id];
        range = Data.weaponRange[id];
        damage = Data.weaponDamage[id];
        magazineSize = Data.weaponMagazineSize[id];
        accuracy = Data.weaponAccuracy[id];
        locked = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_WEAPON_LOCKED+id,true);
        equ = UitlPlayerPrefabs.PlayerPrefs.GetBool(CONST_WEAPON_EQU + id, false);
    }

    /// <summary>
    /// 手雷初始化
    /// </summary>
    public Weapon(string name) {
        // The grenade reads no saved flags; setting Locked or Equ later saves under keys ending in
        // 50.
        id = 50;
        weaponName = name;
        price = Data.GrenadePrice;
        fireRate = Data.grenadeFireRate;
        range = Data.grenadeRange;
        damage = Data.grenadeDamage;
        magazineSize = 1;
        accuracy = Data.grenadeAccuracy;
        locked = false;
        equ = true;
    }
    public bool Locked {
        get {
            return locked;
        }
        set {
            // Unchanged values are not saved, unlike Equ, whose setter saves on every assignment.
            if (locked == value) {
                return;
            }
            locked = value;
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_WEAPON_LOCKED + id, value);
        }
    }
    public string WeaponName {
        get {
            return weaponName;
        }
    }
    public int Price {
        get {
            return price;
        }
    }
    public float FireRate {
        get {
            return fireRate;
        }
    }
    public float Range {
        get {
            return range;
        }
    }
    public float Damage {
        get {
            return damage;
        }
    }
    public int MagazineSize {
        get {
            return magazineSize;
        }
    }
    public float Accuracy {
        get {
            return accuracy;
        }
    }
    public bool Equ {
        get {
            return equ;
        }
        set {
            equ = value;
            UitlPlayerPrefabs.PlayerPrefs.SetBool(CONST_WEAPON_EQU + id, value);
        }
    }
    public int MagazineNum {
        get {
            return magazineNum;
        }
        // Not persisted; magazineNum is also public and can be set directly.
        set {
            magazineNum = value;
        }
    }
}
