// Stand-in for the engine's Java bridge (AndroidJavaClass / AndroidJavaObject): there is no Java
// here, so a "Java class" is the C# class whose full name is the Java class name (the app's Android
// side is replaced in stubs/Android.cs). Static and instance members are found by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly Type type;
        internal readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindType(className);
            instance = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
        }

        internal AndroidJavaObject(Type type, object instance) { this.type = type; this.instance = instance; }

        internal static Type FindType(string className)
        {
            Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(x => x != null);
            // Lookup failures here throw a plain Exception carrying the Java error's name, whereas
            // Unity throws AndroidJavaException.
            if (t == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        private static object Unwrap(object a) { return a is AndroidJavaObject ? ((AndroidJavaObject)a).instance ?? a : a; }

        protected object Invoke(object target, string method, object[] args)
        {
            if (args == null) args = new object[] { null };
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + method);
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                object v = args[i];
                Type p = ps[i].ParameterType;
                if (v is AndroidJavaObject && !p.IsInstanceOfType(v)) v = Unwrap(v);
                if (v != null && !p.IsInstanceOfType(v)) v = Convert.ChangeType(v, p);
                values[i] = v;
            }
            try { return m.Invoke(m.IsStatic ? null : target, values); }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        protected static T As<T>(object result)
        {
            if (result == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(result is AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(result.GetType(), result);
            return (T)Convert.ChangeType(result, typeof(T));
        }

        public void Call(string methodName, params object[] args) { Invoke(instance, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(instance, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(null, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(null, methodName, args)); }

        /// <summary>
        /// Dispose does nothing in this stub; Unity's releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        public T GetStatic<T>(string fieldName)
        {
            MemberInfo member = type.GetMember(fieldName, BindingFlags.Public | BindingFlags.Static).First();
            object value = member is FieldInfo ? ((FieldInfo)member).GetValue(null) : ((PropertyInfo)member).GetValue(null);
            return As<T>(value);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindType(className), null) { }
    }
}
