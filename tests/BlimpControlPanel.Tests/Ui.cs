/*
 * Gives every test one shared Windows Forms thread and reflection access to private members. A
 * hidden control created on that thread carries each Run, Post and WaitFor call onto it, so forms,
 * controls and dialogs are touched only there. Tests run one at a time because they share this
 * thread, Settings.Default, the vehicle port and static flags.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlimpControlPanel.Tests
{
    /// <summary>
    /// Runs the program's windows on one UI thread with a message loop, as Program does, and
    /// answers their modal dialogs the way a user would.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Its handle belongs to the UI thread, which is what lets Invoke and BeginInvoke route
        /// delegates there.
        /// </summary>
        static readonly Control invoker;

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control control = null;
            // The control needs a handle before the test thread uses it, hence CreateControl and
            // the wait on the event. Application.Run with no form keeps the loop going for the
            // whole run, and the background flag lets the process exit anyway. STA is what Windows
            // Forms dialogs require.
            Thread thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            invoker = control;
        }

        /// <summary>
        /// Invoke blocks until the delegate returns on the UI thread and passes its exceptions back
        /// to the caller.
        /// </summary>
        public static T Run<T>(Func<T> function) { return (T)invoker.Invoke(function); }
        public static void Run(Action action) { invoker.Invoke(action); }
        /// <summary>For clicks that open a modal dialog: the UI thread stays in its loop.</summary>
        public static IAsyncResult Post(Action action) { return invoker.BeginInvoke(action); }

        /// <summary>
        /// Checks the condition on the UI thread every 50 ms. After the limit, 15 s by default, the
        /// assertion fails with the given description.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int milliseconds = 15000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!Run(condition))
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out waiting for " + what);
                Thread.Sleep(50);
            }
        }

        public static Form WaitForDialog(string title)
        {
            Form dialog = null;
            // When more than one open form has that title, the newest one is chosen.
            WaitFor(() => (dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == title)) != null, "dialog " + title);
            return dialog;
        }

        public static void Click(Form dialog, string buttonText)
        {
            // Posted because the click may close a modal dialog or open another. The & of a
            // mnemonic is removed before matching.
            Post(() => dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText).PerformClick());
        }

        /// <summary>Types a file name into mono's file dialog and presses its Save or Open button.</summary>
        public static void AnswerFileDialog(string title, string path, string button)
        {
            Form dialog = WaitForDialog(title);
            // The exact type check skips derived combo boxes, leaving the editable file name box.
            Run(() => dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path);
            Click(dialog, button);
        }

        public static T Field<T>(object owner, string name)
        {
            // Only fields declared on the runtime type itself are found. A wrong name returns null
            // and ends in a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Call(object owner, string method, params object[] arguments)
        {
            // An exception thrown by the called method reaches the test wrapped in a
            // TargetInvocationException.
            Run(() => owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments));
        }

        public static controlPanelForm StartForm()
        {
            return Run(() => { controlPanelForm form = new controlPanelForm(); form.Show(); return form; });
        }

        public static string Value(controlPanelForm form, string parameterControl)
        {
            return Run(() => Field<ParameterControl>(form, parameterControl).ParameterValue);
        }

        public static string TempFile(string extension)
        {
            // Only builds a unique name; no file is created.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        public static string RepositoryFile(string relativePath)
        {
            DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs from the test output folder to the folder holding the solution file. Reaching
            // the root without finding it ends in a NullReferenceException.
            while (!File.Exists(Path.Combine(directory.FullName, "BlimpControlPanel.slnx")))
                directory = directory.Parent;
            return Path.Combine(directory.FullName, relativePath);
        }
    }
}
