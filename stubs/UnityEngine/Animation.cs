// Stand-in for Unity's UnityEngine.Animation and AnimationState: holds the clip states the game
// sets; the clips themselves live in the scene assets, which are not here, so playing moves
// nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!m_States.TryGetValue(name, out s))
                    m_States[name] = s = new AnimationState();
                return s;
            }
        }

        public void Play()
        {
        }

        public void Play(string animation)
        {
        }

        public void Stop()
        {
        }
    }

    public class AnimationState
    {
        public float time { get; set; }
    }
}
