// Runs the game in-process through the player's own session, with PlayerPrefs in a file of the
// test's own. The engine is one per process, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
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

        /// <summary>Takes the scenario's pieces off its board and spawns these in their place.</summary>
        protected static void Arrange(Scenario scenario, params (PieceType type, int x, int y, int player)[] pieces)
        {
            foreach (ChessPiece piece in scenario.GetAllChessPieces())
            {
                scenario.ClearSpaceAtXY(piece.GetX(), piece.GetY());
                UnityEngine.Object.Destroy(piece.gameObject);
            }
            var objects = GameObject.Find("ScenarioObjects").GetComponent<ScenarioObjects>();
            Vector3 origin = scenario.GetOrigin();
            foreach (var p in pieces)
            {
                ScenarioPiece sp = ScriptableObject.CreateInstance<ScenarioPiece>();
                sp.Set(p.player, p.type, p.x, p.y, PieceEffect.None);
                scenario.SetPieceAtXY(sp.Spawn(objects, origin.x, origin.z, false), p.x, p.y);
            }
        }

        /// <summary>The instructional message shown in the prompt's place at the top of the screen.</summary>
        protected static string Prompt()
        {
            return GameObject.FindGameObjectsWithTag("Instructions")
                .Select(go => go.transform.Find("InstructionalMessage Text"))
                .Where(t => t != null && Mathf.Abs(t.position.y - 540) < 1)
                .Select(t => t.GetComponent<TextMesh>().text).LastOrDefault();
        }

        public void Dispose()
        {
            File.Delete(prefsFile);
        }
    }
}
