using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace WarGroupsHost
{
    /// <summary>
    /// The engine's part: scenes, frames, the player's typed input and the screen. A command is
    /// `Component.Method [args]` (a button's handler or an animation event on the newest active instance),
    /// `click name` (OnPointerClick), `drag name x z` (drag an object to a map point), `where name` (map positions),
    /// `set name value` (type into an input field, move a slider, pick a dropdown option, tick a toggle), `wait seconds`. Where several active objects
    /// share a name or component, `name#n` / `Component#n.Method` picks the n-th (oldest first), else the newest.
    /// `peer ...` plays the other participant of a multiplayer room (see Peer).
    /// After each command one frame runs and the screen shows what changed.
    /// </summary>
    public class Session
    {
        readonly StringBuilder output = new StringBuilder();
        readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();
        GooglePlayGames.BasicApi.Multiplayer.RemotePlayer peer;
        /// <summary>
        /// Starts at -1 so the first Screen reports the scene the constructor loaded.
        /// </summary>
        int loads = -1;

        public Session()
        {
            Engine.Reset();
            GooglePlayGames.PlayGamesPlatform.ResetStandIn();
            // Output is hooked up before the first scene loads, so whatever that load logs is
            // kept.
            Engine.Log = Write;
            Application.Output = Write;
            Scenes.Register();
            Engine.LoadScene(0);
        }

        public bool Quit { get { return Engine.QuitRequested; } }

        void Write(string line) { output.AppendLine(line); }

        /// <summary>Runs one typed command and returns what the screen shows after it.</summary>
        public string Do(string command)
        {
            command = command.Trim();
            // Blank lines and lines starting with '#' run nothing but still return the screen.
            if (command.Length > 0 && !command.StartsWith("#")) Execute(command);
            return Screen();
        }

        void Execute(string command)
        {
            List<string> words = Split(command);
            if (words.Count == 0) return;
            string verb = words[0];
            try
            {
                if (verb == "wait") { Wait(Number(words[1])); return; }
                if (verb == "click") { Click(words[1]); Engine.Frame(); return; }
                if (verb == "where") { Where(words[1]); return; }
                if (verb == "set") { Set(words[1], string.Join(" ", words.Skip(2))); Engine.Frame(); return; }
                if (verb == "drag") { Drag(words[1], Number(words[2]), Number(words[3])); Engine.Frame(); return; }
                if (verb == "peer") { Peer(words[1], words.Skip(2).ToArray()); Engine.Frame(); return; }
                int dot = verb.IndexOf('.');
                if (dot < 0) { Write("? commands: Component.Method [args] | click name | drag name x z | set name value | where name | wait seconds | peer ..."); return; }
                int before = Engine.SceneLoads;
                Call(verb.Substring(0, dot), verb.Substring(dot + 1), words.Skip(1).ToArray());
                Engine.Frame();
                // A call that loads a scene gets a second frame, so the new scene has run once
                // before the screen is read.
                if (Engine.SceneLoads != before) Engine.Frame();
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Write("? " + e.Message);
            }
        }

        /// <summary>Lets the game run; texts that come into view meanwhile (popups, short messages) are shown as they come.</summary>
        void Wait(float seconds)
        {
            // A duration of 0.5 with a 0.1 frame time gives 5 frames. A zero or negative wait
            // still runs one frame.
            int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
            {
                Engine.Frame();
                foreach (Text t in Engine.FindAll<Text>())
                    if (t.text.Length > 0 && !shown.ContainsKey(t) && t.gameObject.activeInHierarchy) Show(t, Value(t));
            }
        }

        void Show(Component c, string value)
        {
            Write(c.name + ": " + value);
            shown[c] = value;
        }

        /// <summary>What a text or a slider shows: the text, or the slider's value of its maximum.</summary>
        static string Value(Component c)
        {
            Slider s = c as Slider;
            if (s == null) return ((Text)c).text.Replace("\n", " / ");
            return s.value.ToString("0.##", CultureInfo.InvariantCulture) + " / " + s.maxValue.ToString("0.##", CultureInfo.InvariantCulture);
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false;
            // The trailing space flushes the last word. Quote marks are dropped and only toggle
            // whether spaces split. An empty pair of quotes yields no word.
            foreach (char ch in line + " ")
            {
                if (ch == '"') { quoted = !quoted; continue; }
                if (ch == ' ' && !quoted) { if (word.Length > 0) words.Add(word.ToString()); word.Clear(); continue; }
                word.Append(ch);
            }
            return words;
        }

        static IEnumerable<Component> Active()
        {
            return Engine.FindAll<Component>().Where(c => c.gameObject.activeInHierarchy);
        }

        void Call(string typeName, string method, string[] args)
        {
            Component target = Pick(Active(), typeName, c => c.GetType().Name);
            if (target == null) { Write("? no active " + typeName); return; }
            // The first method, in reflection order, with that name that can take this many
            // arguments. Parameters beyond the typed ones must have defaults.
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length
                                     && x.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length);
            if (m == null) { Write("? " + typeName + " has no " + method + " taking " + args.Length + " argument(s)"); return; }
            // a button's handler is its tap: it needs one of its buttons on screen
            List<Button> wired = Engine.FindAll<Button>().Where(b => b.onClick.listeners.Any(a => a.Target == target && a.Method == m)).ToList();
            if (wired.Count > 0 && !wired.Any(b => b.gameObject.activeInHierarchy && b.interactable)) { Write("? " + wired[0].name + " is not on screen"); return; }
            ParameterInfo[] ps = m.GetParameters();
            // Parameters left untyped take their declared defaults.
            object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            try { m.Invoke(target, values); }
            catch (TargetInvocationException e) { Engine.Report(typeName + "." + method, e.InnerException); }
        }

        /// <summary>A typed argument: a number, a word, or the name of an object for an object or component parameter.</summary>
        object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(GameObject)) return Named(s);
            // Gives the named object's first component of the parameter's type, or null when it
            // has none.
            if (typeof(Component).IsAssignableFrom(t)) return Named(s).GetComponentsOf<Component>().FirstOrDefault(t.IsInstanceOfType);
            if (t == typeof(int)) return int.Parse(s, CultureInfo.InvariantCulture);
            if (t == typeof(float)) return Number(s);
            // Only "1" or "true" in any case counts as true. Every other word is false.
            if (t == typeof(bool)) return s == "1" || s.ToLowerInvariant() == "true";
            if (t.IsEnum) return Enum.Parse(t, s);
            throw new ArgumentException("can't type a " + t.Name);
        }

        GameObject Named(string name)
        {
            // Distinct because an object appears once per component.
            GameObject go = Pick(Active().Select(c => c.gameObject).Distinct(), name, g => g.name);
            if (go == null) throw new ArgumentException("no active object " + name);
            return go;
        }

        /// <summary>`key` or `key#n`: the newest match, or the n-th oldest.</summary>
        static T Pick<T>(IEnumerable<T> all, string key, Func<T, string> keyOf) where T : class
        {
            int hash = key.IndexOf('#');
            List<T> found = all.Where(x => keyOf(x) == (hash < 0 ? key : key.Substring(0, hash))).ToList();
            if (hash < 0) return found.LastOrDefault();
            // A non-number after '#' throws FormatException, which Execute reports. An index out
            // of range gives null.
            int n = int.Parse(key.Substring(hash + 1), CultureInfo.InvariantCulture);
            return n >= 1 && n <= found.Count ? found[n - 1] : null;
        }

        /// <summary>Where objects of that name lie on the map (x, z), as the player sees them.</summary>
        void Where(string name)
        {
            List<GameObject> found = Active().Select(c => c.gameObject).Distinct().Where(g => g.name == name).ToList();
            for (int i = 0; i < found.Count; i++)
                Write(name + (found.Count > 1 ? "#" + (i + 1) : "") + " at " + found[i].transform.position.x.ToString("0.0", CultureInfo.InvariantCulture)
                      + " " + found[i].transform.position.z.ToString("0.0", CultureInfo.InvariantCulture));
        }

        /// <summary>The player's input into a field: text, a slider's value, a dropdown's option, a toggle.</summary>
        void Set(string name, string value)
        {
            GameObject go = Named(name);
            InputField input = go.GetComponent<InputField>();
            Slider slider = go.GetComponent<Slider>();
            Dropdown dropdown = go.GetComponent<Dropdown>();
            Toggle toggle = go.GetComponent<Toggle>();
            Selectable control = go.GetComponent<Selectable>();
            // A locked control refuses input before any kind of input is tried.
            if (control != null && !control.interactable) { Write("? " + name + " is locked"); return; }
            // When an object has several kinds of control, the input field wins, then the slider,
            // the dropdown, the toggle.
            if (input != null) input.text = value;
            else if (slider != null) slider.value = Number(value);
            else if (dropdown != null) dropdown.value = int.Parse(value, CultureInfo.InvariantCulture);
            else if (toggle != null) toggle.isOn = value == "1" || value.ToLowerInvariant() == "true";
            else throw new ArgumentException(name + " takes no input");
        }

        void Click(string name)
        {
            GameObject go = Named(name);
            // The pointer stays where the last drag left it.
            var data = new PointerEventData { position = UnityEngine.Input.mousePosition };
            foreach (IPointerClickHandler h in go.GetComponentsOf<IPointerClickHandler>()) Guard(name, () => h.OnPointerClick(data));
            Button b = go.GetComponent<Button>();
            // onClick fires only if the button is interactable. The pointer handlers above run
            // regardless.
            if (b != null && b.interactable) Guard(name, b.onClick.Invoke);
        }

        /// <summary>Presses on the object, moves the pointer to the map point (x, z) and lets go there.</summary>
        void Drag(string name, float x, float z)
        {
            GameObject go = Named(name);
            Camera cam = Camera.main;
            // With no main camera, world points are used as screen points unchanged.
            Func<Vector3, Vector3> screen = p => cam != null ? cam.WorldToScreenPoint(p) : p;
            var data = new PointerEventData();
            UnityEngine.Input.mousePosition = screen(go.transform.position);
            data.position = UnityEngine.Input.mousePosition;
            // Events follow a real gesture: down, begin drag, move, drag, end drag, up. Afterwards
            // the pointer remains at the drop point.
            foreach (IPointerDownHandler h in go.GetComponentsOf<IPointerDownHandler>()) Guard(name, () => h.OnPointerDown(data));
            foreach (IBeginDragHandler h in go.GetComponentsOf<IBeginDragHandler>()) Guard(name, () => h.OnBeginDrag(data));
            // The drop point keeps the object's height, so only x and z move.
            UnityEngine.Input.mousePosition = screen(new Vector3(x, go.transform.position.y, z));
            data.position = UnityEngine.Input.mousePosition;
            foreach (IDragHandler h in go.GetComponentsOf<IDragHandler>()) Guard(name, () => h.OnDrag(data));
            foreach (IEndDragHandler h in go.GetComponentsOf<IEndDragHandler>()) Guard(name, () => h.OnEndDrag(data));
            foreach (IPointerUpHandler h in go.GetComponentsOf<IPointerUpHandler>()) Guard(name, () => h.OnPointerUp(data));
        }

        /// <summary>
        /// The other player: `peer join [id]` joins the room the player waits in, `peer invite [id]` invites the player
        /// (ids order the participants: the first is the match's host), `peer send text` (spaces join the words),
        /// `peer leave`, `peer show` prints what it received since the last show (`[peer] message`) and who is in its room.
        /// </summary>
        void Peer(string what, string[] args)
        {
            if (what == "join" || what == "invite")
            {
                string id = args.Length > 0 ? args[0] : "rival";
                // The display name is the id with its first letter capitalised, so "rival" becomes
                // "Rival". Split never yields an empty id.
                peer = new GooglePlayGames.BasicApi.Multiplayer.RemotePlayer(id, char.ToUpper(id[0]) + id.Substring(1));
                if (what == "invite") Guard("peer", () => peer.Invite());
                else Guard("peer", () => { if (!peer.JoinWaitingRoom()) Write("? no room waits for a player"); });
            }
            else if (peer == null) Write("? no peer: peer join|invite [id]");
            else if (what == "send") Guard("peer", () => peer.Send(string.Join(" ", args)));
            else if (what == "leave") Guard("peer", peer.Leave);
            else if (what == "show")
            {
                foreach (string m in peer.ReceivedMessages) Write("[peer] " + m);
                // Cleared so the next show prints only newer messages.
                peer.ClearReceived();
                Write("[peer] room: " + string.Join(", ", peer.GetConnectedParticipants().Select(p => p.DisplayName)));
            }
            else Write("? peer join|invite [id] | send text | leave | show");
        }

        /// <summary>
        /// Errors are reported, not thrown, so the command's frame still runs.
        /// </summary>
        void Guard(string where, Action a)
        {
            try { a(); }
            catch (Exception e) { Engine.Report(where, e); }
        }

        /// <summary>What the player sees change: the scene, animations started, texts and sliders that changed or came into view.</summary>
        string Screen()
        {
            if (Engine.SceneLoads != loads)
            {
                loads = Engine.SceneLoads;
                Write("[scene " + Engine.ActiveSceneIndex + "]");
            }
            foreach (Animator a in Engine.FindAll<Animator>())
            {
                foreach (var trigger in a.Triggers.GroupBy(t => t))
                    Write("[anim] " + a.name + ": " + trigger.Key + (trigger.Count() > 1 ? " (x" + trigger.Count() + ")" : ""));
                // Cleared so each trigger is reported once.
                a.Triggers.Clear();
            }
            var visible = new HashSet<Component>();
            foreach (Component c in Engine.FindAll<Component>().Where(c => (c is Text || c is Slider) && c.gameObject.activeInHierarchy))
            {
                visible.Add(c);
                string before, now = Value(c);
                // Empty values are recorded but never printed. A text that empties and refills
                // therefore prints again.
                if (now.Length > 0 && (!shown.TryGetValue(c, out before) || before != now)) Show(c, now);
                shown[c] = now;
            }
            // Components gone from view are forgotten, so they print again when they reappear.
            foreach (Component c in shown.Keys.Where(c => !visible.Contains(c)).ToList()) shown.Remove(c);
            string s = output.ToString();
            // Cleared so each Do returns only the lines of its own command.
            output.Clear();
            return s;
        }
    }

    static class Components
    {
        public static IEnumerable<T> GetComponentsOf<T>(this GameObject go) where T : class
        {
            // The list is a snapshot, so handlers that add or remove components don't disturb
            // callers' loops.
            return Engine.FindAll<Component>().Where(c => c.gameObject == go).OfType<T>().ToList();
        }
    }
}
