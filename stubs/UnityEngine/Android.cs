// Stand-in of the Unity engine, not the engine: only the members that this project's code calls,
// doing what that code relies on. This file: the Android bridge. A Java class name such as
// co/britenia/ads/AdComponent resolves to the class co.britenia.ads.AdComponent of the Java
// stand-in (stubs/AndroidJava); calls go to its members by name and argument types.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly List<object> _raw = new List<object>();
        const long Handles = 0x700000000000;
        internal object _object;
        internal Type _class;

        public AndroidJavaObject(string className, params object[] args)
        {
            _class = JavaClass(className);
            _object = Activator.CreateInstance(_class, Unwrap(args));
        }

        internal AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(_object, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(_object, methodName, args));
        }

        /// <summary>
        /// A handle that AndroidJNIHelper resolves, above 32 bits as on a 64-bit device; 0 for a
        /// Java null.
        /// </summary>
        public IntPtr GetRawObject()
        {
            if (_object == null) return IntPtr.Zero;
            _raw.Add(_object);
            return new IntPtr(Handles + _raw.Count);
        }

        public void Dispose()
        {
        }

        internal static object Raw(IntPtr handle)
        {
            return _raw[(int)(handle.ToInt64() - Handles) - 1];
        }

        internal static AndroidJavaObject Wrap(object javaObject)
        {
            AndroidJavaObject o = new AndroidJavaObject();
            o._object = javaObject;
            o._class = javaObject == null ? null : javaObject.GetType();
            return o;
        }

        internal static Type JavaClass(string className)
        {
            Type t = Type.GetType(className.Replace('/', '.') + ", AndroidJava");
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        internal static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)Wrap(value);
            return (T)value;
        }

        internal object Invoke(object target, string methodName, object[] args)
        {
            object[] plain = Unwrap(args);
            Type[] types = new Type[plain.Length];
            for (int i = 0; i < plain.Length; i++) types[i] = plain[i] == null ? typeof(object) : plain[i].GetType();
            MethodInfo m = _class.GetMethod(methodName, types);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            return m.Invoke(target, plain);
        }

        static object[] Unwrap(object[] args)
        {
            object[] plain = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject o = args[i] as AndroidJavaObject;
                plain[i] = o == null ? args[i] : o._object;
            }
            return plain;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            _class = JavaClass(className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Convert<T>(Invoke(null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Convert<T>(_class.GetField(fieldName).GetValue(null));
        }
    }

    /// <summary>
    /// A C# object that Java calls: Java calls its methods by name, as Unity's Invoke does.
    /// </summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            object[] passed = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                bool plain = args[i] == null || args[i] is string || args[i].GetType().IsPrimitive;
                passed[i] = plain ? args[i] : AndroidJavaObject.Wrap(args[i]);
            }
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m.Invoke(this, passed) as AndroidJavaObject;
        }
    }

    public static class AndroidJNIHelper
    {
        public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
        {
            return (ArrayType)AndroidJavaObject.Raw(array);
        }
    }
}
