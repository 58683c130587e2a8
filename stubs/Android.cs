// Stand-in of Unity's Android bridge, not the bridge: a "Java class" is the C# class of that full
// name in this stand-in assembly, and calls go to its objects by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly object target;

        internal AndroidJavaObject(object target)
        {
            this.target = target;
        }

        /// <summary>
        /// Throws where there is no such object or method, as in the editor.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            MethodInfo method = target?.GetType().GetMethod(methodName);
            if (method == null) throw new Exception("no Java method " + methodName);
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className) : base(null)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(type?.GetField(fieldName)?.GetValue(null));
        }
    }

    /// <summary>
    /// The Java side calls back through Invoke, which calls the proxy's method of that name,
    /// private ones too.
    /// </summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public void Invoke(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) throw new Exception("no proxy method " + methodName);
            method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
