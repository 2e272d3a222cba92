using System;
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
        public static GameObject Make(string name, Transform parent = null, params Type[] components)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var t in components) go.AddComponent(t);
            return go;
        }

        public static T Text<T>(string name, Transform parent, string text = "") where T : Component
        {
            var c = Make(name, parent, typeof(RectTransform), typeof(T)).GetComponent<T>();
            if (c is Text t) t.text = text;
            if (c is TMPro.TMP_Text m) m.text = text;
            return c;
        }

        /// <summary>The boot scene: Initializer, BootManager and WelletecRec, with the BlackOut prefab.</summary>
        public static void RegisterBoot()
        {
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
                    view.ItemContents = Make("Items", view.WebViewPanel, typeof(RectTransform)).transform;
                    var sample = Make("ItemSample", view.WebViewPanel, typeof(RectTransform), typeof(RawImage), typeof(GViewButton));
                    sample.SetActive(false);
                    view.ItemSample = sample.GetComponent<GViewButton>();
                    return root;
                });
        }
    }
}
