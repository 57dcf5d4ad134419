// The start: loads the scene and runs frames in real time until the game quits or standard input
// ends. Each line typed is played as presses of Space (see Game.Type); what changes on the screen
// goes to standard output, a few times a second; the game's logs go to standard error.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
new Thread(() =>
{
    string line;
    while ((line = Console.ReadLine()) != null)
        lines.Enqueue(line);
    lines.Enqueue(null);
}) { IsBackground = true }.Start();

Game game = Game.Load();
Stopwatch clock = Stopwatch.StartNew();
List<string> shown = new List<string>();
double last = 0, shownAt = -1;
bool inputEnded = false, running = true;
while (running && !(inputEnded && !game.Typing))
{
    while (lines.TryDequeue(out string line))
    {
        if (line == null)
            inputEnded = true;
        else
            game.Type(line);
    }
    double now = clock.Elapsed.TotalSeconds;
    running = game.Frame((float)(now - last));
    last = now;
    if (now - shownAt >= 0.3 || !running)
    {
        shownAt = now;
        List<string> screen = game.Screen();
        for (int i = 0; i < screen.Count; i++)
            if (i >= shown.Count || screen[i] != shown[i])
                Console.WriteLine(screen[i]);
        shown = screen;
    }
    Thread.Sleep(10);
}
