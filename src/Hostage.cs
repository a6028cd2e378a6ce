/*
 * A hostage that follows the player once touched and can be killed. The first player contact marks
 * it secure and fires OnRescueHostage. After that, Update walks it toward the player whenever the
 * player is outside range. Damage down to 0 hp turns it into a ragdoll and fires Dethed.
 */
using System;
using UnityEngine;
using UnityEngine.AI;

public class Hostage : DamageBase
{
    public Action Dethed;
    public Action OnRescueHostage;

    public Animator ani;
    public NavMeshAgent agent;
    public Rigidbody[] rigs;

    public bool secure = false;
    [HideInInspector]
    public Transform player;

    public float hp = 100;
    public float range = 5;
    private float speed = 0;
    void Start()
    {
        // Squared once so Update can compare against sqrMagnitude: range 5 becomes 25, and a
        // player 6 away (36) makes it walk.
        range *= range;
    }

    void Update()
    {
        if (secure && hp > 0)
        {
            if ((player.position - transform.position).sqrMagnitude > range)
            {
                // speed remembers the last state so the animation triggers fire only on a change,
                // not every frame.
                if (speed != 3)
                {
                    speed = 3;
                    ani.SetTrigger("Walk");
                    agent.speed = 3;
                }
                agent.SetDestination(player.position);
                agent.Resume();
            }
            else if (speed != 0)
            {
                speed = 0;
                ani.SetTrigger("Idle");
                agent.speed = 0;
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" && secure == false)
        {
            secure = true;
            ani.SetTrigger("Up");
            OnRescueHostage();
        }
    }

    public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
        // Hits after death change nothing, so Dethed is called once.
        if (hp <= 0)
        {
            return;
        }
        hp -= damage;
        // At 0 hp the hostage dies and stops following.
        if (hp <= 0)
        {
            ani.enabled = false;
            agent.enabled = false;
            for (int i = 0; i < rigs.Length; i++)
            {
                rigs[i].isKinematic = false;
            }
            Dethed();
        }
    }
}
