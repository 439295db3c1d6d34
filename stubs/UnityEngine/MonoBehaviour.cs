// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of the game's scripts. The frame
// loop (Engine) calls their messages; coroutines run on them.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_OnEnableCalled;
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            Engine.s_Coroutines.Add(co);
            co.Advance();
            return co;
        }
    }
}
