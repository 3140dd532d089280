/*
 * Starts socat to link two pseudo-terminals at random temporary paths, waits up to five seconds
 * for both links to appear, and on Dispose stops socat and deletes the links.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace LanraDex.Tests
{
    /// <summary>
    /// Two pseudo-terminals joined by socat: what is written to one is read from the other.
    /// </summary>
    public sealed class PtyPair : IDisposable
    {
        private readonly Process _socat;

        public PtyPair()
        {
            // Eight hex digits of a new Guid keep the link paths of different pairs apart.
            string name = Path.Combine(Path.GetTempPath(), "lanradex-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Near = name + "-near";
            Far = name + "-far";

            var start = new ProcessStartInfo("socat",
                String.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", Near, Far))
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            _socat = Process.Start(start);
            // Standard error is redirected and read asynchronously, with each line discarded.
            _socat.ErrorDataReceived += (s, e) => { };
            _socat.BeginErrorReadLine();

            // Polling every 20 ms for at most 250 rounds gives socat up to five seconds to create
            // both links.
            for (int i = 0; i < 250 && !(File.Exists(Near) && File.Exists(Far)); i++)
                Thread.Sleep(20);
            if (!File.Exists(Near) || !File.Exists(Far))
            {
                Dispose();
                throw new InvalidOperationException("socat made no pseudo-terminals");
            }
        }

        /// <summary>The end the SDK opens.</summary>
        public string Near { get; }

        /// <summary>The end the gateway stand-in opens.</summary>
        public string Far { get; }

        public void Dispose()
        {
            // socat is killed only if it is still running, then given up to two seconds to exit
            // before its links are deleted.
            if (!_socat.HasExited)
            {
                _socat.Kill();
                _socat.WaitForExit(2000);
            }
            _socat.Dispose();
            File.Delete(Near);
            File.Delete(Far);
        }
    }
}
