// Stand-in for the first-person kit that the player prefab is made of: health, weapons, look and the
// player's sound sources. Nothing is drawn; a shot reaches its target at once.
using System.Collections.Generic;
using UnityEngine;

public abstract class DamageBase : MonoBehaviour
{
    public virtual void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
    }
}

/// <summary>
/// The player's health. Each hit updates the HUD; reaching 0 raises DieOver once, and again only
/// after the health has been set above 0.
/// </summary>
public class HealthController : DamageBase
{
    public float maxHP = 100;
    public bool showDie = true;
    public event System.Action DieOver;
    float hp = 100;
    bool dead;

    public float CurrentHP
    {
        get { return hp; }
        set
        {
            hp = value;
            if (hp > 0)
                dead = false;
        }
    }

    public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
        if (dead)
            return;
        CurrentHP = Mathf.Max(0, hp - damage);
        GamePanel.Instance.imgHp.fillAmount = hp / maxHP;
        GamePanel.Instance.Hit(attackDir);
        GamePanel.Instance.HPBar(hp > 0 && hp < maxHP * 0.3f);
        GetComponent<PlayerAudioManager>().damageSource.PlayOneShot(Resources.Load<AudioClip>(Other.pain_small));
        if (hp <= 0)
        {
            dead = true;
            if (DieOver != null)
                DieOver();
        }
    }
}

public class MoveController : MonoBehaviour
{
    public static MoveController Instance;
    public HealthController healthController;

    void Awake()
    {
        Instance = this;
        healthController = GetComponent<HealthController>();
    }
}

/// <summary>Turns its transform by the look pad's drag: the body left and right, the head up and down.</summary>
public class MouseController : MonoBehaviour
{
    public bool vertical;

    public void PlayerRotate()
    {
        if (vertical)
            transform.Rotate(-TouchRotate.Instance.InputY, 0, 0);
        else
            transform.Rotate(0, TouchRotate.Instance.InputX, 0);
    }
}

public class PlayerAudioManager : MonoBehaviour
{
    public AudioSource damageSource;
    public AudioSource footstepsSource;
    public AudioSource weaponFarSource;
    public AudioSource weaponNearSource;
    public AudioSource heartSource;
    public AudioSource BulletSource;
}

/// <summary>A gun or the grenade, with its stats taken from the game's Weapon.</summary>
public class WeaponController : MonoBehaviour
{
    public bool equ;
    public float damage;
    public int currentAmmo;
    public int magsRemaining;

    public void Init(Weapon weapon)
    {
        damage = weapon.Damage;
        currentAmmo = weapon.MagazineSize;
        magsRemaining = weapon.MagazineNum;
        equ = weapon.Equ;
    }

    /// <summary>A tracer flies to the target, which takes the weapon's damage.</summary>
    public void Fire(Transform target, bool headShot)
    {
        BulletPool.Instance.GetBullet(transform.position, transform.rotation, target.position, 0.1f);
        ParagonAI.HealthScript bot = target.GetComponent<ParagonAI.HealthScript>();
        if (bot != null)
            bot.Damage(damage, headShot, true);
        else
            target.GetComponent<DamageBase>().ApplyDamage(damage, target.position - transform.position, transform.position, transform, true, false);
    }
}

public class WeaponsManager : MonoBehaviour
{
    public List<WeaponController> weaponList = new List<WeaponController>();
    /// <summary>Index among the carried weapons.</summary>
    public int currentWeapon;
    public WeaponController Grenade;

    public WeaponController CurrentWeapon
    {
        get { return weaponList.FindAll(w => w && w.equ)[currentWeapon]; }
    }
}

/// <summary>The kit pools its hit effects here; with nothing drawn there is nothing to pool.</summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void InitAllPool()
    {
    }
}
