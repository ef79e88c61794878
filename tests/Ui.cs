using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Forms share one UI thread's state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SDWorkFrame.Tests
{
    /// <summary>
    /// Finds a dialog's controls as a user sees them: by tab, caption and order.
    /// </summary>
    internal static class Ui
    {
        public static TabPage OpenTab(Form form, string text)
        {
            var tabs = form.Controls.OfType<TabControl>().Single();
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == text);
            return tabs.SelectedTab;
        }

        public static T[] All<T>(Control parent) where T : Control => parent.Controls.OfType<T>().ToArray();

        public static void Click(Control parent, string text) =>
            parent.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();

        /// <summary>
        /// Runs the action and closes the modal MessageBox it opens; false if none opened.
        /// </summary>
        public static bool ShowsMessageBox(Action action)
        {
            bool shown = false;
            var before = Application.OpenForms.Cast<Form>().ToArray();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Modal);
                    if (box == null) return;
                    shown = true;
                    box.Close();
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
