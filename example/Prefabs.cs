/*
 * Builds the prefabs that GameRoot hands to the rounds: the player, one bot per team, the bomb and
 * the hostage. Each one is put together from components and wired fields, then registered through
 * Host.Prefab. The player has a body that turns with MouseController and a "Head" child that turns
 * vertically and carries the weapons. A Canvas child holds the touch controls, whose look script
 * turns both the body and the head.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The prefabs that GameRoot hands to the rounds.</summary>
    static class Prefabs
    {
        public static GameObject Player()
        {
            GameObject player = new GameObject("Player");
            // The player object is tagged "Player".
            player.tag = "Player";
            player.AddComponent<MoveController>();
            player.AddComponent<HealthController>();
            player.AddComponent<Collider>();
            player.AddComponent<ParagonAI.TargetScript>();
            MouseController body = player.AddComponent<MouseController>();
            PlayerAudioManager sounds = player.AddComponent<PlayerAudioManager>();
            foreach (string name in new[] { "damageSource", "footstepsSource", "weaponFarSource", "weaponNearSource", "heartSource", "BulletSource" })
                Ui.Field(sounds, name).SetValue(sounds, player.AddComponent<AudioSource>());
            // The head sits 0.6 above the body's origin.
            MouseController head = Ui.Add<MouseController>("Head", player.transform, 0, 0.6f);
            head.vertical = true;

            WeaponsManager weapons = Ui.Add<WeaponsManager>("Weapons", head.transform);
            // The weapons object starts inactive.
            weapons.gameObject.SetActive(false);
            foreach (string name in Data.weaponName)
                weapons.weaponList.Add(Ui.Add<WeaponController>(name, weapons.transform));
            weapons.Grenade = Ui.Add<WeaponController>("Grenade", weapons.transform);

            Transform canvas = Ui.Obj("Canvas", player.transform).transform;
            TouchRotate look = canvas.gameObject.AddComponent<TouchRotate>();
            canvas.gameObject.AddComponent<TouchMove>();
            PlayControll controls = canvas.gameObject.AddComponent<PlayControll>();
            look.touch = Ui.Add<Image>("touch", canvas);
            // The fire area is a 200 by 200 rect centred at (500, -200) on the player's canvas.
            look.Shoot = (RectTransform)Ui.Obj("Shoot", canvas, 500, -200).transform;
            look.Shoot.sizeDelta = new Vector2(200, 200);
            look.PlayerBady = body;
            look.PlayerHealth = head;
            controls.txtGrenade = Ui.Add<Text>("txtGrenade", canvas, 400, -300);
            return Host.Prefab(player);
        }

        public static GameObject Bot(int team)
        {
            GameObject bot = new GameObject("AIteam" + team);
            ParagonAI.BaseScript brain = bot.AddComponent<ParagonAI.BaseScript>();
            // Sets the team number, which Game reads to pick team 2 bots as attackers.
            brain.team = team;
            brain.gunScript = bot.AddComponent<ParagonAI.GunScript>();
            brain.healthScript = bot.AddComponent<ParagonAI.HealthScript>();
            // The health script is linked back to its bot's BaseScript.
            brain.healthScript.baseScript = brain;
            bot.AddComponent<Collider>();
            return Host.Prefab(bot);
        }

        public static GameObject Bomb()
        {
            GameObject bomb = new GameObject("Bomb");
            bomb.AddComponent<BombObject>();
            bomb.AddComponent<MapMarker>().iconSp = new Sprite("bombIcon");
            bomb.AddComponent<Collider>();
            return Host.Prefab(bomb);
        }

        public static GameObject Hostage()
        {
            GameObject hostage = new GameObject("Hostage");
            Hostage script = hostage.AddComponent<Hostage>();
            script.ani = hostage.AddComponent<Animator>();
            script.agent = hostage.AddComponent<NavMeshAgent>();
            Rigidbody body = hostage.AddComponent<Rigidbody>();
            // The hostage's rigidbody starts kinematic and is listed as its single rig.
            body.isKinematic = true;
            script.rigs = new[] { body };
            hostage.AddComponent<Collider>();
            return Host.Prefab(hostage);
        }
    }
}
