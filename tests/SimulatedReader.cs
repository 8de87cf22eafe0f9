/*
 * Runs Reader.exe under mono behind a socat pseudo-terminal linked at port, capturing its stderr
 * in a temp file that Log rereads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

/// <summary>Runs the reader stand-in behind a pseudo-terminal COMn in the working directory.</summary>
sealed class SimulatedReader : IDisposable
{
    public const string TAG = "--tag 0100000041C10000 0061234555BDE20B0C336123399F95BE 11223344";
    readonly Process socat;
    readonly string log = Path.GetTempFileName();

    public SimulatedReader(string port, string options)
    {
        string reader = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reader.exe");
        // exec makes the process id socat's own, which Dispose kills; Trim handles empty options.
        socat = Process.Start("bash", "-c \"exec socat PTY,link=" + port + ",raw,echo=0 'EXEC:mono " + (reader + " " + options).Trim() + "' 2>" + log + "\"");
        // Polls for up to about ten seconds for "ready", then continues either way.
        for (int i = 0; i < 100 && !Log.Contains("ready"); i++)
            Thread.Sleep(100);
    }

    public string Log
    {
        get { return File.ReadAllText(log); }
    }

    public void Dispose()
    {
        Process.Start("kill", socat.Id.ToString()).WaitForExit();
        socat.WaitForExit();
    }
}
