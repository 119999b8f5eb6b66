using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Tests
{
    /// <summary>Starts the suite's programs under Mono as a user does, and works their windows with xdotool (Xvfb's display).</summary>
    static class Desktop
    {
        // The windows already shown when a program started: none of them is the program's.
        static readonly System.Collections.Concurrent.ConcurrentDictionary<int, string[]> shownBefore = new System.Collections.Concurrent.ConcurrentDictionary<int, string[]>();

        public static Process StartProgram(string folder, string exe, string arguments = "")
        {
            var info = new ProcessStartInfo("mono", exe + " " + arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            string[] before = Windows(".*");
            var process = Process.Start(info);
            shownBefore[process.Id] = before;
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            return process;
        }

        /// <summary>The ids of the shown windows titled exactly so.</summary>
        public static string[] Windows(string title)
        {
            return Xdotool("search --onlyvisible --name \"^" + title + "$\"")
                .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>The last shown window titled so, from minWidth to maxWidth wide (a message box is narrower than a main window).</summary>
        public static string WaitForWindow(string title, Process owner, int seconds = 30, int minWidth = 0, int maxWidth = int.MaxValue)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until && !owner.HasExited)
            {
                // A window whose width can't be read (0) is already gone.
                var found = Windows(title).Except(shownBefore[owner.Id]).Select(w => new { w, width = Width(w) })
                    .Where(f => f.width > 0 && f.width >= minWidth && f.width <= maxWidth).Select(f => f.w).ToArray();
                if (found.Length > 0)
                    return found.Last();
                Thread.Sleep(300);
            }
            throw new TimeoutException("no window titled " + title + (owner.HasExited ? ": the program ended, " + owner.StandardError.ReadToEnd() : ""));
        }

        /// <summary>The shown top-level windows, from the bottom of the stack to its top.</summary>
        public static string[] Stacking()
        {
            return Xdotool("search --maxdepth 1 --onlyvisible --name \".*\"").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static int Width(string window)
        {
            string width = Xdotool("getwindowgeometry --shell " + window).Split('\n').FirstOrDefault(l => l.StartsWith("WIDTH="));
            return width == null ? 0 : int.Parse(width.Substring(6));
        }

        /// <summary>Gives the window the keyboard and presses the key there.</summary>
        public static void PressKey(string window, string key)
        {
            Xdotool("windowfocus --sync " + window + " key " + key);
        }

        /// <summary>Presses the key in a message box until the box is gone: a key pressed while it is still coming up is lost.</summary>
        public static void Dismiss(string window, string key)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (Windows(".*").Contains(window) && DateTime.Now < until)
            {
                PressKey(window, key);
                Thread.Sleep(500);
            }
        }

        /// <summary>Waits for the program's end and for its windows to be gone from the display.</summary>
        public static bool WaitForExit(Process process, int seconds = 30)
        {
            bool ended = process.WaitForExit(seconds * 1000);
            Thread.Sleep(500);
            return ended;
        }

        public static void Kill(Process process)
        {
            process.Kill();
            WaitForExit(process);
        }

        static string Xdotool(string arguments)
        {
            var info = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
