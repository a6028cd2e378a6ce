/*
 * Builds one of the four map scenes. A GameMgr holds three inactive Level layouts whose spawn
 * markers differ only by an offset per map and level. The canvas holds the HUD, the pause and
 * game-over panels and a minimap with a marker group, and the scene also gets a pool manager and a
 * bullet pool. Panels are wired by hand first and then filled, like the menu's.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The map scenes "0" to "3": one layout, with the spawn points moved per map.</summary>
    static class RoundScene
    {
        public static void Build(int map)
        {
            GameMgr manager = new GameObject("GameMgr").AddComponent<GameMgr>();
            for (int l = 0; l < 3; l++)
                LevelLayout(manager.transform, map * 1000 + l * 100);

            Transform canvas = new GameObject("Canvas").transform;
            Hud(canvas);
            Ui.Fill(Ui.Panel<PausePanel>(canvas));
            OverPanel over = Ui.Panel<OverPanel>(canvas);
            // The rating box starts hidden, and its two buttons are created before Fill so Fill
            // does not add its own.
            over.imgRate = Ui.Add<Image>("imgRate", over.UIGameObject.transform);
            over.imgRate.gameObject.SetActive(false);
            Ui.Put<Button>(over, "btnRate", over.imgRate.transform);
            Ui.Put<Button>(over, "btnClose", over.imgRate.transform, 100, 0);
            Ui.Fill(over);

            MapCanvasController minimap = Ui.Add<MapCanvasController>("MapCanvas", canvas);
            minimap.MarkerGroup = Ui.Add<MarkerGroup>("MarkerGroup", minimap.transform);
            new GameObject("PoolManager").AddComponent<PoolManager>();
            BulletPool bullets = new GameObject("BulletPool").AddComponent<BulletPool>();
            bullets.bullet = Host.Prefab(new GameObject("Bullet"));
            // The bullet pool gets an empty bullet prefab and a cap of 10.
            bullets.maxBulletNum = 10;
        }

        /// <summary>A level's markers, inactive until GameMgr picks the level.</summary>
        static void LevelLayout(Transform parent, float x)
        {
            Level level = Ui.Add<Level>("Level", parent, x, 0);
            // Each Level starts inactive.
            level.gameObject.SetActive(false);
            Transform t = level.transform;
            level.playerPoint = Ui.Obj("playerPoint", t).transform;
            // Counts per level: 6 enemy spawns, 2 bomb points, 6 team 1 spawns, 5 team 2 spawns
            // and 3 hostage points.
            level.spawnEnemyPoint = Points(t, "spawnEnemyPoint", 6, 0, 40);
            level.bombPoint = Points(t, "bombPoint", 2, 20, -20);
            level.team1SpawnPoint = Points(t, "team1SpawnPoint", 6, -10, 5);
            level.team2SpawnPoint = Points(t, "team2SpawnPoint", 5, 0, 60);
            level.HostageList = Points(t, "HostageList", 3, 30, 30);
        }

        static System.Collections.Generic.List<Transform> Points(Transform level, string name, int count, float x, float z)
        {
            var points = new System.Collections.Generic.List<Transform>();
            for (int i = 0; i < count; i++)
            {
                Transform p = Ui.Obj(name + i, level, x + i * 8, 0).transform;
                // Ui.Obj places a point in x and y, so its position is reset into the ground
                // plane. Point i goes to (x + 8i, 0, z), which puts spawnEnemyPoint2 at (16, 0,
                // 40).
                p.localPosition = new Vector3(x + i * 8, 0, z);
                points.Add(p);
            }
            return points;
        }

        static void Hud(Transform canvas)
        {
            // The HUD is the only panel here whose UI child starts shown.
            GamePanel hud = Ui.Panel<GamePanel>(canvas, true);
            Transform ui = hud.UIGameObject.transform;
            Ui.Put<Image>(hud, "imgHp", Ui.Obj("Hp", ui, -400, 300).transform);
            // The bomb and team progress groups start hidden.
            Transform bomb = Ui.Obj("BombProgress", ui, 0, 100, false).transform;
            Ui.Put<Image>(hud, "imgBombProgress", bomb);
            Ui.Put<Text>(hud, "txtBombProgress", bomb);
            Transform rest = Ui.Obj("TeamProgress", ui, 0, 100, false).transform;
            Ui.Put<Image>(hud, "imgTeamProgress", rest);
            Ui.Put<Text>(hud, "txtTeamProgress", rest);
            Ui.Put<Text>(hud, "txtKilled", Ui.Put<Image>(hud, "imgKilled", ui, 300, 300).transform);
            Ui.Put<Text>(hud, "txtTime", Ui.Put<Image>(hud, "imgTime", ui, 0, 300).transform);
            Image team = Ui.Put<Image>(hud, "imgTeamKilledInfo", ui, 300, 300);
            team.gameObject.SetActive(false);
            foreach (string name in new[] { "txtTeamTargetNum", "txtTeam1Killed", "txtTeam2Killed" })
                Ui.Put<Text>(hud, name, team.transform);
            // The hit direction indicator starts hidden.
            hud.HitDir = Ui.Obj("HitDir", ui, 0, 0, false);
            Ui.Put<Image>(hud, "imgHeadShoot", ui).gameObject.SetActive(false);
            Ui.Fill(hud);
        }
    }
}
