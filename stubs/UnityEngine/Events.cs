// Stand-in for the Unity engine: UnityEngine.Events (UnityAction delegates and UnityEvent with runtime listeners).
using System;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    // A listener wired in a prefab (the inspector's list): a method of an object, by name; kept by copies.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        internal void Invoke(object[] args)
        {
            if (!target) return;
            var m = target.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .Where(x => x.Name == methodName).OrderByDescending(x => x.GetParameters().Length == args.Length).First();
            m.Invoke(target, m.GetParameters().Length == args.Length ? args : new object[0]);
        }
    }

    // Listeners added at run time are not serialized in Unity, so a copy made by Instantiate starts with none.
    [Serializable]
    public abstract class UnityEventBase : ICloneable
    {
        internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        internal void AddPersistentCall(Object target, string methodName) => m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        protected void InvokePersistent(params object[] args) { foreach (var c in m_PersistentCalls.ToArray()) c.Invoke(args); }
        List<Delegate> listeners = new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) listeners.Add(d); }
        protected void Remove(Delegate d) { if (d != null) listeners.Remove(d); }
        public void RemoveAllListeners() => listeners.Clear();
        public int listenerCount => listeners.Count;
        // A snapshot, so listeners may add or remove listeners while being called.
        protected Delegate[] Snapshot() => listeners.ToArray();
        public object Clone()
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = new List<Delegate>();
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { InvokePersistent(); foreach (UnityAction d in Snapshot()) d(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 a0) { InvokePersistent(a0); foreach (UnityAction<T0> d in Snapshot()) d(a0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        /// <summary>
        /// Unity also runs persistent calls here, but in this stub the two-, three- and
        /// four-argument events call only the listeners added at run time.
        /// </summary>
        public void Invoke(T0 a0, T1 a1) { foreach (UnityAction<T0, T1> d in Snapshot()) d(a0, a1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 a0, T1 a1, T2 a2) { foreach (UnityAction<T0, T1, T2> d in Snapshot()) d(a0, a1, a2); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => Remove(call);
        public void Invoke(T0 a0, T1 a1, T2 a2, T3 a3) { foreach (UnityAction<T0, T1, T2, T3> d in Snapshot()) d(a0, a1, a2, a3); }
    }
}
