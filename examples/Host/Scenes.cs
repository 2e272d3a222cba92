/*
 * Builds the game's scenes and prefabs out of plain GameObjects, giving each only the names,
 * hierarchy and components the game scripts look up, and registers a builder for each with Engine
 * under its scene name or resource path. Registration only stores the lambdas; the objects are
 * created each time a scene loads or a prefab is made. Make, UI, Text and Button are the building
 * blocks: buttons are wired by method name to a controller, and Inactive marks parts that start
 * hidden. RegisterAll has to run before the first scene loads.
 */
using System;
using TMPro;
using com.norriria.fenlera.webview;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes and prefabs of the Unity project, built in code with just the names and
    /// components the scripts look up, and registered with the engine.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Passing false to SetParent keeps the new object's local position, rotation and scale
        /// instead of preserving its world placement. With no parent the object stays at the root.
        /// Components go on in the order given.
        /// </summary>
        public static GameObject Make(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>
        /// Adds a RectTransform and T, then sets the starting text when T is a legacy Text or any
        /// TextMesh Pro text. For other component types the text argument is ignored.
        /// </summary>
        public static T Text<T>(string name, Transform parent, string text = "") where T : Component
        {
            var c = Make(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
            if (c is Text t) t.text = text;
            if (c is TMPro.TMP_Text m) m.text = text;
            return c;
        }

        /// <summary>A UI object (RectTransform).</summary>
        public static GameObject UI(string name, Transform parent, params Type[] components)
        {
            // The RectTransform goes on first, ahead of the graphic or layout components passed
            // in.
            var go = Make(name, parent, typeof(RectTransform));
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        /// <summary>A button whose onClick calls target's public method, as the inspector wires it.</summary>
        public static Button Button(string name, Transform parent, UnityEngine.Object target, string method)
        {
            var button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            // A null target leaves the button with no listener, which is how the bag's item
            // buttons are built.
            if (target != null) button.onClick.AddPersistentListener(target, method);
            return button;
        }

        /// <summary>
        /// Returns its argument so that hiding can wrap a construction call inline.
        /// </summary>
        static GameObject Inactive(GameObject go) { go.SetActive(false); return go; }

        /// <summary>Every scene and prefab the game loads.</summary>
        public static void RegisterAll()
        {
            RegisterBoot();
            RegisterTitle();
            RegisterManga();
            RegisterGame();
            RegisterHint();
            RegisterClear();
            RegisterPopups();
            RegisterRoom1();
        }

        /// <summary>The boot scene: Initializer, BootManager and WelletecRec, with the BlackOut prefab.</summary>
        public static void RegisterBoot()
        {
            // The BlackOut and promotion panel prefabs are registered alongside Boot rather than
            // inside its scene builder, so they can be found by path as soon as RegisterAll has
            // run.
            Engine.RegisterPrefab("Prefabs/BlackOut", () => Make("BlackOut", null, typeof(SpriteRenderer), typeof(BlackOutController)));
            RegisterWebview();
            Engine.RegisterScene("Boot", () =>
            {
                Make("Initializer", null, typeof(Initializer));
                Make("BootManager", null, typeof(BootManager));
                Make("WelletecRec", null, typeof(WelletecRec));
            });
        }

        /// <summary>The promotion panel prefabs (portrait and landscape).</summary>
        public static void RegisterWebview()
        {
            // The foreach variable is fresh on each pass, so each factory lambda keeps its own
            // shape: one builds WebviewPanel_portrait and the other WebviewPanel_landscape.
            foreach (var shape in new[] { "portrait", "landscape" })
                Engine.RegisterPrefab("GWWebview/WebviewPanel_" + shape, () =>
                {
                    var root = Make("WebviewPanel_" + shape, null, typeof(RectTransform));
                    var view = root.AddComponent<SimpleWebview>();
                    var canvas = Make("Canvas", root.transform, typeof(RectTransform), typeof(Canvas), typeof(CanvasGroup), typeof(Animator));
                    view.WebviewCanvas = canvas.GetComponent<Canvas>();
                    view.WebViewPanel = Make("Panel", canvas.transform, typeof(RectTransform)).transform;
                    view.TitleText = Text<Text>("Title", view.WebViewPanel);
                    view.ContentText = Text<Text>("Content", view.WebViewPanel);
                    view.CountDownText = Text<Text>("CountDown", view.WebViewPanel);
                    view.CloseButton = Make("CloseButton", view.WebViewPanel, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
                    view.CloseButtonText = Text<Text>("Text", view.CloseButton.transform);
                    view.LoadingIndicator = Make("Loading", view.WebViewPanel, typeof(RectTransform)).transform;
                    // Items starts with no children; Program waits for it to fill before printing
                    // the panel.
                    view.ItemContents = Make("Items", view.WebViewPanel, typeof(RectTransform)).transform;
                    var sample = Make("ItemSample", view.WebViewPanel, typeof(RectTransform), typeof(RawImage), typeof(GViewButton));
                    // ItemSample sits beside Items, not inside it, and is hidden from the start.
                    sample.SetActive(false);
                    view.ItemSample = sample.GetComponent<GViewButton>();
                    return root;
                });
        }

        public static void RegisterTitle()
        {
            Engine.RegisterScene("TitleScene", () =>
            {
                var canvas = UI("Canvas", null, typeof(Canvas), typeof(CanvasScaler), typeof(CanvasSizeAjust)).transform;
                // TitleManager is a root object of its own, while every button lives under the
                // canvas and calls one of its public methods by name, so each method string here
                // must match a method on TitleManager.
                var title = Make("TitleManager", null).AddComponent<TitleManager>();
                Make("Logo", canvas, typeof(SpriteRenderer), typeof(Animator), typeof(LogoAnimationController));
                Button("ButtonStart", canvas, title, "OnClickStart");
                Button("ButtonContinue", canvas, title, "OnClickContinue");
                var sound = Button("ButtonSound", canvas, title, "SoundSwitchChange").transform;
                // Both sound icons hang under ButtonSound, so they move with it and are hidden
                // when it is.
                title.soundON = UI("SoundON", sound, typeof(Image));
                title.soundOFF = UI("SoundOFF", sound, typeof(Image));
                Button("ButtonOtherApp", canvas, title, "OnClickOtherApp");
                Button("ButtonBanner", canvas, title, "OnClickBanner");
                Button("ButtonPrivacyPolicy", canvas, title, "OnClickPrivacyPolicy");
                title.popup = UI("Popup", canvas);
            });
        }

        public static void RegisterManga()
        {
            Engine.RegisterScene("MangaScene", () =>
            {
                var manager = Make("MangaSceneManager", null).AddComponent<MangaSceneManager>();
                var canvas = UI("CanvasManga", null, typeof(Canvas)).transform;
                // Each strip lays its pages side by side 1000 units apart: Opening gets six (x = 0
                // to 5000) and Ending gets five (x = 0 to 4000).
                foreach (var (strip, pages) in new[] { ("Opening", 6), ("Ending", 5) })
                {
                    var row = UI(strip, canvas).transform;
                    for (int i = 0; i < pages; i++)
                        UI(strip + "Page" + i, row, typeof(Image)).transform.localPosition = new Vector3(1000 * i, 0, 0);
                }
                UI("ButtonNext", canvas, typeof(Image));
                Inactive(UI("ButtonReturn", canvas, typeof(Image)));
                Button("ButtonSynopsis", canvas, manager, "OpenPopupSynopsis");
                manager.popup = UI("Popup", canvas);
            });
        }

        /// <summary>The game scene: GameManager with its containers, the item bag and CanvasUI.</summary>
        public static void RegisterGame()
        {
            Engine.RegisterScene("GameScene", () =>
            {
                var game = Make("GameManager", null).AddComponent<GameManager>();
                game.itemSetting = Make("ItemSetting", null, typeof(ItemSetting)).GetComponent<ItemSetting>();
                game.tapTextSetting = Make("TapTextSetting", null, typeof(TapTextSetting)).GetComponent<TapTextSetting>();
                game.room = Make("Room", null);
                game.detail = Make("Detail", null);
                game.detail2 = Make("Detail2", null);
                var ui = UI("CanvasUI", null, typeof(Canvas)).transform;
                Text<TextMeshProUGUI>("RoomName", ui);
                // The three arrow buttons sit under one inactive ArrowButton object, so they start
                // hidden together.
                var arrows = Inactive(UI("ArrowButton", ui)).transform;
                Button("LeftButton", arrows, game, "OnClickLeftButton");
                Button("RightButton", arrows, game, "OnClickRightButton");
                Button("DownButton", arrows, game, "OnClickDownButton");
                Button("HintButton", ui, game, "OnClickHintButton");
                var bag = UI("ItemBag", ui).transform;
                // Seven slots hold six buttons: indices 1 to 6 are filled so that the slot number
                // matches the button name, and index 0 stays null.
                game.itemButton = new Button[7];
                for (int i = 1; i <= 6; i++)
                {
                    // Item buttons get no listener here; each one holds a hidden Item_n image and
                    // a hidden ItemSelect_n image.
                    game.itemButton[i] = Button("ItemButton_" + i, bag, null, null);
                    Inactive(UI("Item_" + i, game.itemButton[i].transform, typeof(Image)));
                    Inactive(UI("ItemSelect_" + i, game.itemButton[i].transform, typeof(Image)));
                }
                // TextArea is itself a button that calls HideTapText, and it starts hidden. It
                // holds two layouts: NormalText with NText, and IconText with an Icon and IText.
                var textArea = Inactive(Button("TextArea", ui, game, "HideTapText").gameObject).transform;
                Text<TextMeshProUGUI>("NText", UI("NormalText", textArea).transform);
                var iconText = UI("IconText", textArea).transform;
                UI("Icon", iconText, typeof(Image));
                Text<TextMeshProUGUI>("IText", iconText);
                game.popup = UI("Popup", ui);
            });
        }

        public static void RegisterHint()
        {
            Engine.RegisterScene("HintScene", () =>
            {
                var hint = Make("HintManager", null).AddComponent<HintManager>();
                Make("HintSetting", null, typeof(HintSetting));
                var canvas = UI("Canvas", null, typeof(Canvas)).transform;
                var menu = UI("HintMenu", canvas).transform;
                Button("ButtonHintFirst", menu, hint, "ShowHintFirst");
                UI("KeyHint", Button("ButtonHintSecond", menu, hint, "ShowHintSecond").transform, typeof(Image));
                UI("KeyAnswer", Button("ButtonAnswer", menu, hint, "ShowAnswer").transform, typeof(Image));
                Button("ButtonBack", menu, hint, "OnClickButtonBack");
                // Each of the three answer pages is a hidden panel with its text and its own
                // ButtonReturn back to the menu. Three objects therefore share the name
                // ButtonReturn, and a lookup by that name alone does not tell them apart.
                foreach (var (page, text) in new[] { ("HintFirst", "TextFirst"), ("HintSecond", "TextSecond"), ("Answer", "TextAnswer") })
                {
                    var panel = Inactive(UI(page, canvas)).transform;
                    Text<TextMeshProUGUI>(text, panel);
                    Button("ButtonReturn", panel, hint, "ShowHintMenu");
                }
                hint.popup = UI("Popup", canvas);
            });
        }

        public static void RegisterClear()
        {
            Engine.RegisterScene("ClearScene", () =>
            {
                var canvas = UI("Canvas", null, typeof(Canvas)).transform;
                // Unlike the other managers, ClearManager is made under the canvas rather than at
                // the root.
                var clear = Make("ClearManager", canvas).AddComponent<ClearManager>();
                Button("ButtonTop", canvas, clear, "OnClickButtonTop");
                Button("ButtonReview", canvas, clear, "OnClickButtonReview");
                Button("ButtonOtherApp", canvas, clear, "OnClickOtherApp");
                Button("ButtonBanner", canvas, clear, "OnClickBanner");
                Button("ButtonTwitter", canvas, clear, "OnClickButtonTwitter");
            });
        }

        /// <summary>A popup prefab: the controller on the root, a message text and its buttons.</summary>
        static void Popup<T>(string name, Action<T, Transform> children) where T : Component
        {
            Engine.RegisterPrefab("Prefabs/Popup/" + name, () =>
            {
                // The root is named exactly as the prefab, with no '(Clone)' suffix; Program looks
                // up live popups as the name plus '(Clone)'.
                var root = UI(name, null, typeof(Image));
                var controller = root.AddComponent<T>();
                // The callback receives the controller as well as the root, so the popup's buttons
                // can be wired to it before the root is returned.
                children(controller, root.transform);
                return root;
            });
        }

        public static void RegisterPopups()
        {
            Popup<ContinueController>("Popup_Continue", (c, t) =>
            {
                Text<TextMeshProUGUI>("Text", t);
                Button("ButtonYes", t, c, "OnClickButtonYes");
                Button("ButtonNo", t, c, "OnClickButtonNo");
            });
            Popup<ReviewController>("Popup_Review", (c, t) =>
            {
                Text<TextMeshProUGUI>("Text", t);
                UI("Image", t, typeof(Image));
                Button("ButtonReview", t, c, "OnClickButtonReview");
                // ButtonLater calls Hide on the controller directly, while ButtonReview and
                // ButtonNotShow go through their own handlers.
                Button("ButtonLater", t, c, "Hide");
                Button("ButtonNotShow", t, c, "OnClickButtonNotShow");
            });
            Popup<SynopsisController>("Popup_Synopsis", (c, t) =>
            {
                Text<TextMeshProUGUI>("Text", t);
                UI("Image", t, typeof(Image));
                Button("ButtonClose", t, c, "Hide");
            });
            Popup<Tutorial1Controller>("Popup_Tutorial1", (c, t) =>
            {
                // The tutorial root itself gets a Button that calls OnClickTutorial, and Tutorial2
                // starts hidden beneath it beside Tutorial1.
                t.gameObject.AddComponent<Button>().onClick.AddPersistentListener(c, "OnClickTutorial");
                UI("Tutorial1", t, typeof(Image));
                Inactive(UI("Tutorial2", t, typeof(Image)));
            });
            Popup<GetItemController>("Popup_GetItem", (c, t) =>
            {
                UI("Item", t, typeof(Image));
                Text<TextMeshProUGUI>("ItemName", t);
                Button("ButtonClose", t, c, "Hide");
            });
            Popup<ItemMaxController>("Popup_ItemMax", (c, t) =>
            {
                Text<TextMeshProUGUI>("Text", t);
                Button("ButtonClose", t, c, "Hide");
            });
            Popup<ShowMovieController>("Popup_ShowMovie", (c, t) =>
            {
                Text<TextMeshProUGUI>("Text", t);
                Button("ButtonShow", t, c, "OnClickShow");
                Button("ButtonClose", t, c, "Hide");
            });
            Popup<NoMovieController>("Popup_NoMovie", (c, t) =>
            {
                Text<TextMeshProUGUI>("Text", t);
                Button("ButtonClose", t, c, "Hide");
            });
        }

        /// <summary>A room or close-up prefab: the controller on the root and one sprite per named part (a leading '-' starts it hidden, "+Animator" adds one).</summary>
        public static void RegisterRoom<T>(string path, params string[] parts) where T : Component
        {
            Engine.RegisterPrefab(path, () =>
            {
                // The root takes the text after the last '/', so "Prefabs/Room1/Room1" gives
                // "Room1". A path without '/' gives a LastIndexOf of -1, so the whole path becomes
                // the name.
                var root = Make(path.Substring(path.LastIndexOf('/') + 1), null);
                root.AddComponent<T>();
                foreach (var part in parts)
                {
                    // A part is read by stripping its leading '-' marks, cutting at the first '+',
                    // then splitting on '/'. For example, "-Door/Knob+Animator" yields Door and
                    // then Knob.
                    var names = part.TrimStart('-').Split('+')[0].Split('/');
                    Transform parent = root.transform;
                    foreach (var n in names)
                        parent = parent.Find(n) ?? Make(n, parent, typeof(SpriteRenderer)).transform;
                    // The flags apply only to the last object of the path. For
                    // "-Door/Knob+Animator", Knob gets the Animator and is hidden, while Door
                    // stays active.
                    if (part.EndsWith("+Animator")) parent.gameObject.AddComponent<Animator>();
                    if (part.StartsWith("-")) parent.gameObject.SetActive(false);
                }
                return root;
            });
        }

        /// <summary>
        /// FloorSmallCircle2 is the only part that starts hidden; WhiteCat is the part Program
        /// taps.
        /// </summary>
        public static void RegisterRoom1() => RegisterRoom<Room1Controller>("Prefabs/Room1/Room1",
            "FloorSmallCircle1", "-FloorSmallCircle2", "ControlPanel", "MarkWall", "PlasticBag", "WhiteCat");
    }
}
