// Stands in for the Unity player: it holds the first scene's one object, a GameObject with
// GameMgr, and runs the engine stand-in's frame loop, paced at Application.targetFrameRate, until
// Application.Quit() or for the number of frames given on the command line. When the frames run
// out it quits as the player does, so the scripts get OnApplicationQuit.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : -1;

        new GameObject("GameMgr").AddComponent<GameMgr>();

        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        for (int n = 0; !Application.isQuitting; n++)
        {
            if (frames >= 0 && n >= frames)
            {
                Application.Quit();
            }
            Engine.Step();
            next += Engine.FrameStep * 1000.0;
            int wait = (int)(next - clock.Elapsed.TotalMilliseconds);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
        return 0;
    }
}
