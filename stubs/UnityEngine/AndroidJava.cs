// Stand-in for the Unity engine's Java bridge (AndroidJavaClass, AndroidJavaObject). A Java class
// name resolves to the C# stand-in class of the same full name in stubs/Android/, and fields and
// methods are reached by reflection; a name with no stand-in throws, as a missing Java class does.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected Type type;
        protected object instance;

        protected AndroidJavaObject()
        {
        }

        internal AndroidJavaObject(object instance)
        {
            this.instance = instance;
            type = instance.GetType();
        }

        public void Call(string methodName, params object[] args)
        {
            invoke(instance, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return convert<T>(invoke(instance, methodName, args));
        }

        protected object invoke(object target, string methodName, object[] args)
        {
            BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            // A method is matched by name and argument count only. Java picks an overload by its
            // argument types as well.
            MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
            if (m == null) throw new MissingMethodException(type.FullName, methodName);
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        protected static T convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(value == null ? null : new AndroidJavaObject(value));
            return (T)value;
        }

        public override string ToString()
        {
            return instance == null ? type.FullName : instance.ToString();
        }

        /// <summary>
        /// Does nothing in this stub. Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null) throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            object value = f != null ? f.GetValue(null) : type.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
            return convert<T>(value);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return convert<T>(invoke(null, methodName, args));
        }
    }
}
