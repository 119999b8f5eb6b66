using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EASCORING;
using Xunit;

namespace Tests
{
    /// <summary>The scoring program's main window in this process, worked through its own members and handlers.</summary>
    static class MainWindow
    {
        public static MainForm Open()
        {
            var form = new MainForm();
            Assert.True(form.IsCreated);
            form.Show();
            return form;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Call(MainForm form, string handler, params object[] args)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        /// <summary>Drops the file on the window, then waits while it is scored.</summary>
        public static void Drop(MainForm form, string file)
        {
            Call(form, "FileDragDrop", form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            WaitWhileChecking(form);
        }

        public static void WaitWhileChecking(MainForm form)
        {
            var until = DateTime.Now.AddSeconds(60);
            while (form.IsChecking && DateTime.Now < until)
                Application.DoEvents();
            Assert.False(form.IsChecking, "the scoring did not end");
        }

        /// <summary>
        /// Runs a step on each tick of a timer while a modal window is open, until the step says it is done.
        /// Returns the timer, to be started before the modal window opens.
        /// </summary>
        public static Timer Every(Func<bool> step)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) => { if (step()) timer.Stop(); };
            timer.Start();
            return timer;
        }

        /// <summary>Closes the next message box, handing back its caption.</summary>
        public static Func<string> CloseMessageBox()
        {
            string caption = null;
            Every(() =>
            {
                Form box = OpenMessageBox();
                if (box == null) return false;
                caption = box.Text;
                box.Close();
                return true;
            });
            return () => caption;
        }

        /// <summary>The open message box, if any (its caption is its Text).</summary>
        public static Form OpenMessageBox()
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
        }
    }
}

namespace Tests
{
    /// <summary>The tests that open the scoring program's windows, all titled #1082, run one at a time.</summary>
    [CollectionDefinition(Windows, DisableParallelization = true)]
    public class ScoringProgram
    {
        public const string Windows = "the scoring program's windows";
    }
}
