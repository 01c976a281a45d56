// The prefabs that a scenario scene holds in inspector fields (ScenarioObjects, BasePiece, the
// pieces, the bosses and what they hold in turn), each with the components and named children
// that the code gets from its copies. No art: blank visuals, materials, textures and clips.
// Menu layout: 800x600, one unit a pixel; board: one unit a square.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// Builds the prefabs on request. The fields below cache the objects that several holders
    /// share, so repeated calls return the same instance: ButtonOK, for one, goes to AboutPiece,
    /// AboutCondition, InstructionalMessage and ScenarioObjects alike. Builders without a cache,
    /// such as TextCard, make a new object on each call.
    /// </summary>
    public class ScenarioPrefabs
    {
        /// <summary>
        /// Each material is made once per instance and handed to every piece, actor, crown and
        /// display piece, so all light pieces share one Material object, as do all dark ones.
        /// </summary>
        private readonly Material light = Make.Material("Light"), lightOutline = Make.Material("LightOutline");
        private readonly Material dark = Make.Material("Dark"), darkOutline = Make.Material("DarkOutline");
        /// <summary>
        /// Null until the matching builder first runs; from then on that builder returns the cached
        /// object.
        /// </summary>
        private GameObject buttonOK, systemMessage, textTitle, dialogText, crownBase;
        /// <summary>
        /// Filled by Pieces, indexed by PieceType value minus one.
        /// </summary>
        private GameObject[] pieces;

        // ---- Parts ----

        private GameObject Prefab(string name, float x = 0, float y = 0, float z = 0, float sx = 1, float sy = 1)
        {
            // The z scale is always 1 here, so builders that need depth, such as Crown and
            // BoardFlash, set localScale again afterwards. Example: Prefab("ButtonOK", 400, 140,
            // -5, 120, 50) gives a 120x50 button centred at (400, 140) in the 800x600 menu layout.
            GameObject go = Make.Prefab(name);
            go.transform.position = new Vector3(x, y, z);
            go.transform.localScale = new Vector3(sx, sy, 1);
            return go;
        }

        /// <summary>
        /// Sets the texture's width and height, the pixel size that UV cell picking measures
        /// against.
        /// </summary>
        private static Texture2D Sheet(string name, int width, int height)
        {
            Texture2D t = Make.Texture(name);
            t.width = width;
            t.height = height;
            return t;
        }

        /// <summary>A blank visual whose material shows a sprite sheet, for what picks cells by UV.</summary>
        private GameObject SheetVisual(GameObject go, int width, int height)
        {
            // Make.Visual runs first, so the sheet material assigned after it is the one the
            // renderer keeps; the material and the texture both take the object's name.
            Make.Visual(go);
            Material m = Make.Material(go.name);
            m.mainTexture = Sheet(go.name, width, height);
            go.renderer.sharedMaterial = m;
            return go;
        }

        /// <summary>
        /// centerY lifts the box off the object's origin: Piece passes height 1 with centerY 0.5,
        /// so the box spans y 0 to 1, from the piece's base upward.
        /// </summary>
        private static BoxCollider Box(GameObject go, float x, float y, float z, float centerY = 0)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(x, y, z);
            box.center = new Vector3(0, centerY, 0);
            return box;
        }

        private static void Texts(GameObject go, string prefix, string text = "")
        {
            // Both children carry the same string, named prefix + " Text" and prefix + " Shadow"
            // (e.g. "Button Text"), 0.02 apart in z so the text and its shadow never share a
            // depth.
            Make.Text(Make.Child(go, prefix + " Text", 0, 0, -0.01f), text);
            Make.Text(Make.Child(go, prefix + " Shadow", 0, 0, 0.01f), text);
        }

        private GameObject Particles(string name)
        {
            GameObject go = Prefab(name);
            Make.Visual(go);
            // Every particle prefab built here has a 1.5 s start lifetime.
            go.AddComponent<ParticleSystem>().startLifetime = 1.5f;
            return go;
        }

        // ---- Menu items ----

        public GameObject ButtonOK()
        {
            // Cached: every holder of an OK button gets this one object.
            if (buttonOK != null) return buttonOK;
            buttonOK = Make.Tappable(Prefab("ButtonOK", 400, 140, -5, 120, 50));
            buttonOK.AddComponent<ButtonOK>();
            MenuParts.Animated(buttonOK, EntranceStyle.FromBottom, 0.5f, true);
            Texts(buttonOK, "Button", "OK");
            return buttonOK;
        }

        private GameObject ButtonGeneric()
        {
            // Centred at (700, 60), toward the bottom right of the 800x600 layout; it has no
            // caption, unlike ButtonOK.
            GameObject go = Make.Tappable(Prefab("ButtonGeneric", 700, 60, -5, 150, 50));
            go.AddComponent<ButtonGeneric>();
            Texts(go, "Button");
            return go;
        }

        private GameObject ButtonSilver()
        {
            GameObject go = Make.Visual(Prefab("ButtonSilver", 0, 0, -2, 70, 70));
            go.tag = "MissionUI";
            go.AddComponent<ButtonSilver>();
            Texts(go, "Button");
            return go;
        }

        /// <summary>
        /// Not cached: SideCard is built twice, for AboutCondition and for ScenarioObjects, as two
        /// separate objects. enterAtStart goes straight to MenuParts.Animated.
        /// </summary>
        private GameObject TextCard(string name, float x, float y, float sx, float sy, EntranceStyle style, bool enterAtStart)
        {
            GameObject go = Make.Visual(Prefab(name, x, y, -3, sx, sy));
            go.AddComponent<TextCard>();
            MenuParts.Animated(go, style, 0.5f, enterAtStart);
            Texts(go, "TextCard");
            return go;
        }

        public GameObject TextTitle()
        {
            // Cached, so OptionsMenu and ScenarioObjects share one title.
            if (textTitle != null) return textTitle;
            textTitle = Make.Visual(Prefab("TextTitle", 400, 520, -5, 500, 80));
            textTitle.AddComponent<TextTitle>();
            MenuParts.Animated(textTitle, EntranceStyle.FromTop, 0.5f);
            Texts(textTitle, "TextTitle");
            return textTitle;
        }

        /// <summary>The title that tutorials find in their scene by name.</summary>
        public static GameObject TextTitleInScene()
        {
            // Uses Make.Object rather than Make.Prefab and caches nothing, so each call adds
            // another object named TextTitle; the scale is set afterwards because Make.Object is
            // given only a position.
            GameObject go = Make.Visual(Make.Object("TextTitle", 400, 520, -5));
            go.transform.localScale = new Vector3(500, 80, 1);
            go.AddComponent<TextTitle>();
            MenuParts.Animated(go, EntranceStyle.FromTop, 0.5f);
            Texts(go, "TextTitle");
            return go;
        }

        private GameObject DialogText()
        {
            // Cached: OptionsMenu and AboutPiece share this one dialog text.
            if (dialogText != null) return dialogText;
            dialogText = Prefab("DialogText", 400, 150, -10);
            Make.Text(dialogText);
            return dialogText;
        }

        public GameObject SystemMessage()
        {
            if (systemMessage != null) return systemMessage;
            systemMessage = Make.Visual(Prefab("SystemMessage", 400, 300, -6, 420, 160));
            systemMessage.AddComponent<SystemMessage>();
            MenuParts.Animated(systemMessage, EntranceStyle.FromTop, 0.5f, true);
            Texts(systemMessage, "SystemMessage");
            // The child inherits the message's 420x160 scale, so a local scale of 0.3 makes the
            // button 126x48 pixels.
            GameObject ok = Make.Tappable(Make.Child(systemMessage, "ButtonOK", 0, -0.35f, -1));
            ok.transform.localScale = new Vector3(0.3f, 0.3f, 1);
            ok.AddComponent<ButtonOK>();
            Texts(ok, "Button", "OK");
            return systemMessage;
        }

        private GameObject OptionsMenuIcon()
        {
            // A 48x48 icon centred at (776, 576) spans x 752 to 800 and y 552 to 600, flush with
            // the top-right corner.
            GameObject go = Make.Tappable(Prefab("OptionsMenuIcon", 776, 576, -5, 48, 48));
            go.tag = "MenuUI";
            var menu = go.AddComponent<OptionsMenu>();
            menu.DialogText = DialogText();
            // 800x600 at the centre: the vignette covers the whole layout.
            GameObject vignette = Make.Visual(Prefab("OptionsVignette", 400, 300, -8, 800, 600));
            vignette.AddComponent<OptionsVignette>();
            menu.OptionsVignette = vignette;
            // This one item carries both TextCard and ButtonGeneric, and Make.Tappable makes it
            // tappable.
            GameObject item = Make.Tappable(Prefab("OptionItem", 400, 300, -10, 300, 60));
            item.AddComponent<TextCard>();
            item.AddComponent<ButtonGeneric>();
            MenuParts.Animated(item, EntranceStyle.FromLeft, 0.5f);
            Texts(item, "TextCard");
            menu.OptionItem = item;
            // The cached title, the same object ScenarioObjects.TextTitle gets.
            menu.TextTitle = TextTitle();
            return go;
        }

        private GameObject Icon(string name, float x)
        {
            // All icons share the top row at y 576 and the 48x48 size; x steps of 52 (776, 724,
            // 672) leave 4-pixel gaps between the options, restart and skip icons.
            GameObject go = Make.Tappable(Prefab(name, x, 576, -5, 48, 48));
            go.tag = "MenuUI";
            return go;
        }

        private GameObject VictoryStar()
        {
            GameObject go = Make.Visual(Prefab("VictoryStar", 400, 470, -4, 80, 80));
            var star = go.AddComponent<VictoryStar>();
            star.sideStarOffsetX = 100;
            star.sideStarOffsetY = 20;
            star.sideStartRotationZ = 15;
            star.fillStarBaseDelay = 0.5f;
            // z -4.5 puts the full star just in front of the star at -4, on the same 80x80
            // footprint.
            GameObject full = Make.Visual(Prefab("VictoryStarFull", 0, 0, -4.5f, 80, 80));
            var fullStar = full.AddComponent<VictoryStarFull>();
            fullStar.startScaleMultiplier = 3;
            fullStar.timeToSettle = 0.3f;
            fullStar.VictoryStarParticles = Particles("VictoryStarParticles");
            star.VictoryStarFull = full;
            return go;
        }

        private GameObject Ribbon(string name, float y)
        {
            GameObject go = Make.Visual(Prefab(name, 400, y, -3, 500, 100));
            MenuParts.Animated(go, EntranceStyle.FromTop, 0.5f, true);
            // The ribbon's child has its own TextTitle component, separate from the cached title.
            GameObject title = Make.Child(go, "TextTitle");
            title.AddComponent<TextTitle>();
            Texts(title, "TextTitle");
            return go;
        }

        private GameObject AboutPiece()
        {
            GameObject go = Make.Visual(Prefab("AboutPiece", 250, 300, -3, 400, 400));
            var about = go.AddComponent<AboutPiece>();
            // Shares the cached ButtonOK and DialogText with the other holders.
            about.ButtonOK = ButtonOK();
            about.DialogText = DialogText();
            MenuParts.Animated(go, EntranceStyle.FromLeft, 0.5f, true);
            return go;
        }

        private GameObject AboutCondition()
        {
            // A plain prefab with no visual; it links the shared OK button and system message to a
            // side card of its own.
            GameObject go = Prefab("AboutCondition");
            var about = go.AddComponent<AboutCondition>();
            about.ButtonOK = ButtonOK();
            about.SystemMessage = SystemMessage();
            about.SideCard = TextCard("SideCard", 170, 300, 300, 300, EntranceStyle.FromLeft, true);
            return go;
        }

        private GameObject InstructionalMessage()
        {
            GameObject go = Make.Visual(Prefab("InstructionalMessage", 400, 540, -3, 600, 80));
            go.tag = "Instructions";
            var message = go.AddComponent<InstructionalMessage>();
            message.ButtonOK = ButtonOK();
            message.MoveHereArrow = Make.Visual(Prefab("MoveHereArrow"));
            MenuParts.Animated(go, EntranceStyle.FromTop, 0.5f);
            Texts(go, "InstructionalMessage");
            return go;
        }

        private GameObject SurveyQuestion()
        {
            GameObject go = Make.Visual(Prefab("SurveyQuestion", 400, 300, -4, 500, 400));
            go.AddComponent<SurveyQuestion>();
            MenuParts.Animated(go, EntranceStyle.FromTop, 0.5f, true);
            Texts(go, "Question");
            // For i = 1 to 3 the local y is 0.1 - 0.2i, giving -0.1, -0.3 and -0.5, one row per
            // answer below the question; answerID equals the number in the children's names.
            for (int i = 1; i <= 3; i++)
            {
                Make.Text(Make.Child(go, "Answer " + i + " Text", 0, 0.1f - 0.2f * i, -1));
                GameObject hit = Make.Tappable(Make.Child(go, "Answer " + i + " Collision", 0, 0.1f - 0.2f * i, -1));
                // 0.8x0.15 of the 500x400 question gives each hit area 400x60 pixels.
                hit.transform.localScale = new Vector3(0.8f, 0.15f, 1);
                hit.AddComponent<SurveyAnswer>().answerID = i;
            }
            return go;
        }

        private GameObject Spells()
        {
            // The sheet is 290 pixels tall, five times the visual's 58-pixel height.
            GameObject go = SheetVisual(Prefab("Spells", 0, 0, -5, 140, 58), 140, 290);
            go.tag = "InGameUI";
            var spells = go.AddComponent<Spells>();
            Make.Text(Make.Child(go, "DialogText", 0, 0.6f, -1));
            GameObject button = Make.Tappable(SheetVisual(Prefab("SpellButton", 0, 0, -6, 40, 40), 318, 224));
            button.AddComponent<SpellButton>();
            MenuParts.Animated(button, EntranceStyle.FromBottom, 0.5f);
            spells.SpellButton = button;
            return go;
        }

        private GameObject ChangePiece()
        {
            GameObject go = Prefab("ChangePiece", 0, 0, -2);
            var change = go.AddComponent<ChangePiece>();
            // Each DisplayPiece call builds a new object, so these six are separate from any
            // display pieces made elsewhere.
            change.PawnDisplayPiece = DisplayPiece(PieceType.Pawn);
            change.RookDisplayPiece = DisplayPiece(PieceType.Rook);
            change.KnightDisplayPiece = DisplayPiece(PieceType.Knight);
            change.BishopDisplayPiece = DisplayPiece(PieceType.Bishop);
            change.QueenDisplayPiece = DisplayPiece(PieceType.Queen);
            change.KingDisplayPiece = DisplayPiece(PieceType.King);
            change.ChangePieceBackground = Make.Visual(Prefab("ChangePieceBackground", 400, 130, 5, 600, 160));
            // z -100 is the lowest z of any object built here.
            GameObject menuLight = Prefab("MenuLight", 400, 300, -100);
            menuLight.AddComponent<Light>();
            change.MenuLight = menuLight;
            // The menu's cancel button: BTN_Cancel tells its root, the menu, to close without a choice.
            GameObject cancel = Make.Tappable(Make.Child(go, "ButtonCancel", 700, 130, -3));
            // The parent sits at the origin with scale 1, so the child's (700, 130) and 80x40 are
            // menu pixels: the button sits on the right edge of the 600-wide background, which
            // spans x 100 to 700 at height 130.
            cancel.transform.localScale = new Vector3(80, 40, 1);
            cancel.AddComponent<BTN_Cancel>();
            return go;
        }

        /// <summary>A piece shown in the menu layout (tutorial pages, the ChangePiece menu).</summary>
        public GameObject DisplayPiece(PieceType type)
        {
            // Named after the type, e.g. RookDisplay; it is not cached and takes the same shared
            // light and dark materials as the board pieces.
            GameObject go = Make.Tappable(Prefab(type + "Display"));
            var display = go.AddComponent<ChessPieceDisplay>();
            display.pieceType = type;
            display.LightMaterial = light;
            display.DarkMaterial = dark;
            return go;
        }

        private GameObject Cinematic(string name)
        {
            GameObject go = Prefab(name);
            go.AddComponent<SpecialMoveCinematic>();
            return go;
        }

        private GameObject IndicatorArrow()
        {
            GameObject go = Make.Visual(Prefab("IndicatorArrow", 0, 0, -3, 32, 32));
            go.tag = "IndicatorArrow";
            go.AddComponent<IndicatorArrow>();
            return go;
        }

        /// <summary>A full-screen overlay that fades.</summary>
        public GameObject Fader(string name)
        {
            // z -40 is lower than every menu item built here (z -2 to -10), and 800x600 at the
            // centre covers the whole layout.
            GameObject go = Make.Visual(Prefab(name, 400, 300, -40, 800, 600));
            go.AddComponent<UnlitFader>();
            return go;
        }

        public GameObject ToBattle()
        {
            GameObject go = Make.Visual(Prefab("ToBattle", 400, 300, -45, 400, 100));
            MenuParts.Animated(go, EntranceStyle.FromLeft, 0.5f);
            // The vignette's z of -41 lies between a Fader's -40 and the banner's -45.
            GameObject vignette = Make.Visual(Prefab("ToBattleVignette", 400, 300, -41));
            vignette.AddComponent<VignetteFade>();
            go.AddComponent<ToBattle>().Vignette = vignette;
            return go;
        }

        // ---- Sound ----

        private GameObject AudioUI()
        {
            GameObject go = Prefab("AudioUI");
            var audio = go.AddComponent<AudioUI>();
            // Reflection fills every public instance GameObject field of AudioUI. Each field gets
            // its own object named after it, holding a 0.5 s clip of the same name, so a new field
            // of this kind is filled without changes here. Fields of other types are left unset.
            foreach (FieldInfo f in typeof(AudioUI).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.FieldType != typeof(GameObject)) continue;
                GameObject effect = Prefab(f.Name);
                effect.AddComponent<AudioSource>().clip = new AudioClip { name = f.Name, length = 0.5f };
                // The AudioSource is added first so that GetComponent finds it; AudioEffect then
                // holds the same clip object.
                effect.AddComponent<AudioEffect>().audioClip = effect.GetComponent<AudioSource>().clip;
                f.SetValue(audio, effect);
            }
            return go;
        }

        private GameObject MusicManager()
        {
            GameObject go = Prefab("MusicManager");
            var music = go.AddComponent<MusicManager>();
            foreach (FieldInfo f in typeof(MusicManager).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType == typeof(AudioClip)) f.SetValue(music, new AudioClip { name = f.Name, length = 60 });
            return go;
        }

        // ---- The board ----

        private GameObject BoardFlash()
        {
            GameObject go = Make.Visual(Prefab("BoardFlash"));
            // 0.01 tall, so the flash lies flat on the square.
            go.transform.localScale = new Vector3(1, 0.01f, 1);
            var flash = go.AddComponent<BoardFlash>();
            flash.FlashRedMaterial = Make.Material("FlashRed");
            flash.FlashGreenMaterial = Make.Material("FlashGreen");
            return go;
        }

        private GameObject BoardSpace(string name, bool high)
        {
            GameObject go = Make.Tappable(Prefab(name));
            go.tag = "BoardSpace";
            var space = go.AddComponent<BoardSpace>();
            space.DarkMaterial = Make.Material("BoardDark");
            // Each square prefab gets its own flash object.
            space.BoardFlash = BoardFlash();
            space.isHighSpace = high;
            // High squares stand half a square above the others (whose tops are at -0.5).
            if (high)
            {
                go.transform.position = new Vector3(0, -0.5f, 0);
                // rotationRangeY is set only for high squares; normal squares leave it untouched.
                space.rotationRangeY = 5;
            }
            return go;
        }

        /// <summary>The raised square that scenarios with IsBoardSpaceHigh place.</summary>
        public GameObject HighSpace() { return BoardSpace("HighSpace", true); }

        private GameObject CrownBase()
        {
            // Cached: the three crowns built here are the ones every King actor's CrownBase points
            // to.
            if (crownBase != null) return crownBase;
            crownBase = Prefab("CrownBase");
            var crowns = crownBase.AddComponent<CrownBase>();
            crowns.CrownBar = Crown("CrownBar");
            crowns.CrownIronCross = Crown("CrownIronCross");
            crowns.CrownRing = Crown("CrownRing");
            return crownBase;
        }

        private GameObject Crown(string name)
        {
            GameObject go = Make.Visual(Prefab(name));
            // Set after Prefab, which fixes the z scale at 1.
            go.transform.localScale = new Vector3(0.3f, 0.2f, 0.3f);
            var crown = go.AddComponent<Crown>();
            crown.LightMaterial = light;
            crown.LightOutlineMaterial = lightOutline;
            crown.DarkMaterial = dark;
            crown.DarkOutlineMaterial = darkOutline;
            return go;
        }

        /// <summary>The animated figure a piece becomes while it moves: its rig has the bone chain
        /// Armature/Root/Base/Body/Head, and it is what touches the piece it captures.</summary>
        private GameObject Actor(PieceType type)
        {
            GameObject go = Make.Visual(Prefab(type + "Actor"));
            go.tag = "Actor";
            // Radius 0.3 centred 0.5 up, so the sphere spans y 0.2 to 0.8 around the figure's
            // middle.
            var sphere = go.AddComponent<SphereCollider>();
            sphere.radius = 0.3f;
            sphere.center = new Vector3(0, 0.5f, 0);
            go.AddComponent<Animation>();
            var actor = go.AddComponent<GameActor>();
            actor.Prefix = type.ToString();
            actor.baseSecondsToMoveOneSpace = 0.3f;
            actor.LightMaterial = light;
            actor.DarkMaterial = dark;
            GameObject bone = go;
            // Each name nests under the previous one, giving Armature/Root/Base/Body/Head, with
            // Body 0.4 and Head 0.5 further up; the loop leaves bone at Head.
            foreach (string name in new[] { "Armature", "Root", "Base", "Body", "Head" })
                bone = Make.Child(bone, name, 0, name == "Body" ? 0.4f : name == "Head" ? 0.5f : 0, 0);
            // A king's crown holder hangs from Head and links the three crowns of the cached
            // CrownBase, not copies of them, so all kings share them.
            if (type == PieceType.King)
            {
                GameObject crown = Make.Child(bone, "CrownBase");
                var crowns = crown.AddComponent<CrownBase>();
                CrownBase source = CrownBase().GetComponent<CrownBase>();
                crowns.CrownBar = source.CrownBar;
                crowns.CrownIronCross = source.CrownIronCross;
                crowns.CrownRing = source.CrownRing;
            }
            return go;
        }

        private GameObject Piece<T>(string name, PieceType type, bool withActor) where T : ChessPiece
        {
            GameObject go = Make.Visual(Prefab(name));
            go.tag = "ChessPiece";
            // Smaller than a square, so that pieces on neighbouring squares do not touch.
            Box(go, 0.6f, 1, 0.6f, 0.5f);
            T piece = go.AddComponent<T>();
            piece.pieceType = type;
            piece.impactVelocity = 1;
            piece.LightMaterial = light;
            piece.LightOutlineMaterial = lightOutline;
            piece.DarkMaterial = dark;
            piece.DarkOutlineMaterial = darkOutline;
            piece.startMoveAudio = AudioEffectName.Woodslide;
            piece.stopMoveAudio = AudioEffectName.SlideStop;
            // The bosses pass false, so their GameActor stays unset.
            if (withActor) piece.GameActor = Actor(type);
            return go;
        }

        private GameObject Rook()
        {
            GameObject go = Piece<Rook>("Rook", PieceType.Rook, true);
            var rook = go.GetComponent<Rook>();
            // Tagged ChessPiece like the pieces, with its own sphere collider and rigidbody.
            GameObject projectile = Make.Visual(Prefab("PawnProjectile"));
            projectile.tag = "ChessPiece";
            projectile.AddComponent<SphereCollider>();
            projectile.AddComponent<Rigidbody>();
            projectile.AddComponent<PawnProjectile>();
            rook.PawnProjectile = projectile;
            GameObject special = Make.Visual(Prefab("RookSpecial"));
            // The rook opens, fires and closes within the pawn's flight and fade.
            var clips = special.AddComponent<Animation>();
            // Five clips of 0.4 s make 2 s from Closed through Closing.
            foreach (string clip in new[] { "Closed", "Opening", "Open", "Firing", "Closing" })
                clips.clips.Add(new AnimationClip { name = "Rook_Special_" + clip, length = 0.4f });
            var material = special.AddComponent<SetChessPieceMaterial>();
            material.LightMaterial = light;
            material.DarkMaterial = dark;
            // Rook.cs gives the pawn a flat velocity that lands it in 2/3 s at any range, when gravity
            // has brought it down about 2.2: launched this high it clears the piece beside the rook.
            Make.Child(special, "_Tag", 0, 3, 0.5f);
            rook.RookSpecialMoveObject = special;
            rook.RookSpecialFiringParticles = Particles("RookSpecialFiringParticles");
            return go;
        }

        /// <summary>The six pieces, Pawn to King, in PieceType order.</summary>
        private GameObject[] Pieces()
        {
            if (pieces != null) return pieces;
            // Building the King first also builds and caches CrownBase through its actor; the
            // array still lists it last.
            GameObject king = Piece<King>("King", PieceType.King, true);
            pieces = new[]
            {
                Piece<Pawn>("Pawn", PieceType.Pawn, true), Rook(), Piece<Knight>("Knight", PieceType.Knight, true),
                Piece<Bishop>("Bishop", PieceType.Bishop, true), Piece<Queen>("Queen", PieceType.Queen, true), king
            };
            return pieces;
        }

        /// <summary>
        /// Returns the cached object for index (int)type - 1, the same one on every call; Pawn sits
        /// at index 0, and any value outside 1 to 6 throws IndexOutOfRangeException.
        /// </summary>
        public GameObject Piece(PieceType type) { return Pieces()[(int)type - 1]; }

        /// <summary>The Harbor boss: moves as a king, and casts Riptide on its countdown.</summary>
        public GameObject BossCaptain()
        {
            // Not cached, so each call builds a new boss; withActor is false, so it has no
            // GameActor.
            GameObject go = Piece<BossCaptain>("BossCaptain", PieceType.Boss, false);
            var boss = go.GetComponent<BossCaptain>();
            boss.TurnsUntilAbilityFirstUsed = 2;
            boss.SpecialAbilityCooldown = 3;
            go.AddComponent<BA_Riptide>().specialMoveCinematicType = SpecialMoveCinematicType.Riptide;
            return go;
        }

        /// <summary>The Granary boss: moves as a king, and casts Wither on its countdown.</summary>
        public GameObject BossScarecrow()
        {
            // Built the same way as BossCaptain, with BA_Wither and its particles in place of
            // BA_Riptide.
            GameObject go = Piece<BossScarecrow>("BossScarecrow", PieceType.Boss, false);
            var boss = go.GetComponent<BossScarecrow>();
            boss.TurnsUntilAbilityFirstUsed = 2;
            boss.SpecialAbilityCooldown = 3;
            var wither = go.AddComponent<BA_Wither>();
            wither.specialMoveCinematicType = SpecialMoveCinematicType.Wither;
            wither.WitherEffectParticles = Particles("WitherEffectParticles");
            return go;
        }

        // ---- The holders in the scene ----

        public void Fill(BasePiece basePiece)
        {
            basePiece.SelectedIcon = Make.Visual(Prefab("SelectedIcon"));
            GameObject touch = Make.Visual(Prefab("TouchHereIcon"));
            // The box is 0.9x0.05x0.9 in local units, so the 0.01 y scale set at the end flattens
            // it along with the icon.
            Box(touch, 0.9f, 0.05f, 0.9f);
            touch.AddComponent<TouchHere>().TouchHereActive = Make.Material("TouchHereActive");
            basePiece.TouchHereIcon = touch;
            basePiece.CaptureHereIcon = Make.Visual(Prefab("CaptureHereIcon"));
            basePiece.SpecialHereIcon = Make.Visual(Prefab("SpecialHereIcon"));
            basePiece.BlackMaterial = Make.Material("Black");
            basePiece.RedMaterial = Make.Material("Red");
            basePiece.WhiteMaterial = Make.Material("White");
            basePiece.CapturedMaterial = Make.Material("Captured");
            basePiece.SacrificeParticles = Particles("SacrificeParticles");
            basePiece.SickEffect = Particles("SickEffect");
            // All four icons end up 0.9 by 0.9, a little under one square, and 0.01 thick.
            foreach (GameObject icon in new[] { basePiece.SelectedIcon, touch, basePiece.CaptureHereIcon, basePiece.SpecialHereIcon })
                icon.transform.localScale = new Vector3(0.9f, 0.01f, 0.9f);
        }

        public void Fill(ScenarioObjects o)
        {
            // Cached builders return the objects already handed to earlier holders: o.ButtonOK is
            // the button AboutPiece and AboutCondition got a few lines below, and o.SystemMessage
            // is AboutCondition's.
            o.BoardMaterialLight = Make.Material("BoardLight");
            o.BoardMaterialDark = Make.Material("BoardDark");
            o.Pawn = Piece(PieceType.Pawn);
            o.Rook = Piece(PieceType.Rook);
            o.Knight = Piece(PieceType.Knight);
            o.Bishop = Piece(PieceType.Bishop);
            o.Queen = Piece(PieceType.Queen);
            o.King = Piece(PieceType.King);
            o.AboutPiece = AboutPiece();
            o.AboutCondition = AboutCondition();
            o.AudioUI = AudioUI();
            o.BoardSpace = BoardSpace("BoardSpace", false);
            o.ButtonGeneric = ButtonGeneric();
            o.ButtonOK = ButtonOK();
            o.ButtonSilver = ButtonSilver();
            o.ChangePiece = ChangePiece();
            o.CheckmateRibbon = Ribbon("CheckmateRibbon", 420);
            // A bare prefab with only its Commander component.
            o.Commander = Prefab("Commander");
            o.Commander.AddComponent<Commander>();
            o.CrownBase = CrownBase();
            o.IndicatorArrow = IndicatorArrow();
            o.InstructionalMessage = InstructionalMessage();
            o.MusicManager = MusicManager();
            o.OptionsMenuIcon = OptionsMenuIcon();
            o.RestartIcon = Icon("RestartIcon", 724);
            o.ScenarioCompleteRibbon = Ribbon("ScenarioCompleteRibbon", 530);
            // Same builder as CheckmateRibbon, plus a ScenarioCompleteRibbon component with its
            // defeat material.
            o.ScenarioCompleteRibbon.AddComponent<ScenarioCompleteRibbon>().DefeatRibbon = Make.Material("DefeatRibbon");
            // A second SideCard, separate from AboutCondition's.
            o.SideCard = TextCard("SideCard", 170, 300, 300, 300, EntranceStyle.FromLeft, true);
            o.SkipScenarioIcon = Icon("SkipScenarioIcon", 672);
            // A 40x40 visual over a 128x128 sheet.
            o.SpecialAbilityGameUI = SheetVisual(Prefab("SpecialAbilityGameUI", 0, 0, -10, 40, 40), 128, 128);
            o.SpecialAbilityGameUI.AddComponent<SpecialAbilityIcon>();
            o.Spells = Spells();
            o.SurveyQuestion = SurveyQuestion();
            o.SystemMessage = SystemMessage();
            o.TextCard = TextCard("TextCard", 400, 300, 500, 300, EntranceStyle.FromTop, false);
            o.TextTitle = TextTitle();
            o.VictoryCard = TextCard("VictoryCard", 400, 330, 400, 200, EntranceStyle.FromTop, true);
            o.VictoryStar = VictoryStar();
            o.CINE_Enrage = Cinematic("CINE_Enrage");
            o.CINE_RiptideCast = Cinematic("CINE_RiptideCast");
            o.CINE_Upgrade = Cinematic("CINE_Upgrade");
            o.CINE_WitherCast = Cinematic("CINE_WitherCast");
        }
    }
}
