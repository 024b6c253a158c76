// Stand-in of the Unity engine, written for this game: MonoBehaviour, the base of the game's
// scripts, with its life cycle methods found by name, Invoke timers and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;

        internal override void Awaken() { Messages.Call(this, "Awake"); }

        internal override void RaiseDestroy()
        {
            StopAllCoroutines();
            if (m_Awoken) Messages.Call(this, "OnDestroy");
        }

        internal override void OnLiveChanged(bool live)
        {
            if (!live && (m_Dying || !gameObject.activeInHierarchy)) StopAllCoroutines();
            Messages.Call(this, live ? "OnEnable" : "OnDisable");
        }

        /// <summary>Start, called before the first Update; an IEnumerator Start runs as a coroutine.</summary>
        internal void RunStart()
        {
            m_Started = true;
            var start = Messages.Find(GetType(), "Start");
            if (start == null) return;
            var result = Messages.Invoke(this, start, null);
            var routine = result as IEnumerator;
            if (routine != null) StartCoroutine(routine);
        }


        // ---- Invoke ----

        internal class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Rate;      // negative for a single call
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.s_Invokes.Add(new InvokeEntry { Owner = this, Method = methodName, Due = Time.time + time, Rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.s_Invokes.Add(new InvokeEntry { Owner = this, Method = methodName, Due = Time.time + time, Rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.s_Invokes.RemoveAll(e => e.Owner == (object)this && e.Method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return EngineLoop.s_Invokes.Any(e => e.Owner == (object)this && e.Method == methodName);
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(string methodName)
        {
            var method = Messages.Find(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)Messages.Invoke(this, method, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineLoop.s_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>
        /// This stub only has the IEnumerator form; Unity's StopCoroutine can also take a Coroutine
        /// or a method name.
        /// </summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineLoop.s_Coroutines) if (c.m_Owner == (object)this && c.m_Routine == routine) c.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (var c in EngineLoop.s_Coroutines) if (c.m_Owner == (object)this) c.Stop();
        }
    }

    /// <summary>Calls a script's methods by name, as Unity's messages do: public or not, declared here or in a base class.</summary>
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t.Namespace != "UnityEngine" && found == null; t = t.BaseType)
                found = t.GetMethods(flags).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                         .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            s_Cache[key] = found;
            return found;
        }

        /// <summary>Calls the method if the component has it; true when it was found.</summary>
        internal static bool Call(Component target, string name, object value = null)
        {
            var method = Find(target.GetType(), name);
            if (method == null) return false;
            Invoke(target, method, value);
            return true;
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        internal static object Invoke(object target, MethodInfo method, object value)
        {
            var parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                var type = parameters[0].ParameterType;
                args = new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }
    }
}
