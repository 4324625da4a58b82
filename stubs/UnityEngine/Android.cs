// Stand-in for the game engine's Java bridge (UnityEngine.AndroidJavaObject/AndroidJavaClass): a pretend device that logs every call and keeps set values.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const string PlayerClass = "com.unity3d.player.UnityPlayer";
        const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
        const string IntentClass = "android.content.Intent";

        // Host settings.
        public static string PackageName = "com.example.ballgame";

        // Consulted first by Call<T>/CallStatic<T>: (class, method, args) -> the device's answer, or null.
        public static Func<string, string, object[], object> Answer;

        static readonly Dictionary<string, Dictionary<string, object>> classValues = new Dictionary<string, Dictionary<string, object>>();
        static AndroidJavaObject activity;

        static AndroidJavaObject()
        {
            Engine.Resetting += () =>
            {
                classValues.Clear();
                activity = null;
            };
        }

        readonly string className;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        object held;

        /// <summary>
        /// Any class name is accepted, and only an Intent's action and data arguments are kept; the
        /// real constructor runs the Java one and throws for an unknown class.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("Android: new " + className + "(" + FormatArgs(args) + ")");
            if (className == IntentClass && args != null)
            {
                if (args.Length > 0 && args[0] is string action)
                {
                    values["Action"] = action;
                }
                if (args.Length > 1 && args[1] is AndroidJavaObject data)
                {
                    values["Data"] = data;
                }
            }
        }

        private protected AndroidJavaObject(string className, object held, bool quiet)
        {
            this.className = className;
            this.held = held;
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("Android: " + className + "." + fieldName);
            // One shared activity stands for the device; Engine.Reset drops it.
            if (className == PlayerClass && fieldName == "currentActivity")
            {
                if (activity == null)
                {
                    activity = new AndroidJavaObject(ActivityClass, null, true);
                }
                return Convert<T>(activity);
            }
            object value;
            return StaticValues(className).TryGetValue(fieldName, out value) ? Convert<T>(value) : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args, false, null);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(methodName, args, false, typeof(T)));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args, true, null);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(methodName, args, true, typeof(T)));
        }

        public override string ToString()
        {
            return held != null ? System.Convert.ToString(held, CultureInfo.InvariantCulture) : className;
        }

        object Invoke(string method, object[] args, bool isStatic, Type returnType)
        {
            args = args ?? new object[0];
            Debug.Log("Android: " + className + "." + method + "(" + FormatArgs(args) + ")");

            if (returnType != null && Answer != null)
            {
                object answer = Answer(className, method, args);
                if (answer != null)
                {
                    return answer;
                }
            }

            // No Java runs: a set call stores its arguments under the rest of the name and a
            // matching get reads them back, so Call("setType", "text/plain") then
            // Call<string>("getType") gives "text/plain"; a method no rule below covers gives
            // null, where the real bridge throws for a missing method.
            var store = isStatic ? StaticValues(className) : values;
            string property = method.Length > 3 ? method.Substring(3) : null;

            if (property != null && method.StartsWith("set", StringComparison.Ordinal) && args.Length > 0)
            {
                store[property] = args.Length == 1 ? args[0] : args;
                return isStatic ? null : this;
            }

            if (property != null && method.StartsWith("get", StringComparison.Ordinal) && args.Length == 0)
            {
                object kept;
                if (store.TryGetValue(property, out kept))
                {
                    return kept;
                }
                if (!isStatic && ReferenceEquals(this, activity) && method == "getPackageName")
                {
                    return PackageName;
                }
                return null;
            }

            if (!isStatic && method == "toString" && args.Length == 0)
            {
                return ToString();
            }

            // Starting an activity is only logged; nothing opens.
            if (!isStatic && method == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject intent)
            {
                object action, data;
                intent.values.TryGetValue("Action", out action);
                intent.values.TryGetValue("Data", out data);
                // An intent without an action is resolved as a view of its data.
                Debug.Log("Android: startActivity " + (action ?? "android.intent.action.VIEW") + " " + data);
                return null;
            }

            if (isStatic && returnType == typeof(AndroidJavaObject))
            {
                // A static factory, such as android.net.Uri.parse(s): a new object that holds its argument.
                return new AndroidJavaObject(className, args.Length == 1 ? args[0] : null, true);
            }

            return null;
        }

        static Dictionary<string, object> StaticValues(string name)
        {
            Dictionary<string, object> store;
            if (!classValues.TryGetValue(name, out store))
            {
                store = new Dictionary<string, object>();
                classValues[name] = store;
            }
            return store;
        }

        static T Convert<T>(object value)
        {
            if (value == null)
            {
                return default(T);
            }
            if (value is T t)
            {
                return t;
            }
            try
            {
                return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        static string FormatArgs(object[] args)
        {
            if (args == null)
            {
                return "";
            }
            var parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                object a = args[i];
                parts[i] = a is string s ? "\"" + s + "\"" : (a == null ? "null" : System.Convert.ToString(a, CultureInfo.InvariantCulture));
            }
            return string.Join(", ", parts);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// No class is looked up, so any name is accepted, unlike Unity's, which throws.
        /// </summary>
        public AndroidJavaClass(string className) : base(className, null, true)
        {
        }
    }
}
