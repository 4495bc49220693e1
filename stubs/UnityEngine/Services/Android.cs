// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI): the game's Java activity acts as a device would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly object[] ctorArgs;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            ctorArgs = args;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "java.lang.String" && methodName == "hashCode")
                return (T)(object)JavaHash((string)ctorArgs[0]);
            // Only String.hashCode answers here, and any other call throws, unlike Unity, which
            // invokes the Java method through JNI.
            throw new Exception("No method " + className + "." + methodName + " on this device");
        }

        // Java's String.hashCode: s[0]*31^(n-1) + ... + s[n-1], in 32-bit arithmetic.
        static int JavaHash(string s)
        {
            int h = 0;
            foreach (char c in s) h = unchecked(31 * h + c);
            return h;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        const string Activity = "com.example.passmsg.MainActivity";

        // The local notifications the activity holds now: "title: message (in N ms)".
        public static readonly List<string> localNotifications = new List<string>();

        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args)
        {
            CallStatic<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className != Activity) throw new Exception("No class " + className + " on this device");
            switch (methodName)
            {
                case "showUnityMsg":
                    Console.WriteLine("Toast: " + args[0]);
                    return default(T);
                case "isInstalled":
                    string installed = Environment.GetEnvironmentVariable("GAME_INSTALLED") ?? "";
                    return (T)(object)(installed.Split(',').Select(s => s.Trim()).Contains((string)args[0]) ? "true" : "false");
                case "createLocalNotification":
                    string note = args[1] + ": " + args[0] + " (in " + args[2] + " ms)";
                    localNotifications.Add(note);
                    Console.WriteLine("Notification: " + note);
                    return default(T);
                case "CancleAllLocalNotifs":
                    localNotifications.Clear();
                    return default(T);
                case "getLocalNotifValues":
                    return (T)(object)(Environment.GetEnvironmentVariable("GAME_NOTIF") ?? "");
                case "showPromoCode":
                    Console.WriteLine("PromoCode: " + args[0]);
                    return default(T);
                default:
                    throw new Exception("No method " + className + "." + methodName + " on this device");
            }
        }
    }

    public static class AndroidJNI
    {
        /// <summary>
        /// Both do nothing and report 0, unlike Unity, which attaches the thread to the Java VM or
        /// detaches it.
        /// </summary>
        public static int AttachCurrentThread() => 0;
        public static int DetachCurrentThread() => 0;
    }
}
