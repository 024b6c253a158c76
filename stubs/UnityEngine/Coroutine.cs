// Stand-in of the Unity engine, written for this game: coroutines and the things they can wait for.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running operation (a scene load, an authorization request) that a coroutine can wait for.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, EndOfFrame }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal bool m_Done;
        Phase m_Phase;
        int m_YieldFrame;
        float m_ResumeAt;
        Coroutine m_WaitCoroutine;
        AsyncOperation m_WaitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        internal void Stop() { m_Done = true; }

        /// <summary>True when the coroutine may go on in this phase of the frame.</summary>
        internal bool IsDue(Phase phase)
        {
            if (m_Done || phase != m_Phase) return false;
            if (m_Owner == null) { m_Done = true; return false; }
            if (m_WaitCoroutine != null) return m_WaitCoroutine.m_Done;
            if (m_WaitOperation != null) return m_WaitOperation.isDone;
            if (phase == Phase.Update) return Time.s_FrameCount > m_YieldFrame && Time.time >= m_ResumeAt;
            return true;
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        internal void Step()
        {
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || m_Done)
            {
                m_Done = true;
                return;
            }
            var current = m_Routine.Current;
            m_Phase = Phase.Update;
            m_YieldFrame = Time.s_FrameCount;
            m_ResumeAt = 0f;
            m_WaitCoroutine = null;
            m_WaitOperation = null;
            if (current is WaitForSeconds) m_ResumeAt = Time.time + ((WaitForSeconds)current).m_Seconds;
            else if (current is WaitForEndOfFrame) m_Phase = Phase.EndOfFrame;
            else if (current is Coroutine) m_WaitCoroutine = (Coroutine)current;
            else if (current is AsyncOperation) m_WaitOperation = (AsyncOperation)current;
            else if (current is IEnumerator)
                m_WaitCoroutine = m_Owner.StartCoroutine((IEnumerator)current) ?? new Coroutine(null, null) { m_Done = true };
        }
    }
}
