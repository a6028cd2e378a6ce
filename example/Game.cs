/*
 * Reads text commands and acts on the Unity scenes the program builds in code. Boot resets the
 * host, registers five audio clips and the puzzle tile as resources, registers the Menu scene,
 * four map scenes and the Puzzle scene by name, then loads one scene and runs a frame. Execute
 * splits a line into words and picks an action from the first word. Most actions then advance the
 * scene with Host.Step, so the scene can react before the next line is read. Widgets and fields
 * are named as "Owner.field" and found by reflection on a script in the loaded scene. Input errors
 * print with "! ", and other exceptions go to Debug.LogException without ending the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>Unity's part: the build's scenes and resources, and the player's hands on the screen.</summary>
    public static class Game
    {
        /// <summary>
        /// Raised for mistakes in the typed command. Execute prints only its message, while any
        /// other exception type is logged in full.
        /// </summary>
        class CommandException : Exception
        {
            public CommandException(string message) : base(message) { }
        }

        /// <summary>Starts the player afresh on the given scene and runs its first frame.</summary>
        public static void Boot(string scene)
        {
            // Reset comes before any registration, so everything below is added after it.
            Host.Reset();
            foreach (string clip in new[] { Other.BGM, Other.buttonClick, Other.FollowMe, Other.HeadShoot, Other.pain_small })
                Host.AddResource(clip, new AudioClip(clip));
            // The tile prefab is registered under "img", the name the puzzle scene loads it by.
            Host.AddResource("img", PuzzleScene.Tile());
            Scene("Menu", MenuScene.Build);
            for (int map = 0; map < 4; map++)
            {
                // A for-loop variable is one variable for the whole loop, so each lambda needs its
                // own copy. Capturing map directly would make every round scene build with 4.
                int id = map;
                Scene(id.ToString(), () => RoundScene.Build(id));
            }
            Scene("Puzzle", PuzzleScene.Build);
            // The loaded scene gets one frame before the first command is read.
            Host.LoadScene(scene);
            Host.Step();
        }

        /// <summary>
        /// Wraps each build action so that loading a scene first prints "[scene] name", then builds
        /// it.
        /// </summary>
        static void Scene(string name, Action build)
        {
            Host.AddScene(name, () =>
            {
                Console.WriteLine("[scene] " + name);
                build();
            });
        }

        /// <summary>Runs one command; false once the program should end.</summary>
        public static bool Execute(string line)
        {
            // Empty entries are dropped, so "click   btnPlay" yields two words. A blank or
            // whitespace-only line does nothing and keeps the program running.
            string[] a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0)
                return true;
            try
            {
                switch (a[0])
                {
                    case "quit":
                        // quit ends the loop here without checking Host.quitRequested.
                        return false;
                    case "show":
                        Show();
                        break;
                    case "wait":
                        // wait takes a float parsed in invariant culture and hands it to Host.Run.
                        // Show and enemies are the other commands that do not step a frame
                        // afterwards.
                        Host.Run(Number(a, 1));
                        break;
                    case "click":
                        Click(a);
                        Host.Step();
                        break;
                    case "slide":
                        // Widget checks that the field holds a Slider and that it is active. The
                        // value is then set directly, not through pointer events.
                        Slider slider = Widget<Slider>(Arg(a, 1));
                        slider.value = Number(a, 2);
                        Host.Step();
                        break;
                    case "drag":
                        // Takes a spec and two points: "drag X.y 0 0 100 0" presses at (0,0) and
                        // releases at (100,0). Drag steps its own frames.
                        Drag(Arg(a, 1), new Vector2(Number(a, 2), Number(a, 3)), new Vector2(Number(a, 4), Number(a, 5)));
                        break;
                    case "enemies":
                        Enemies();
                        break;
                    case "shoot":
                        // Only an exact third word "head" aims at the head. A missing or different
                        // third word fires at the body.
                        Shoot(Arg(a, 1), a.Length > 2 && a[2] == "head");
                        Host.Step();
                        break;
                    case "hurt":
                        Hurt(Number(a, 1));
                        Host.Step();
                        break;
                    case "touch":
                    case "leave":
                        // touch and leave share one path, and the first word only chooses the
                        // message name.
                        Trigger(a[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", Arg(a, 1));
                        Host.Step();
                        break;
                    default:
                        throw new CommandException("unknown command " + a[0] + "; try show, click, slide, drag, wait, enemies, shoot, hurt, touch, leave, quit");
                }
            }
            catch (CommandException e)
            {
                Console.WriteLine("! " + e.Message);
            }
            catch (Exception e)
            {
                // Exceptions other than CommandException are logged and the loop goes on. An
                // example is a bad index in Resolve's int.Parse.
                Debug.LogException(e);
            }
            // A command that succeeds still ends the program if the scene has set
            // Host.quitRequested.
            return !Host.quitRequested;
        }

        static string Arg(string[] a, int i)
        {
            // The error names the command word, so "slide" with no field reads "slide needs more
            // arguments".
            if (i >= a.Length)
                throw new CommandException(a[0] + " needs more arguments");
            return a[i];
        }

        static float Number(string[] a, int i)
        {
            float v;
            // NumberStyles.Float with the invariant culture accepts "0.5", "-2" and "1e2" on any
            // locale. It rejects "1,5" and "1,000".
            if (!float.TryParse(Arg(a, i), NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                throw new CommandException(a[i] + " is not a number");
            return v;
        }

        /// <summary>"Owner.field" or "Owner.field[i]": a field of the scene's script of that type.</summary>
        static object Resolve(string spec)
        {
            // The split is at the first dot. For "LevelPanel.btnLevels[3]", owner is "LevelPanel"
            // and field is "btnLevels[3]". The bracket is at 9, so the index text is Substring(10,
            // 12-9-2) = "3" and the field becomes "btnLevels". The closing bracket is taken to be
            // the last character.
            int dot = spec.IndexOf('.');
            if (dot < 0)
                throw new CommandException("expected Owner.field, got " + spec);
            string owner = spec.Substring(0, dot), field = spec.Substring(dot + 1);
            int index = -1, bracket = field.IndexOf('[');
            if (bracket >= 0)
            {
                index = int.Parse(field.Substring(bracket + 1, field.Length - bracket - 2));
                field = field.Substring(0, bracket);
            }
            MonoBehaviour script = null;
            // Inactive objects are searched too, and types match by short name only. The loop
            // keeps a match once it is active and replaces an inactive one with any later match.
            // So the result is the first active match, or the last match when none is active.
            foreach (MonoBehaviour mb in Object.FindObjectsOfType(typeof(MonoBehaviour), true))
                if (mb.GetType().Name == owner && (script == null || !script.gameObject.activeInHierarchy))
                    script = mb;
            if (script == null)
                throw new CommandException("no " + owner + " in this scene");
            // Ui.Field walks up the base types and includes non-public fields.
            FieldInfo f = Ui.Field(script, field);
            if (f == null)
                throw new CommandException(owner + " has no " + field);
            object value = f.GetValue(script);
            if (index < 0)
                return value;
            // With an index the field must hold an array. Any other value throws
            // InvalidCastException, which Execute logs.
            Array array = (Array)value;
            if (index >= array.Length)
                throw new CommandException(spec + " is past the end");
            return array.GetValue(index);
        }

        static T Widget<T>(string spec) where T : Component
        {
            // The `as` cast gives null for a value of another type, and that is reported as "is
            // not a T". An inactive widget is refused as off screen even if it was found.
            T widget = Resolve(spec) as T;
            if (widget == null)
                throw new CommandException(spec + " is not a " + typeof(T).Name);
            if (!widget.gameObject.activeInHierarchy)
                throw new CommandException(spec + " is not on screen");
            return widget;
        }

        /// <summary>A click reaches a button only while it is on screen and interactable.</summary>
        static void Click(string[] a)
        {
            Button button;
            // "click tile N" picks the puzzle tile with that Id instead of a named field.
            // FindObjectsOfType without the include-inactive flag returns only active tiles, and a
            // later tile with the same Id replaces an earlier one.
            if (Arg(a, 1) == "tile")
            {
                // The number is truncated, so "click tile 2.7" clicks tile 2.
                int id = (int)Number(a, 2);
                button = null;
                foreach (ImageView view in Object.FindObjectsOfType(typeof(ImageView)))
                    if (view.Id == id)
                        button = view.GetComponent<Button>();
                if (button == null)
                    throw new CommandException("no tile " + id + " on screen");
            }
            else
            {
                button = Widget<Button>(a[1]);
            }
            if (!button.interactable)
                throw new CommandException(a[1] + " is disabled");
            // onClick is invoked directly, with no pointer events, after the interactable check
            // that a real click would also face.
            button.onClick.Invoke();
        }

        /// <summary>Press, five moves a frame apart, release; each event goes to the nearest handler up the hierarchy.</summary>
        static void Drag(string spec, Vector2 from, Vector2 to)
        {
            object target = Resolve(spec);
            // The spec may name a GameObject field or any Component field. For a Component, its
            // GameObject is used.
            GameObject go = target is GameObject ? (GameObject)target : target is Component ? ((Component)target).gameObject : null;
            if (go == null || !go.activeInHierarchy)
                throw new CommandException(spec + " is not on screen");
            // Each handler is looked up separately from the object upward, so press, drag and
            // release may land on different scripts.
            IPointerDownHandler down = Handler<IPointerDownHandler>(go);
            IDragHandler drag = Handler<IDragHandler>(go);
            IPointerUpHandler up = Handler<IPointerUpHandler>(go);
            // A release handler alone does not count, and the drag needs a press or drag handler.
            if (down == null && drag == null)
                throw new CommandException("nothing on " + spec + " takes a drag");
            if (down != null)
                down.OnPointerDown(new PointerEventData { position = from });
            // This is checked after OnPointerDown, so it reports what the press itself set on
            // TouchRotate.
            if (down is TouchRotate && ((TouchRotate)down).isShoot)
                Console.WriteLine("[fire] pressed in the fire area");
            Host.Step();
            // The moves are at 1/5 to 5/5 of the way. From (0,0) to (100,0) that gives x = 20, 40,
            // 60, 80, 100, so the last move lands on `to`. One frame follows the press, each move
            // and the release, seven in all.
            for (int i = 1; i <= 5; i++)
            {
                if (drag != null)
                    drag.OnDrag(new PointerEventData { position = Vector2.Lerp(from, to, i / 5f) });
                Host.Step();
            }
            if (up != null)
                up.OnPointerUp(new PointerEventData { position = to });
            Host.Step();
        }

        static T Handler<T>(GameObject go) where T : class
        {
            // The search checks the object first, then each parent in turn. It returns the first
            // active and enabled script that implements T, and skips disabled ones.
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (MonoBehaviour mb in t.GetComponents<MonoBehaviour>())
                    if (mb is T && mb.isActiveAndEnabled)
                        return mb as T;
            return null;
        }

        static void Show()
        {
            // "(paused)" is added whenever Time.timeScale is exactly 0.
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name + (Time.timeScale == 0 ? " (paused)" : ""));
            foreach (MonoBehaviour mb in Object.FindObjectsOfType(typeof(MonoBehaviour)))
            {
                // The tiles show in the board below.
                if (mb.GetType().Assembly != typeof(GameRoot).Assembly || mb is ImageView)
                    continue;
                List<string> lines = new List<string>(), buttons = new List<string>(), images = new List<string>();
                foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    // An array field is described element by element with "[i]" in its name. Any
                    // other value is wrapped in a one-element array so both kinds go through the
                    // same loop. Values that are not Components become null and Describe skips
                    // them.
                    Array items = f.GetValue(mb) as Array;
                    object single = f.GetValue(mb);
                    if (items == null)
                        items = new[] { single };
                    for (int i = 0; i < items.Length; i++)
                        Describe(items.GetValue(i) as Component, f.Name + (f.FieldType.IsArray ? "[" + i + "]" : ""), lines, buttons, images);
                }
                // For these two scripts, the rotation is printed as whole degrees about z.
                if (mb is TouchMap || mb is SelectedAni)
                    lines.Add("  at " + mb.transform.localPosition + ", turned " + mb.transform.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
                if (mb is TouchRotate)
                    lines.Add("  player turned " + ((TouchRotate)mb).PlayerBady.transform.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture)
                        + ", head " + ((TouchRotate)mb).PlayerHealth.transform.localRotation.eulerAngles.x.ToString("0", CultureInfo.InvariantCulture)
                        + "; fire area round " + (Vector2)((TouchRotate)mb).Shoot.position);
                if (buttons.Count > 0)
                    lines.Add("  buttons: " + string.Join(" ", buttons));
                if (images.Count > 0)
                    lines.Add("  images: " + string.Join(" ", images));
                // A script with nothing visible to report is not printed at all, not even by name.
                if (lines.Count > 0)
                    Console.WriteLine(mb.GetType().Name + "\n" + string.Join("\n", lines));
            }
            Board();
        }

        static void Describe(Component widget, string name, List<string> lines, List<string> buttons, List<string> images)
        {
            // Null and inactive widgets are left out, so the listing matches what is on screen.
            if (widget == null || !widget.gameObject.activeInHierarchy)
                return;
            // The order of checks matters. A Text with empty text falls through to the later
            // checks, and a filled Image is caught before the plain Image branch. A fillAmount of
            // 0.756 prints "76% full".
            if (widget is Text && ((Text)widget).text != "")
                lines.Add("  " + name + ": " + ((Text)widget).text);
            else if (widget is Slider)
                lines.Add("  " + name + " = " + ((Slider)widget).value.ToString("0.00", CultureInfo.InvariantCulture));
            else if (widget is Image && ((Image)widget).filled)
                lines.Add("  " + name + ": " + (((Image)widget).fillAmount * 100).ToString("0", CultureInfo.InvariantCulture) + "% full");
            else if (widget is Image)
                images.Add(name);
            else if (widget is Button)
                buttons.Add(((Button)widget).interactable ? name : name + "(disabled)");
        }

        /// <summary>The puzzle's three rows as they stand, "_" for the blank.</summary>
        static void Board()
        {
            // Inactive tiles are included. With fewer than nine tiles no board is printed, which
            // is the case outside the puzzle.
            Object[] tiles = Object.FindObjectsOfType(typeof(ImageView), true);
            if (tiles.Length < 9)
                return;
            string[,] cells = new string[3, 3];
            foreach (ImageView view in tiles)
                cells[view.Y, view.X] = view.Id == 9 ? "_" : view.Id.ToString();
            Console.WriteLine("board");
            for (int y = 0; y < 3; y++)
                Console.WriteLine("  " + cells[y, 0] + " " + cells[y, 1] + " " + cells[y, 2]);
        }

        static void InRound()
        {
            // Unity's bool conversion is false both for null and for a destroyed object, so this
            // also fails after the round's manager is gone.
            if (!GameMgr.Instance)
                throw new CommandException("not in a round");
        }

        static List<ParagonAI.BaseScript> Bots()
        {
            List<ParagonAI.BaseScript> bots = new List<ParagonAI.BaseScript>();
            foreach (ParagonAI.BaseScript bot in Object.FindObjectsOfType(typeof(ParagonAI.BaseScript)))
                if (!bot.healthScript.dead)
                    bots.Add(bot);
            return bots;
        }

        static void Enemies()
        {
            InRound();
            List<ParagonAI.BaseScript> bots = Bots();
            if (bots.Count == 0)
                Console.WriteLine("no bots standing");
            for (int i = 0; i < bots.Count; i++)
                Console.WriteLine(i + ": team " + bots[i].team + ", health " + bots[i].healthScript.health + ", at " + bots[i].transform.position);
        }

        /// <summary>The current weapon fires at bot N, or at the hostage, while the player's controls are up.</summary>
        static void Shoot(string target, bool head)
        {
            InRound();
            // Shooting needs the player's control object active and TouchRotate enabled.
            if (!PlayControll.Instance.gameObject.activeInHierarchy || !TouchRotate.Instance.enabled)
                throw new CommandException("the player cannot shoot now");
            Transform aim;
            if (target == "hostage")
            {
                Object[] hostages = Object.FindObjectsOfType(typeof(Hostage));
                if (hostages.Length == 0)
                    throw new CommandException("no hostage here");
                // With several hostages, the first one returned by the search is the target.
                aim = ((Hostage)hostages[0]).transform;
            }
            else
            {
                List<ParagonAI.BaseScript> bots = Bots();
                int n;
                // The target must be a whole number from 0 to one less than the count of standing
                // bots.
                if (!int.TryParse(target, out n) || n < 0 || n >= bots.Count)
                    throw new CommandException("no bot " + target + "; see enemies");
                aim = bots[n].transform;
            }
            GameRoot.Instance.weaponsManager.CurrentWeapon.Fire(aim, head);
        }

        /// <summary>A bullet from the nearest enemy bot, or from ahead, hits the player.</summary>
        static void Hurt(float damage)
        {
            InRound();
            HealthController health = MoveController.Instance.healthController;
            // The bullet's default origin is one unit in front of the player.
            Vector3 player = health.transform.position, from = player + health.transform.forward;
            Transform attacker = null;
            foreach (ParagonAI.BaseScript bot in Bots())
                if (bot.team == 2 && (attacker == null || Vector3.Distance(bot.transform.position, player) < Vector3.Distance(from, player)))
                {
                    attacker = bot.transform;
                    from = attacker.position;
                }
            // The direction runs from the source to the player. With the player at the origin and
            // a bot at (0,0,5), it is (0,0,-1).
            health.ApplyDamage(damage, (player - from).normalized, from, attacker, false, false);
        }

        /// <summary>The player walks into or out of the bomb's or the hostage's trigger.</summary>
        static void Trigger(string message, string what)
        {
            InRound();
            // Only the words "bomb" and "hostage" are accepted.
            Type type = what == "bomb" ? typeof(BombObject) : what == "hostage" ? typeof(Hostage) : null;
            if (type == null)
                throw new CommandException("touch or leave bomb or hostage");
            // The message goes to the first object found, with the player's collider as argument.
            // SendMessage calls a method of that name on each component of its GameObject, as a
            // physics trigger contact would.
            Object[] found = Object.FindObjectsOfType(type);
            if (found.Length == 0)
                throw new CommandException("no " + what + " here");
            ((Component)found[0]).gameObject.SendMessage(message, GameMgr.Instance.playerCol);
        }
    }
}
