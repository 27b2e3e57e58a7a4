// Stand-in for the Unity engine's Android bridge: a Java class is the stand-in in stubs/Android named as the last part of its Java name; its members are reached by name.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.DoNotWrapExceptions;
        internal readonly Type type;
        internal readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = JavaClass(className);
            instance = Activator.CreateInstance(type, Members | BindingFlags.Instance, null, Unwrap(args), null);
        }

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, BindingFlags.Instance, args);

        public T Call<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, BindingFlags.Instance, args));

        internal object Invoke(string name, BindingFlags flags, object[] args) =>
            type.InvokeMember(name, Members | BindingFlags.InvokeMethod | flags, null, instance, Unwrap(args));

        /// <summary>A Java object handed back to the scripts is wrapped again as they expect.</summary>
        internal static T Result<T>(object value) =>
            typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject)
                ? (T)(object)new AndroidJavaObject(value.GetType(), value)
                : (T)value;

        static object[] Unwrap(object[] args) => args.Select(a => a is AndroidJavaObject j ? j.instance : a).ToArray();

        internal static Type JavaClass(string className)
        {
            string name = className.Substring(className.LastIndexOf('.') + 1);
            return typeof(AndroidJavaObject).Assembly.GetTypes().FirstOrDefault(t => t.Namespace == "UnityEngine.Android" && t.Name == name)
                ?? throw new Exception("Java class not found: " + className);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaClass(className), null) { }

        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, BindingFlags.Static, args);

        public T CallStatic<T>(string methodName, params object[] args) => Result<T>(Invoke(methodName, BindingFlags.Static, args));

        public T GetStatic<T>(string fieldName) => Result<T>(type.GetField(fieldName).GetValue(null));
    }

    /// <summary>A C# object that the Java side holds as an implementation of a Java interface.</summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        /// <summary>What the Java side does when it calls the interface: the method of that name.</summary>
        internal void Invoke(string methodName, params object[] args) =>
            GetType().InvokeMember(methodName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.DoNotWrapExceptions, null, this, args);
    }

    /// <summary>Code handed to the Java side to run, e.g. on its UI thread.</summary>
    public delegate void AndroidJavaRunnable();
}
