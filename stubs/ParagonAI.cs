// Stand-in for the bots' asset package: the members the rounds call, and a bot that dies once when its
// health runs out. Bots neither walk nor shoot here; the host's commands play the hits.
using UnityEngine;

public enum AIType
{
    Normal,
    Berserker
}

public enum IdleBehaviour
{
    Stand,
    Search
}

public delegate void OnAIDeth(bool isPlayerkilled, int team);

namespace ParagonAI
{
    public class BaseScript : MonoBehaviour
    {
        public GunScript gunScript;
        public HealthScript healthScript;
        public float maxSpeed = 2;
        public float alertSpeed = 1.5f;
        public float idleSpeed = 1;
        public Transform targetTransform;
        public Transform keyTransform;
        public AIType myAIType;
        public IdleBehaviour myIdleBehaviour;
        /// <summary>1 fights on the player's side, 2 against it.</summary>
        public int team = 2;
        public OnAIDeth AiDeth;
    }

    public class GunScript : MonoBehaviour
    {
        public float damage = 5;
        public float maxFiringAngle = 2;
    }

    public class HealthScript : MonoBehaviour
    {
        public float health = 100;
        public BaseScript baseScript;

        public bool dead { get; private set; }

        /// <summary>
        /// At 0 health the bot dies once and is removed 2 s later; a head shot by the player that
        /// kills counts as a headshot.
        /// </summary>
        public void Damage(float damage, bool headShot, bool byPlayer)
        {
            if (dead)
                return;
            health -= damage;
            if (health > 0)
                return;
            dead = true;
            if (headShot && byPlayer)
            {
                GameMgr.Instance.gameControll.headShootNum++;
                GamePanel.Instance.HeadShoot();
                AudioSourceManager.Instance.PlayButtonSound(Other.HeadShoot);
            }
            if (baseScript.AiDeth != null)
                baseScript.AiDeth(byPlayer, baseScript.team);
            GameMgr.Instance.HideGameObject(gameObject, 2);
        }
    }

    /// <summary>Marks what the bots aim at: the player.</summary>
    public class TargetScript : MonoBehaviour
    {
    }
}
