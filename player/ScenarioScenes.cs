// The scenario scenes: each Scenario subclass under its class name, and the trailer scenes that are
// scenarios under the names the trailer loads them by. What the scenario scripts look up: the
// "Scenario" driving the scene, "ScenarioObjects" and "BasePiece" with their prefabs, the board and
// menu cameras, the pointer, the vignette; "TextTitle" in tutorials; the water in the Harbor.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public class ScenarioScenes : SceneBuilder
    {
        /// <summary>Trailer scenes that are scenarios (TrailerSequence.cs), and their classes.</summary>
        private static readonly Dictionary<string, string> TrailerScenes = new Dictionary<string, string>
        {
            { "B2 King Cap Pawn", "B2King" }, { "B3 Pawn Cap Bishop", "B3PawnCapBishop" },
            { "C1 Rook Special", "C1RookSpecial" }, { "C2 King", "CastleKing" }, { "C3 Queen Enrage", "GranaryQueen" },
            { "C5 HarborKnight", "HarborKnight" }, { "D1 Pawn King", "D1PawnKing" },
            { "D2 Harbor King", "D2HarborKing" }, { "D3 Scarecrow King", "D3Scarecrow" },
        };

        /// <summary>Scenarios whose code sets isTutorial: they show pages under the scene's "TextTitle".</summary>
        private static readonly HashSet<string> Tutorials = new HashSet<string>
        {
            "TutorialRook", "TutorialEnrage", "TutorialKing", "TutorialUpgrade", "C1RookSpecial", "DebugRook",
        };

        /// <summary>The piece a tutorial's pages show (its tutorialPieceType); spell tutorials show none.</summary>
        private static readonly Dictionary<string, PieceType> TutorialPieces = new Dictionary<string, PieceType>
        {
            { "TutorialRook", PieceType.Rook }, { "TutorialKing", PieceType.King }, { "C1RookSpecial", PieceType.Rook },
            { "DebugRook", PieceType.Rook },
        };

        /// <summary>Scenarios whose code sets CurrentSceneName to the Harbor: their scene has the sea.</summary>
        private static readonly HashSet<string> Harbor = new HashSet<string>
        {
            "Harbor1", "Harbor2", "Harbor3", "Harbor4", "HarborKnight", "D2HarborKing", "HighlightTest",
            "DevHighSpaces", "DevHighSpaceGap", "DevMove",
        };

        /// <summary>The piece placed at bossPieceX, bossPieceY: the Harbor's Captain, the Granary's
        /// Scarecrow, or in the Castle the would-be King that Castle4 must checkmate.</summary>
        private static readonly Dictionary<string, string> Bosses = new Dictionary<string, string>
        {
            { "Harbor4", "Captain" }, { "HarborKnight", "Captain" }, { "D2HarborKing", "Captain" }, { "HighlightTest", "Captain" },
            { "Granary4", "Scarecrow" }, { "D3Scarecrow", "Scarecrow" },
            { "Castle4", "King" }, { "CastleKing", "King" }, { "D1PawnKing", "King" },
        };

        private static Type ScenarioType(string name)
        {
            Type t = typeof(Scenario).Assembly.GetType(name);
            return t != null && t.IsSubclassOf(typeof(Scenario)) && !t.IsAbstract ? t : null;
        }

        public override bool Builds(string scene)
        {
            return TrailerScenes.ContainsKey(scene) || ScenarioType(scene) != null;
        }

        public override void Build(string scene)
        {
            string name = TrailerScenes.TryGetValue(scene, out string cls) ? cls : scene;
            var prefabs = new ScenarioPrefabs();

            Make.MenuCamera();
            Make.CursorControl();
            GameObject boardCamera = Make.Object("BoardCamera");
            Make.Camera("Side Camera", "MainCamera", false).gameObject.AddComponent<CameraShake>();
            Camera top = Make.Camera("Top Camera", "Untagged", true);
            top.transform.position = new Vector3(0, 10, 0);
            top.transform.rotation = Quaternion.Euler(90, 270, 0);
            top.enabled = false;
            boardCamera.AddComponent<BoardCamera>();
            GameObject vignette = Make.Visual(Make.Object("VignetteFade", 400, 300, -50));
            vignette.transform.localScale = new Vector3(800, 600, 1);
            vignette.AddComponent<VignetteFade>();

            BasePiece basePiece = Make.Object("BasePiece").AddComponent<BasePiece>();
            prefabs.Fill(basePiece);
            ScenarioObjects objects = Make.Object("ScenarioObjects").AddComponent<ScenarioObjects>();
            prefabs.Fill(objects);

            GameObject scenarioObject = Make.Object("Scenario");
            scenarioObject.tag = "Scenario";
            var scenario = (Scenario)scenarioObject.AddComponent(ScenarioType(name));
            scenario.HighSpace = prefabs.HighSpace();
            if (Bosses.TryGetValue(name, out string boss))
                scenario.BossChessPieceObject = boss == "Captain" ? prefabs.BossCaptain()
                    : boss == "Scarecrow" ? prefabs.BossScarecrow() : objects.King;
            if (TutorialPieces.TryGetValue(name, out PieceType shown))
                scenario.DisplayChessPieceObject = prefabs.DisplayPiece(shown);
            if (Tutorials.Contains(name)) ScenarioPrefabs.TextTitleInScene();

            if (Harbor.Contains(name))
            {
                Make.Visual(Make.Object("SimpleWaterHigh", 0, -1.1f, 0)).AddComponent<SimpleWater>();
                GameObject foam = Make.Object("SeaFoam", 3.2f, -1.1f, -1.5f);
                foam.AddComponent<ParticleSystem>();
                foam.AddComponent<SeaFoam>();
            }
            if (TrailerScenes.ContainsKey(scene))
            {
                Make.Object("LoadNextTrailerScene").AddComponent<LoadNextTrailerScene>();
                TrailerShot(scene, scenario);
            }
            if (scene == "C5 HarborKnight") TransitionObjects(prefabs);
        }

        /// <summary>The trailer flags of each shot: no game UI in any; the enemy's reply is the shot in
        /// B2 (its scheduled moves) and B3 (the pawn takes the bishop, filmed by the capture camera
        /// placed when the turn passes), and is cancelled where the shot is the player's own move;
        /// C5 runs slowed (the trailer sets the time scale back to 1 as it leaves it); the D shots
        /// orbit the boss, or the would-be King that stands in its square in D1.</summary>
        private static void TrailerShot(string scene, Scenario scenario)
        {
            scenario.__HideUI = true;
            scenario.__CancelAI = scene.StartsWith("C");
            scenario.__TrailerShowOffBoss = scene.StartsWith("D");
            if (scene == "C5 HarborKnight") scenario.__TimeScale = 0.5f;
            if (scene != "B3 Pawn Cap Bishop") return;
            // Behind the bishop at 3,1 (world 0, -1.5), looking down at its square.
            scenario.__UseCustomCaptureCamera = true;
            scenario.customCapturePostion = new Vector3(0, 3, -5);
            scenario.customCaptureRotation = new Vector3(45, 0, 0);
            scenario.customCaptureFOV = 30;
        }

        /// <summary>The fades the trailer's last Harbor scene plays before the next one loads.</summary>
        private static void TransitionObjects(ScenarioPrefabs prefabs)
        {
            var transitions = Make.Object("TransitionObjects").AddComponent<TransitionObjects>();
            transitions.FadeBlack = prefabs.Fader("FadeBlack");
            transitions.FadeWhite = prefabs.Fader("FadeWhite");
            transitions.ToBattle = prefabs.ToBattle();
        }
    }
}
