// Stand-in for Unity's Java bridge (AndroidJavaObject/AndroidJavaClass) and the Java classes the game
// reaches through it. Not Android: a Java class name maps to a C# class in this folder, and methods,
// static methods and static fields are found by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            ["com.unity3d.player.UnityPlayer"] = typeof(Android.UnityPlayer),
            ["com.norriria.unitybridge.UnityBridge"] = typeof(Android.UnityBridge),
            ["com.norriria.fenlera_payment_java.Elysium"] = typeof(Android.Elysium),
        };

        protected readonly Type javaClass;
        protected readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = Lookup(className);
            if (!(this is AndroidJavaClass)) instance = Activator.CreateInstance(javaClass, args);
        }
        internal AndroidJavaObject(object instance) { this.instance = instance; javaClass = instance.GetType(); }

        static Type Lookup(string className) => classes.TryGetValue(className, out var t)
            ? t : throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);

        public void Call(string methodName, params object[] args) => Invoke(instance, methodName, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(instance, methodName, args));
        public void CallStatic(string methodName, params object[] args) => Invoke(null, methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(null, methodName, args));
        public T GetStatic<T>(string fieldName)
        {
            var p = javaClass.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (p == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return Wrap<T>(p.GetValue(null));
        }

        object Invoke(object target, string methodName, object[] args)
        {
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            // The first public method with this name and argument count wins, whatever the
            // argument types; Unity instead looks the Java method up by a signature built from the
            // arguments' types.
            var m = javaClass.GetMethods(flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException ex) { throw new AndroidJavaException(ex.InnerException.Message); }
        }

        static T Wrap<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return result == null ? default : (T)(object)new AndroidJavaObject(result);
            return (T)result;
        }

        /// <summary>
        /// Does nothing in this stub; in Unity, Dispose releases the object's Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }
}

namespace UnityEngine.Android
{
    /// <summary>com.unity3d.player.UnityPlayer: the current activity and its files folder.</summary>
    public class UnityPlayer
    {
        public static Activity currentActivity { get; } = new Activity();

        public class Activity
        {
            public JavaFile getFilesDir() => new JavaFile(System.IO.Path.Combine(Application.persistentDataPath, "files"));
        }

        public class JavaFile
        {
            readonly string path;
            public JavaFile(string path) { this.path = path; }
            public string getCanonicalPath() { System.IO.Directory.CreateDirectory(path); return System.IO.Path.GetFullPath(path); }
        }
    }

    /// <summary>com.norriria.fenlera_payment_java.Elysium: opens a link with the phone's browser or store.</summary>
    public class Elysium
    {
        public static void OpenHpLink(string url) => Application.OpenURL(url);
    }
}
