// Replaces DOTween's tween manager (internal to DOTween): keeps the tweens that play on their own
// and runs them on once a frame, on the engine stand-in's Engine.TweenUpdate, by Time.deltaTime
// (Time.unscaledDeltaTime for tweens that ignore the time scale). As DOTween does, it keeps a
// "[DOTween]" GameObject; when that object is gone (the engine was reset, which drops every object)
// the old tweens are dropped and a new one is made; Update stays subscribed to TweenUpdate once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();
        static GameObject s_Holder;

        internal static void Add(Tween t)
        {
            if (s_Holder == null)
            {
                s_Tweens.Clear();
                s_Holder = new GameObject("[DOTween]");
                Engine.TweenUpdate -= Update;
                Engine.TweenUpdate += Update;
            }
            s_Tweens.Add(t);
        }

        static void Update()
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.isKilled || t.isSequenced || !t.isPlaying) continue;
                try
                {
                    t.Advance(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            s_Tweens.RemoveAll(t => t.isKilled || t.isSequenced);
        }
    }
}
