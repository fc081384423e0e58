using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RenroZa.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: clicks run the controls' own handlers, and
    /// a modal dialog is answered from a timer that runs inside its message loop.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static void Click(object control)
        {
            Call(control, "OnClick", EventArgs.Empty);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(owner, args);
        }

        /// <summary>
        /// Answers the next dialog of type T that opens, then closes it with its DialogResult.
        /// </summary>
        public static void AnswerNext<T>(Action<T> answer) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                timer.Stop();
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        /// <summary>
        /// Pumps the window's events until the condition holds; fails after a generous bound, so
        /// a busy machine only makes it slower.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int seconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "waited " + seconds + " s for " + what);
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public static void SetText(Form dialog, string control, string text)
        {
            dialog.Controls.Find(control, true).Single().Text = text;
        }
    }
}
