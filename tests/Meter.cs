using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The stand-in device of stubs/: a socat pair of pseudo-terminals, one end linked as
    /// /dev/ttyUSB&lt;n&gt;, the other where the test writes what the meter sends.
    /// </summary>
    sealed class Meter : IDisposable
    {
        static int count;
        public readonly string Port, End, Lines;
        readonly Process socat;

        public Meter()
        {
            int n = Process.GetCurrentProcess().Id * 10 + count++;
            Port = "/dev/ttyUSB" + n;
            End = "/tmp/meter" + n;
            Lines = "/tmp/meter" + n + ".lines";
            Environment.SetEnvironmentVariable("TTY_LINES", Lines);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + End) { UseShellExecute = false });
            Assert(() => File.Exists(Port) && File.Exists(End));
        }

        public void Send(string text)
        {
            File.WriteAllText(End, text);
        }

        public void Dispose()
        {
            if (socat.HasExited) return;
            Process.Start(new ProcessStartInfo("kill", socat.Id.ToString()) { UseShellExecute = false }).WaitForExit();
            socat.WaitForExit();
            File.Delete(Lines);
        }

        /// <summary>Pumps the window messages until done or five seconds pass.</summary>
        public static void Assert(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Xunit.Assert.True(done());
        }
    }
}
