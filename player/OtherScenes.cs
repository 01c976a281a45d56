// Scenes that nothing loads by name, built under the name of the class that drives each: the stage
// and scenario select grids, the falling-piece demo message and a web link button.
using System;
using UnityEngine;

namespace Player
{
    public class OtherScenes : SceneBuilder
    {
        /// <summary>
        /// Exact, case-sensitive match on the four scene names; any other name, null included,
        /// gives false.
        /// </summary>
        public override bool Builds(string scene)
        {
            return scene == "StageSelect" || scene == "ScenarioSelect" || scene == "DemoMessagePieceFall" || scene == "LoadURLButton";
        }

        public override void Build(string scene)
        {
            // Every one of the four scenes gets the menu camera and cursor control before its own
            // objects.
            Make.MenuCamera();
            Make.CursorControl();
            switch (scene)
            {
                case "StageSelect": StageSelect(); break;
                case "ScenarioSelect": ScenarioSelect(); break;
                case "DemoMessagePieceFall": PieceFall(); break;
                // Through Builds, only LoadURLButton reaches this branch, but Build sends any
                // unmatched name here too.
                default: WebLink(); break;
            }
        }

        /// <summary>
        /// A prefab with a text component, used for the cards' and the scenario grid's title and
        /// info texts.
        /// </summary>
        private static GameObject TextPrefab(string name)
        {
            GameObject text = Make.Prefab(name);
            Make.Text(text);
            return text;
        }

        /// <summary>
        /// The star a scenario card shows, with one material for each of its three tiers.
        /// </summary>
        private static GameObject Star()
        {
            GameObject star = Make.Visual(Make.Prefab("MenuStar"));
            var menuStar = star.AddComponent<MenuStar>();
            menuStar.starBronzeMaterial = Make.Material("Star Bronze");
            menuStar.starSilverMaterial = Make.Material("Star Silver");
            menuStar.starGoldMaterial = Make.Material("Star Gold");
            return star;
        }

        /// <summary>A card for each of the capital's six stages.</summary>
        private static void StageSelect()
        {
            // One card object serves all six stages: the StageSelect component gets it as
            // StageCardObject, and its stageData holds one entry per stage.
            GameObject card = Make.Tappable(Make.Prefab("StageCard"));
            card.transform.localScale = new Vector3(320, 480, 1);
            var stageCard = card.AddComponent<StageCard>();
            stageCard.TitleTextObject = TextPrefab("TitleText");
            stageCard.InfoTextObject = TextPrefab("InfoText");
            // ConvertAll keeps this order, so stageData[0] is Castle; each title is the enum name
            // and each material is named after it, e.g. Castle gives "Castle Card".
            SceneName[] stages = { SceneName.Castle, SceneName.Gate, SceneName.Stables, SceneName.Temple, SceneName.Throne, SceneName.Catacombs };
            stageCard.stageData = Array.ConvertAll(stages, s => new StageCard.StageData
            {
                cardTitle = s.ToString(), cardMaterial = Make.Material(s + " Card"), shadowColor = Color.black, lockedInfo = ""
            });
            Make.Object("StageSelect").AddComponent<StageSelect>().StageCardObject = card;
        }

        /// <summary>The castle's six scenario cards; one opens its details, Back closes them.</summary>
        private static void ScenarioSelect()
        {
            GameObject card = Make.Tappable(Make.Prefab("ScenarioCard"));
            card.transform.localScale = new Vector3(360, 240, 1);
            var scenarioCard = card.AddComponent<ScenarioCard>();
            scenarioCard.ScenarioSmallOutline = Make.Visual(Make.Prefab("ScenarioSmallOutline"));
            scenarioCard.ScenarioSmallShadow = Make.Visual(Make.Prefab("ScenarioSmallShadow"));
            scenarioCard.TitleTextObject = TextPrefab("TitleText");
            scenarioCard.InfoTextObject = TextPrefab("InfoText");
            scenarioCard.MenuStarObject = Star();
            // The grid's own TitleTextObject is a separate object from the card's title text.
            var select = Make.Object("ScenarioSelect").AddComponent<ScenarioSelect>();
            select.ScenarioCardObject = card;
            select.TitleTextObject = TextPrefab("TitleText");
            select.ScenarioSelectShadowObject = Make.Visual(Make.Prefab("ScenarioSelectShadow"));
            select.BackButtonObject = Movie.Button("ButtonBack", "Back", 80, 50);
        }

        /// <summary>A piece stands under a message; the OK button knocks it over.</summary>
        private static void PieceFall()
        {
            GameObject floor = Make.Object("Floor", 0, -0.5f, 0);
            // The box spans y -1 to 0, so its top lies at 0, just under the pawn placed at 0.5.
            floor.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
            GameObject piece = Make.Tappable(Make.Object("Pawn", 0, 0.5f, 0));
            // The Rigidbody puts the pawn under physics, so gravity acts on it from the start.
            piece.AddComponent<Rigidbody>();
            piece.AddComponent<DemoMessageFallSound>();
            var message = Make.Object("DemoMessagePieceFall").AddComponent<DemoMessagePieceFall>();
            message.targetPiece = piece;
            message.dialogText = Make.Object("DialogText", 400, 330, -5);
            Make.Text(message.dialogText);
            message.ButtonOK = Movie.Button("ButtonOK", "", 400, 230);
        }

        /// <summary>A button that opens the game's web site.</summary>
        private static void WebLink()
        {
            // The link is tappable, centred at (400, 100) and scaled to 200x50 on the next line.
            GameObject link = Make.Tappable(Make.Object("Web Link", 400, 100, -10));
            link.transform.localScale = new Vector3(200, 50, 1);
            link.AddComponent<LoadURLButton>().URL = "http://www.game-site.example";
        }
    }
}
