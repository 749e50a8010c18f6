// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject). There is no Android
// activity here: the current activity is an object whose Call logs and records each method and its
// arguments. It signs in and pays no one.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Each call made on this object: the method's name and its arguments.</summary>
        public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        public void Call(string methodName, params object[] args)
        {
            calls.Add(new KeyValuePair<string, object[]>(methodName, args));
            Debug.Log("AndroidJavaObject.Call " + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject currentActivity = new AndroidJavaObject();

        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : class
        {
            return fieldName == "currentActivity" ? currentActivity as T : null;
        }
    }
}
