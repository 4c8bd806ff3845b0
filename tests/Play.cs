using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using WarGroupsHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A player's session on a fresh device: its own prefs and saves folder.</summary>
    public sealed class Play : IDisposable
    {
        /// <summary>
        /// A new folder per Play, so each device starts with no saves.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "wg-tests-" + Guid.NewGuid().ToString("N"));
        public Session Session;
        public string Screen = string.Empty;

        public Play()
        {
            // Must be set before the Session starts so persistentDataPath points into Folder. This
            // variable and the Loader and Engine statics are shared by the whole process, which is
            // why tests run one at a time.
            Environment.SetEnvironmentVariable(Application.DataPathVariable, Folder);
            // A fixed seed so ids and random outcomes repeat. A test that needs a different device
            // reseeds after this.
            UnityEngine.Random.InitState(7);
            Session = new Session();
        }

        /// <summary>Types the commands; the screen holds what they showed.</summary>
        public string Do(params string[] commands)
        {
            // The outputs of all commands are joined in order; Screen keeps only the last call's
            // output.
            Screen = string.Concat(commands.Select(c => Session.Do(c)));
            return Screen;
        }

        /// <summary>From the boot scene in English to a main-menu panel (0 play, 1 profile, 2 settings).</summary>
        public string Menu(int panel = 0) =>
            Do("LoadScripts.SetLang 1", "LoadScripts.LoadScene", "mm_main_scripts.OpenPanel " + panel, "mm_main_scripts.EnableNowPanelPanel");

        /// <summary>A new War Groups campaign for the group, from the menu into its start sector.</summary>
        public string Campaign(int group) => Menu() + Do("mm_playpanel_scripts.wg_press_new_game", "mm_playpanel_scripts.wg_press_tonewgroupinfo " + group,
            "mm_playpanel_scripts.WarGroups_CreateNewGame", "SceneReloader_Scripts.LoadScene");

        /// <summary>
        /// Ids index AllGC and LocalsArray directly; an id out of range throws.
        /// </summary>
        internal static Groups_Scripts Group(int id) => Loader.msc.AllGC[id].GetComponent<Groups_Scripts>();
        public static Local_Scripts Local(int id) => Loader.lngc.LocalsArray[id].GetComponent<Local_Scripts>();
        public static int Int(string key) => PlayerPrefs.GetInt(key);

        /// <summary>A save file of the device, as the scripts write it (a BinaryFormatter list): its last entry.</summary>
        public static T Saved<T>(string file)
        {
            // A file holds a list and only its last entry counts. A missing file throws, and so
            // does an empty list.
            using (FileStream f = File.OpenRead(Application.persistentDataPath + "/" + file)) return ((List<T>)new BinaryFormatter().Deserialize(f)).Last();
        }

        /// <summary>The profile the menu keeps: mercenary slots and the warehouse.</summary>
        public static mm_player_Class Profile() => Saved<mm_player_Class>("Wg_sys_msc.sgf");

        /// <summary>Writes the profile's warehouse as the menu keeps it.</summary>
        public static void Warehouse(params (string tag, int id, int count)[] items)
        {
            var p = new mm_player_Class();
            // Items fill slots from 0; the rest stay as a new profile has them.
            for (int i = 0; i < items.Length; i++) p.ItemsArray[i] = new InventItem_Class { TagItem = items[i].tag, Id = items[i].id, CountItems = items[i].count };
            // The whole profile is replaced, not merged.
            Write("Wg_sys_msc.sgf", p);
        }

        public static void Write<T>(string file, T value)
        {
            // File.Create truncates, so the file holds a one-entry list that Saved reads back.
            using (FileStream f = File.Create(Application.persistentDataPath + "/" + file)) new BinaryFormatter().Serialize(f, new List<T> { value });
        }

        /// <summary>Starts the program again on the same device.</summary>
        public void Restart() { Session = new Session(); }

        /// <summary>
        /// Null when none exists.
        /// </summary>
        public T Find<T>() where T : Component { return Engine.FindAll<T>().LastOrDefault(); }

        /// <summary>
        /// Anything the engine logged as an error fails the test.
        /// </summary>
        public void NoErrors() { Assert.Empty(Engine.Errors); }

        public void Dispose()
        {
            // A folder still held open is left behind instead of failing the test.
            Environment.SetEnvironmentVariable(Application.DataPathVariable, null);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
