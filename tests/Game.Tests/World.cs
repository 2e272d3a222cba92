using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts from a new world: no objects, scenes or prefs, and the game's statics as at load.</summary>
    public abstract class World
    {
        protected World() => Reset();

        /// <summary>An app start on a fresh device.</summary>
        protected static void Reset()
        {
            Engine.Reset();
            ResetStatics(typeof(UserData).Assembly);
        }

        /// <summary>A new start of the app on the same device: the files stay, memory is new.</summary>
        protected static void Restart()
        {
            string data = Application.persistentDataPath;
            Reset();
            Application.persistentDataPath = data;
        }

        static System.Collections.Generic.List<(FieldInfo field, object value)> snapshot;

        /// <summary>Puts every static field of the game back to its value at load; collections come back as new deep copies.</summary>
        static void ResetStatics(Assembly assembly)
        {
            if (snapshot == null)
            {
                snapshot = new System.Collections.Generic.List<(FieldInfo, object)>();
                foreach (var type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                {
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.IsInitOnly) snapshot.Add((f, f.GetValue(null)));
                }
            }
            foreach (var (f, value) in snapshot)
                f.SetValue(null, value is System.Collections.IEnumerable && !(value is string) && value.GetType().IsGenericType
                    ? Newtonsoft.Json.JsonConvert.DeserializeObject(Newtonsoft.Json.JsonConvert.SerializeObject(value), value.GetType())
                    : value is Array arr ? arr.Clone() : value);
        }

        /// <summary>A new object with the components, under parent when given (the host's builder).</summary>
        protected static GameObject Make(string name, Transform parent = null, params Type[] components) => Host.Scenes.Make(name, parent, components);

        /// <summary>Steps frames until the condition holds, giving background work (HTTP) real time; false after the seconds.</summary>
        protected static bool WaitFor(Func<bool> condition, double seconds = 10)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Engine.Step();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Registers every scene and prefab of the host and plays the boot scene until the title is up.</summary>
        protected static void BootToTitle()
        {
            Host.Scenes.RegisterAll();
            Engine.LoadSceneNow("Boot");
            Assert.True(Engine.RunUntil(() => GameObject.Find("TitleManager") != null, 60));
            Engine.RunSeconds(0.5f);
        }

        /// <summary>Boots, then loads the scene and lets its layout start.</summary>
        protected static void Enter(string scene)
        {
            BootToTitle();
            Engine.LoadSceneNow(scene);
            Engine.RunSeconds(0.5f);
        }

        protected static bool Tap(string name)
        {
            var go = GameObject.Find(name);
            Assert.True(go != null, name + " is not on screen");
            return Engine.Tap(go);
        }

        protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

        protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.05f, expected + " != " + actual);

        protected static GameObject Named(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name);
        protected static int Count(string name) => Engine.AllObjects().Count(g => g.name == name);
        protected static bool Logged(string text) => Engine.Log.Any(l => l.Contains(text));
    }
}
