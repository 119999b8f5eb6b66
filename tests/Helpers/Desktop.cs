using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Tests
{
    /// <summary>Starts the suite's programs under Mono as a user does, and works their windows with xdotool (Xvfb's display).</summary>
    static class Desktop
    {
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
            var process = Process.Start(info);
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

        /// <summary>The last shown window titled so, at least minWidth wide (a message box is narrower than a main window).</summary>
        public static string WaitForWindow(string title, Process owner, int seconds = 30, int minWidth = 0)
        {
            var until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until && !owner.HasExited)
            {
                var found = Windows(title).Where(w => Width(w) >= minWidth).ToArray();
                if (found.Length > 0)
                    return found.Last();
                Thread.Sleep(300);
            }
            throw new TimeoutException("no window titled " + title + (owner.HasExited ? ": the program ended, " + owner.StandardError.ReadToEnd() : ""));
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

        public static bool WaitForExit(Process process, int seconds = 30)
        {
            return process.WaitForExit(seconds * 1000);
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
