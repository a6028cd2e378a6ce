/*
 * Builds the Menu scene in code. A GameRoot object carries two audio sources, the map names and
 * sprites, weapon sprites and the player, bot, bomb and hostage prefabs. A canvas then gets the
 * menu's panels. Most panels come from Ui.Panel, which gives the script a hidden "UI" child.
 * Children that need a set position, count or extra setup are wired by hand, and each script is
 * then passed to Ui.Fill. Fill adds a child only for a widget field that is still null, so all
 * hand wiring must come before the Fill call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The "Menu" scene as the editor would have laid it out.</summary>
    static class MenuScene
    {
        public static void Build()
        {
            GameObject rootObject = new GameObject("GameRoot");
            AudioSourceManager audio = rootObject.AddComponent<AudioSourceManager>();
            // Two separate AudioSources on one object, one for background music and one for button
            // sounds.
            audio.BgmAudioSource = rootObject.AddComponent<AudioSource>();
            audio.ButtonAudioSoure = rootObject.AddComponent<AudioSource>();
            GameRoot root = rootObject.AddComponent<GameRoot>();
            // Four map names and four map sprites, one per map scene that Game registers.
            root.MapName = new[] { "Desert", "Town", "Harbor", "Forest" };
            root.mapSprites = Ui.Sprites("map", 4);
            // One sprite per entry of Data.weaponName, named after it. The player prefab builds
            // its weapons from the same list.
            root.WeaponSprites = Array.ConvertAll(Data.weaponName, n => new Sprite(n));
            root.PlayerGameObject = Prefabs.Player();
            root.AIteam1 = Prefabs.Bot(1);
            root.AIteam2 = Prefabs.Bot(2);
            root.bombGameObject = Prefabs.Bomb();
            root.hostageObject = Prefabs.Hostage();

            Transform canvas = new GameObject("Canvas").transform;
            Ui.Fill(Ui.Panel<StartPanel>(canvas));
            Menu(canvas);
            // Added with Ui.Add rather than Ui.Panel, so it gets no hidden "UI" child.
            Ui.Fill(Ui.Add<MessageWindow>("MessageWindow", canvas));
            PopuPanel popu = Ui.Panel<PopuPanel>(canvas);
            // Fill only handles Button, Text, Image, Slider and GameObject fields, so sprite
            // arrays must be set by hand.
            popu.icons = Ui.Sprites("icon", 3);
            popu.xcs = Ui.Sprites("xc", 3);
            Ui.Fill(popu);
            LevelScreen(canvas);
            ShopPanel shop = Ui.Panel<ShopPanel>(canvas);
            Ui.Fill(shop);
            // The quantities start at 1, as the panel's do.
            shop.txtMedititNum.text = shop.txtGrenadeNum.text = "1";
            SetPanel set = Ui.Panel<SetPanel>(canvas);
            Ui.Fill(set);
            Ui.Fill(Ui.Panel<SharePanel>(canvas));
            Ui.Fill(Ui.Panel<WeaponPanel>(canvas));
        }

        static void Menu(Transform canvas)
        {
            MenuPanel menu = Ui.Panel<MenuPanel>(canvas);
            Transform ui = menu.UIGameObject.transform;

            menu.sign = Ui.Add<Sign>("Sign", ui);
            // Seven claim images in a row at x = 0, 100 … 600, set directly because Fill skips
            // array fields.
            menu.sign.Geteds = new Image[7];
            for (int i = 0; i < 7; i++)
                menu.sign.Geteds[i] = Ui.Add<Image>("Geteds[" + i + "]", menu.sign.transform, i * 100, 0);
            Ui.Fill(menu.sign);

            // Seven prizes round a wheel, the first at the top, counter-clockwise; the pointer sits
            // at the wheel's centre pointing up, drawn above it.
            Bonus bonus = Ui.Add<Bonus>("Bonus", ui);
            menu.bonus = bonus;
            // The bonus wheel starts hidden.
            bonus.gameObject.SetActive(false);
            Transform wheel = Ui.Obj("Wheel", bonus.transform).transform;
            bonus.imgBonus = new Image[7];
            for (int i = 0; i < 7; i++)
            {
                // For prize i the angle is 90° + i·360/7. Prize 0 sits at (0, 200). Prize 1 at
                // about 141.4° sits near (-156, 125), on a radius of 200.
                double angle = (90 + i * 360.0 / 7) * Math.PI / 180;
                bonus.imgBonus[i] = Ui.Add<Image>("imgBonus[" + i + "]", wheel, (float)(200 * Math.Cos(angle)), (float)(200 * Math.Sin(angle)));
                // Each prize image is 80 by 80.
                bonus.imgBonus[i].rectTransform.sizeDelta = new Vector2(80, 80);
            }
            bonus.check = Ui.Add<Image>("check", bonus.transform);
            // ac rises from 0 to 1 at time 0.2 and falls back to 0 at 1. ac2 starts at 0.5,
            // reaches 1 halfway and ends at 1.
            bonus.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 1), new Keyframe(1, 0));
            bonus.ac2 = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1), new Keyframe(1, 1));
            Ui.Fill(bonus);
            // The menu is filled last, after sign and bonus are assigned, so Fill leaves those
            // fields alone.
            Ui.Fill(menu);
        }

        static void LevelScreen(Transform canvas)
        {
            LevelPanel level = Ui.Panel<LevelPanel>(canvas);
            Transform ui = level.UIGameObject.transform;

            // Ui.Put names each object after the field it sets, so every name here must match a
            // field on LevelPanel exactly, spelling included. An unknown name makes Ui.Field
            // return null and the call fail.
            Transform scene = Ui.Put<Image>(level, "imgGameScene", ui).transform;
            Image strip = Ui.Put<Image>(level, "mapContainer", scene);
            TouchMap touchMap = strip.gameObject.AddComponent<TouchMap>();
            // The four map buttons sit at x = 0, 300, 600 and 900 on this strip. -900 is minus the
            // last one's x.
            touchMap.minX = -900;
            Ui.Put<Image>(level, "imgCurrentMapBG", strip.transform);
            for (int i = 0; i < 4; i++)
            {
                // Each map has a button with its name 100 below, and a lock button over it with
                // the price 50 below that.
                Button map = Ui.Put<Button>(level, "btnMap" + i, strip.transform, i * 300, 0);
                Ui.Put<Text>(level, "txtMapName" + i, map.transform, 0, -100);
                Button locked = Ui.Put<Button>(level, "btnMapLocekd" + i, map.transform);
                Ui.Put<Text>(level, "txtMapPrice" + i, locked.transform, 0, -50);
            }
            Ui.Put<Button>(level, "btnSceneNext", scene, 500, -300);

            Transform play = Ui.Put<Image>(level, "imgGamePlay", ui).transform;
            Ui.Put<Image>(level, "imgCurrentMap", play, -400, 200);
            Ui.Put<Text>(level, "txtCurrentMapName", play, -400, 100);
            Ui.Put<Image>(level, "imgCurrentModeBG", play);
            // Five mode buttons, 120 apart, on a row at y = 250.
            for (int i = 0; i < 5; i++)
                Ui.Put<Button>(level, "btnMode" + i, play, i * 120, 250);
            Ui.Put<Button>(level, "btnPlay", play, 500, -300);
            Ui.Put<Button>(level, "btnRank", play, 300, -300);

            Transform levels = Ui.Put<Image>(level, "imgGameLevel", play).transform;
            Ui.Put<Text>(level, "txtLevelDes", levels, 0, 150);
            Ui.Put<Button>(level, "btnLevelPre", levels, -100, -100);
            Ui.Put<Button>(level, "btnLevelNext", levels, 600, -100);
            level.txtLevels = new Text[10];
            level.btnLevels = new Button[10];
            level.imgLockeds = new Image[10];
            for (int i = 0; i < 10; i++)
            {
                // Ten level buttons in two rows of five, 120 apart. Button 7 goes to x = 7 % 5 ×
                // 120 = 240, y = -(7 / 5) × 120 = -120.
                level.btnLevels[i] = Ui.Add<Button>("btnLevels[" + i + "]", levels, i % 5 * 120, -(i / 5) * 120);
                level.txtLevels[i] = Ui.Add<Text>("txtLevels[" + i + "]", level.btnLevels[i].transform);
                level.imgLockeds[i] = Ui.Add<Image>("imgLockeds[" + i + "]", level.btnLevels[i].transform);
            }
            // The current-level marker turns, with speedRotate set to 90.
            SelectedAni marker = Ui.Put<Image>(level, "imgCurrentLevel", levels).gameObject.AddComponent<SelectedAni>();
            marker.speedRotate = 90;

            Transform team = Ui.Put<Image>(level, "imgGameTeam", play).transform;
            foreach (string name in new[] { "txtTeamEnemyNum", "txtTeamTime", "txtTeamDes" })
                Ui.Put<Text>(level, name, team);
            foreach (string name in new[] { "btnSubEnemyNum", "btnAddEnemyNum", "btnSubTime", "btnAddTime" })
                Ui.Put<Button>(level, name, team);

            // The loading object starts inactive under the panel's UI child.
            level.load = Ui.Obj("load", ui, 0, 0, false);
            Ui.Fill(level);
        }
    }
}
