using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Check;
using Access = Microsoft.Office.Interop.Access;

namespace AccessCM2007
{
    /// <summary>The Access check module: exams from directories and packages, scored in Access.</summary>
    public class AccessCM : CheckModule
    {
        private const int MinimumVersion = 12;   // Access 2007

        /// <summary>How long RunBlockOnThread waits for Access.</summary>
        public static readonly TimeSpan RunTimeout = TimeSpan.FromSeconds(5);

        private readonly Access.Application access;

        public AccessCM()
        {
            try
            {
                access = new Access.Application();
            }
            catch (Exception e)
            {
                throw new ProgramNotInstalledException(e);
            }
            if (double.Parse(access.Version, CultureInfo.InvariantCulture) < MinimumVersion)
                throw new InvalidVersionException();
        }

        /// <summary>The version of the Access found.</summary>
        public string Version
        {
            get { return access.Version; }
        }

        /// <summary>Opens a database in Access for the user.</summary>
        public void OpenFile(string filename)
        {
            access.CloseCurrentDatabase();
            access.Visible = true;
            access.OpenCurrentDatabase(filename);
        }

        /// <summary>
        /// Opens the exam database exported from the source at index in Access; dataAccess is that Access.
        /// Returns its place among Access's open databases (Access holds one).
        /// </summary>
        public int OpenDocument(string filename, int index, out object dataAccess)
        {
            OpenFile(filename);
            dataAccess = access;
            return 1;
        }

        protected override Exception InChecking(Exception inner)
        {
            return new InCheckingException(inner);
        }

        protected override CheckSession Open(string sourceFile, string targetFile)
        {
            var source = new ACMFile(sourceFile);
            try
            {
                return new AccessSession(source, new ACMFile(targetFile));
            }
            catch
            {
                source.Dispose();
                throw;
            }
        }

        private class AccessSession : CheckSession
        {
            private readonly ACMFile source, target;

            public AccessSession(ACMFile source, ACMFile target)
            {
                this.source = source;
                this.target = target;
            }

            public override bool Run(string function, string[] args, out string comment)
            {
                return CreateCheckObject<CheckObject.ICheckObject>(function).Check(source, target, args, out comment);
            }

            public override void Dispose()
            {
                source.Dispose();
                target.Dispose();
            }
        }

        /// <summary>Runs the action on a thread of its own; true on an exception or a time-out, with the reason in err.</summary>
        public static bool RunBlockOnThread(Access.Application app, out string err, Action action)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { failure = e; }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(RunTimeout))
            {
                err = "Access가 응답하지 않아 실행을 멈췄습니다.";
                return true;
            }
            err = failure == null ? string.Empty : failure.Message;
            return failure != null;
        }

        /// <summary>An event property's text that is an expression ("=..."), not an event procedure.</summary>
        public static bool IsNotEventProcedure(string callee)
        {
            return callee.TrimStart().StartsWith("=");
        }

        /// <summary>Runs an event: an expression, or a procedure of the module with its arguments ("name(0)"). True on failure.</summary>
        public static bool RunEvent(Access.Application app, Access.Module module, string callee, out string err)
        {
            return RunBlockOnThread(app, out err, () =>
            {
                if (IsNotEventProcedure(callee))
                {
                    app.Eval(callee.TrimStart().Substring(1));
                    return;
                }
                Match call = Regex.Match(callee, @"^\s*([\w.]+)\s*(?:\((.*)\))?\s*$");
                object[] args = call.Groups[2].Success && call.Groups[2].Value.Length > 0 ? call.Groups[2].Value.Split(',') : new object[0];
                app.Run(module == null ? call.Groups[1].Value : module.Name + "." + call.Groups[1].Value, args);
            });
        }

        /// <summary>Runs the event with the procedure's lines changed by the regex, then puts the lines back. True on failure.</summary>
        public static bool RunEventWithCodeChange(Access.Application app, Access.Module module, string callee, Regex regex, string replacement, out string err)
        {
            var original = new Dictionary<int, string>();
            if (module != null)
            {
                string name = Regex.Match(callee, @"^\s*[\w.]*?(\w+)\s*(\(|$)").Groups[1].Value;
                var start = new Regex(@"^\s*(Public\s+|Private\s+)?(Sub|Function)\s+" + Regex.Escape(name) + @"\s*\(", RegexOptions.IgnoreCase);
                int line = Enumerable.Range(1, module.CountOfLines).FirstOrDefault(l => start.IsMatch(module.get_Lines(l, 1)));
                for (; line > 0 && line <= module.CountOfLines; line++)
                {
                    string text = module.get_Lines(line, 1), changed = regex.Replace(text, replacement);
                    if (changed != text)
                    {
                        original[line] = text;
                        module.ReplaceLine(line, changed);
                    }
                    if (Regex.IsMatch(text, @"^\s*End\s+(Sub|Function)", RegexOptions.IgnoreCase))
                        break;
                }
            }
            try
            {
                return RunEvent(app, module, callee, out err);
            }
            finally
            {
                foreach (KeyValuePair<int, string> line in original)
                    module.ReplaceLine(line.Key, line.Value);
            }
        }
    }
}
