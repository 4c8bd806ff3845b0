using System;
using System.IO;
using System.Linq;
using UnityEngine;
using WarGroupsHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A player's session on a fresh device: its own prefs and saves folder.</summary>
    public sealed class Play : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "wg-tests-" + Guid.NewGuid().ToString("N"));
        public Session Session;
        public string Screen = string.Empty;

        public Play()
        {
            Environment.SetEnvironmentVariable(Application.DataPathVariable, Folder);
            UnityEngine.Random.InitState(7);
            Session = new Session();
        }

        /// <summary>Types the commands; the screen holds what they showed.</summary>
        public string Do(params string[] commands)
        {
            Screen = string.Concat(commands.Select(c => Session.Do(c)));
            return Screen;
        }

        /// <summary>Starts the program again on the same device.</summary>
        public void Restart() { Session = new Session(); }

        public T Find<T>() where T : Component { return Engine.FindAll<T>().LastOrDefault(); }

        public void NoErrors() { Assert.Empty(Engine.Errors); }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Application.DataPathVariable, null);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
