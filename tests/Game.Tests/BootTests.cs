using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests : World
    {
        static void RegisterBoot()
        {
            Engine.RegisterPrefab("Prefabs/BlackOut", () => Make("BlackOut", null, typeof(SpriteRenderer), typeof(BlackOutController)));
            Engine.RegisterScene("Boot", () =>
            {
                Make("Initializer", null, typeof(Initializer));
                Make("BootManager", null, typeof(BootManager));
            });
            Engine.RegisterScene("TitleScene", () => Make("Title"));
        }

        [Fact]
        public void BootSetsUpOnceAndLoadsTheTitle()
        {
            RegisterBoot();
            Application.systemLanguage = SystemLanguage.English;
            // A timeScale other than 1 lets the asserts below check that boot resets it.
            Time.timeScale = 0.5f;
            Engine.LoadSceneNow("Boot");
            Assert.True(Engine.RunUntil(() => SceneManagerName() == "TitleScene", 10));
            Engine.Run(2);

            Assert.True(Initializer.isInitialized);
            Assert.Equal("English", Initializer.language);
            Assert.Equal(1f, Time.timeScale);
            Assert.NotNull(GameObject.Find("Sound"));
            Assert.NotNull(GameObject.Find("AdController").GetComponent<AdController>());
            Assert.NotNull(GameObject.Find("VideoScript").GetComponent<VideoScript>());
            // The prefab copy is found by a "(Clone)" suffix on its name, so this expects exactly
            // one instance, made and then hidden by boot.
            Assert.Equal(1, Count("BlackOut(Clone)"));
            Assert.False(Named("BlackOut(Clone)").activeSelf);
            Assert.Null(Named("Initializer"));
            Assert.Null(Named("BootManager"));
            Assert.NotNull(GameObject.Find("Title"));

            // A second load of the boot scene reuses what the first made.
            Engine.LoadSceneNow("Boot");
            Engine.Run(3);
            Assert.Equal(1, Count("AdController"));
            Assert.Equal(1, Count("Sound"));
            Assert.Equal(1, Count("BlackOut(Clone)"));
        }

        static string SceneManagerName() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        [Fact]
        public void BlackOutFadesInFourteenFramesAndBackOut()
        {
            RegisterBoot();
            Engine.Build(() => Object.Instantiate(Resources.Load("Prefabs/BlackOut")));
            var overlay = Named("BlackOut(Clone)");
            var renderer = overlay.GetComponent<SpriteRenderer>();
            bool done = false;

            // Fading to black takes fourteen frames: after 13 the callback has not run, and the
            // 14th frame runs it with alpha at 1.
            BlackOutController.ToBlack(() => done = true);
            Assert.True(overlay.activeSelf);
            Assert.True(BlackOutController.isBlackOuting);
            Engine.Run(13);
            Assert.False(done);
            Engine.Step();
            Assert.True(done);
            Assert.Equal(1f, renderer.color.a);
            Assert.True(BlackOutController.isBlackOuting);

            // Fading back takes seventeen frames: the overlay stays active through 16 and is
            // hidden on the 17th with alpha 0.
            BlackOutController.FromBlack();
            Engine.Run(16);
            Assert.True(overlay.activeSelf);
            Engine.Step();
            Assert.False(overlay.activeSelf);
            Assert.False(BlackOutController.isBlackOuting);
            Assert.Equal(0f, renderer.color.a);
        }

        [Fact]
        public void ForceDisableStopsARunningFade()
        {
            RegisterBoot();
            Engine.Build(() => Object.Instantiate(Resources.Load("Prefabs/BlackOut")));
            bool done = false;
            BlackOutController.ToBlack(() => done = true);
            Engine.Run(5);
            // Stopping five frames into a fade means the callback never runs, even after 20 more
            // frames.
            BlackOutController.ForceDisable();
            Engine.Run(20);
            Assert.False(done);
            Assert.False(BlackOutController.isBlackOuting);
            Assert.False(Named("BlackOut(Clone)").activeSelf);
        }
    }
}
