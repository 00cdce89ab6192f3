/*
 * Gives the tests three ways to drive the programs. Get, Set and Call reach fields and methods by
 * name through reflection. Run starts an installed executable under mono and waits for its exit
 * code. Dialogs answers every extra window that code under test opens. Dialogs uses a Windows
 * Forms timer, which fires inside the message loop of a modal box on the same UI thread, so a
 * handler that shows a message box returns instead of blocking the test. The assembly attribute
 * turns off parallel test runs, so tests that share the registry, the user data folder and
 * Application.OpenForms never run at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CSharpShareCode;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Going9.Tests
{
    /// <summary>
    /// Drives the programs as their user would: private handlers and fields by name, message boxes
    /// and dialogs answered by a timer on the UI thread, programs started from the install folder.
    /// </summary>
    public static class Driver
    {
        /// <summary>
        /// Covers both instance and static members, public and private, so private handlers and
        /// fields can be reached.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            // A Type argument means a static member: the search starts at that type, and the value
            // is read with a null instance.
            Type type = target as Type ?? target.GetType();
            // GetField on a derived type does not return private fields declared on a base class,
            // so each type up the chain is asked in turn; the match nearest the target's own type
            // wins.
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(target is Type ? null : target);
            }
            // Reached only when no type in the chain declares the name.
            throw new MissingFieldException(name);
        }

        public static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            for (; type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any);
                if (field != null) { field.SetValue(target is Type ? null : target, value); return; }
            }
            throw new MissingFieldException(name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            for (; type != null; type = type.BaseType)
            {
                // The lookup is by name only, so Invoke receives args as given and they must fit
                // the one method found.
                MethodInfo method = type.GetMethod(name, Any);
                if (method != null) return method.Invoke(target is Type ? null : target, args);
            }
            throw new MissingMethodException(name);
        }

        /// <summary>Runs a program of the install folder and waits for it; its exit code.</summary>
        public static int Run(string program, string arguments)
        {
            // Only the executable path is quoted. The arguments are appended as they stand, so
            // callers quote their own paths, as the /CopyDeployData call does.
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(Go9.GetGoing9InstallDir(), program + ".exe") + "\" " + arguments);
            startInfo.UseShellExecute = false;
            using (Process process = Process.Start(startInfo))
            {
                // 120000 ms is two minutes. On a timeout the process is killed before the
                // exception, so it does not outlive the test.
                if (!process.WaitForExit(120000)) { process.Kill(); throw new TimeoutException(program + " " + arguments); }
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Path of a name in the per-user data folder that the programs read and write.
        /// </summary>
        public static string UserFile(string name)
        {
            return Path.Combine(Go9.GetAppDataGoing32Dir(), name);
        }
    }

    /// <summary>
    /// While alive, closes every window other than the one under test that the UI thread opens,
    /// pressing the button named Answer where there is one, and keeps what each said.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        /// <summary>
        /// System.Windows.Forms.Timer ticks on the thread that created it, so CloseOthers runs
        /// while that thread sits in a modal dialog's loop.
        /// </summary>
        private readonly Timer m_timer = new Timer();
        private readonly Form m_main;
        public readonly List<string> Seen = new List<string>();
        /// <summary>
        /// Caption of the button to press; a window without such a button is closed instead.
        /// </summary>
        public string Answer = "Yes";

        public Dialogs(Form main)
        {
            m_main = main;
            m_timer.Interval = 100;
            m_timer.Tick += delegate { CloseOthers(); };
            m_timer.Start();
        }

        private void CloseOthers()
        {
            // Copied with ToList because clicking or closing a form changes Application.OpenForms
            // during the loop. With a null main form, every visible form is handled.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != m_main && f.Visible).ToList())
            {
                // A form with a private msgbox_text field is recorded by that message; any other
                // form is recorded by its title.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Seen.Add(text != null ? (string)text.GetValue(form) : form.Text);
                // Searches nested containers depth first and takes the first button whose text
                // equals Answer.
                Button answer = Descendants(form).OfType<Button>().FirstOrDefault(b => b.Text == Answer);
                if (answer != null) answer.PerformClick(); else form.Close();
            }
        }

        private static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child)) yield return grandChild;
            }
        }

        /// <summary>
        /// Stopping the timer ends all answering; windows opened after this stay open.
        /// </summary>
        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
