// Runs the game in-process through the player's own session, with PlayerPrefs in a file of the
// test's own. The engine is one per process, so tests run one at a time.
using System;
using System.IO;
using Player;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Play : IDisposable
    {
        private readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        private StringWriter output = new StringWriter();
        protected Session session;

        public Play()
        {
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
        }

        /// <summary>Starts the program anew at that scene, as a second run of the player does.</summary>
        protected void Start(string scene)
        {
            output = new StringWriter();
            session = new Session(output);
            session.Start(scene);
        }

        /// <summary>Runs the commands and returns what the player printed meanwhile.</summary>
        protected string Run(params string[] commands)
        {
            int from = output.GetStringBuilder().Length;
            foreach (string c in commands) session.Run(c);
            return output.ToString().Substring(from);
        }

        protected string Output { get { return output.ToString(); } }

        public void Dispose()
        {
            File.Delete(prefsFile);
        }
    }
}
