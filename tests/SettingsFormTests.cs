/*
 * Exercises each tab of the settings dialog through its controls and checks the caller's lists
 * directly, since the tests expect the dialog to edit those list objects in place. Each test opens
 * a fresh form over fresh lists and counts save-callback calls in _saves. The reorder traces show
 * that moves which change the order each raise that count, while the adds and edits before them
 * and moves past either end do not. Other tests check refused input, the persisted width setting
 * and the OK button.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SDWorkFrame.Properties;
using Xunit;

namespace SDWorkFrame.Tests
{
    public class SettingsFormTests
    {
        private readonly List<ReplaceButtonConfig> _replaces = new List<ReplaceButtonConfig>
        {
            new ReplaceButtonConfig("赤", "red", "blue", Color.Red.ToArgb()),
            new ReplaceButtonConfig("猫", "cat", "dog"),
        };
        private readonly List<TimerPresetConfig> _timers = new List<TimerPresetConfig>
        {
            new TimerPresetConfig("1:00", 60),
            new TimerPresetConfig("5:00", 300),
        };
        private readonly List<LauncherConfig> _launchers = new List<LauncherConfig>
        {
            new LauncherConfig("メモ帳", "notepad.exe"),
            new LauncherConfig("電卓", "calc.exe", "calc.ico"),
        };
        /// <summary>
        /// Counts calls to the save callback; it starts at zero because xUnit builds a new instance
        /// per test.
        /// </summary>
        private int _saves;

        /// <summary>
        /// Shows the form modelessly so the test can keep driving its controls; ShowDialog would
        /// block until the form closed.
        /// </summary>
        private SettingsForm Open()
        {
            var form = new SettingsForm(_replaces, _timers, _launchers);
            form.SaveConfigsFromSettings = () => _saves++;
            form.Show();
            return form;
        }

        [Fact]
        public void TimerTab_AddUpdateReorderDelete()
        {
            using (var form = Open())
            {
                var tab = Ui.OpenTab(form, "タイマープリセット");
                var list = Ui.All<ListBox>(tab).Single();
                var label = Ui.All<TextBox>(tab).Single();
                var nud = Ui.All<NumericUpDown>(tab);

                // The spinners are read as minutes then seconds: 2 and 30 give 2 × 60 + 30 = 150
                // seconds, and the label is expected back trimmed.
                label.Text = " 2:30 "; nud[0].Value = 2; nud[1].Value = 30;
                Ui.Click(tab, "追加");
                Assert.Equal(new[] { "1:00", "5:00", "2:30" }, _timers.Select(t => t.Label));
                Assert.Equal(150, _timers[2].TotalSecs);
                Assert.Equal("2:30  (2:30)", list.Items[2].ToString());

                list.SelectedIndex = 2;
                Assert.Equal(30, nud[1].Value);
                label.Text = "10秒"; nud[0].Value = 0; nud[1].Value = 10;
                Ui.Click(tab, "更新");
                Assert.Equal("10秒", _timers[2].Label);
                Assert.Equal(10, _timers[2].TotalSecs);

                // Trace from [1:00, 5:00, 10秒] with the last row selected: the first ▲ gives
                // [1:00, 10秒, 5:00], the second [10秒, 1:00, 5:00], and the third is at the top and
                // changes nothing, so only two saves are counted; the selection follows the moved
                // item, which the later ▼ and delete rely on.
                list.SelectedIndex = 2;
                Ui.Click(tab, "▲");
                Ui.Click(tab, "▲");
                Ui.Click(tab, "▲");
                Assert.Equal(new[] { "10秒", "1:00", "5:00" }, _timers.Select(t => t.Label));
                Assert.Equal(2, _saves);
                Ui.Click(tab, "▼");
                Assert.Equal(new[] { "1:00", "10秒", "5:00" }, _timers.Select(t => t.Label));
                Assert.Equal(3, _saves);

                Ui.Click(tab, "削除");
                Assert.Equal(new[] { "1:00", "5:00" }, _timers.Select(t => t.Label));
            }
        }

        [Fact]
        public void TimerTab_RefusesZeroTime()
        {
            using (var form = Open())
            {
                var tab = Ui.OpenTab(form, "タイマープリセット");
                var nud = Ui.All<NumericUpDown>(tab);
                Ui.All<TextBox>(tab).Single().Text = "ゼロ";
                // Zero minutes and zero seconds give a zero-second preset, which must raise a
                // message and leave the list at two.
                nud[0].Value = 0; nud[1].Value = 0;
                Assert.True(Ui.ShowsMessageBox(() => Ui.Click(tab, "追加")));
                Assert.Equal(2, _timers.Count);
            }
        }

        [Fact]
        public void ReplaceTab_AddUpdateReorderDelete()
        {
            using (var form = Open())
            {
                var tab = Ui.OpenTab(form, "置換ボタン");
                var list = Ui.All<ListBox>(tab).Single();
                var boxes = Ui.All<TextBox>(tab);

                boxes[0].Text = " 犬 "; boxes[1].Text = " dog "; boxes[2].Text = " puppy ";
                Ui.Click(tab, "追加");
                Assert.Equal("犬  (dog → puppy)", _replaces[2].ToString());
                Assert.Equal(Color.Empty, _replaces[2].ButtonBackColor);

                // The colour cleared with なし is removed on update.
                list.SelectedIndex = 0;
                // Selecting the first row copies its values into the boxes, so the second box
                // shows red.
                Assert.Equal("red", boxes[1].Text);
                boxes[2].Text = "green";
                Ui.Click(tab, "なし");
                Ui.Click(tab, "更新");
                Assert.Equal("赤  (red → green)", _replaces[0].ToString());
                Assert.Equal(0, _replaces[0].BackColorArgb);

                // Trace from [赤, 猫, 犬] with 赤 selected: two ▼ give [猫, 赤, 犬] then [猫, 犬, 赤] with
                // two saves, the third ▼ is at the bottom and counts none, and ▲ then gives [猫, 赤,
                // 犬] as the third save.
                list.SelectedIndex = 0;
                Ui.Click(tab, "▼");
                Ui.Click(tab, "▼");
                Ui.Click(tab, "▼");
                Assert.Equal(new[] { "猫", "犬", "赤" }, _replaces.Select(r => r.Label));
                Assert.Equal(2, _saves);
                Ui.Click(tab, "▲");
                Assert.Equal(new[] { "猫", "赤", "犬" }, _replaces.Select(r => r.Label));
                Assert.Equal(3, _saves);

                Ui.Click(tab, "削除");
                Assert.Equal(new[] { "猫", "犬" }, _replaces.Select(r => r.Label));
            }
        }

        [Fact]
        public void ReplaceTab_RefusesMissingFrom()
        {
            using (var form = Open())
            {
                var tab = Ui.OpenTab(form, "置換ボタン");
                var boxes = Ui.All<TextBox>(tab);
                // A whitespace-only second box counts as empty, so the add is refused and the list
                // keeps two entries.
                boxes[0].Text = "空"; boxes[1].Text = " "; boxes[2].Text = "x";
                Assert.True(Ui.ShowsMessageBox(() => Ui.Click(tab, "追加")));
                Assert.Equal(2, _replaces.Count);
            }
        }

        [Fact]
        public void ReplaceTab_WidthSpinnerSavesSetting()
        {
            // The setting persists between runs, so the original value is restored and saved in
            // finally even when an assert fails.
            int before = Settings.Default.ReplaceButtonWidth;
            try
            {
                using (var form = Open())
                {
                    var tab = Ui.OpenTab(form, "置換ボタン");
                    var nud = Ui.All<NumericUpDown>(tab).Single();
                    Assert.Equal(before, nud.Value);
                    nud.Value = before == 200 ? 201 : 200;
                    // Reload rereads the stored settings, so the assert passes only if the spinner
                    // change was saved, not just set in memory.
                    Settings.Default.Reload();
                    Assert.Equal((int)nud.Value, Settings.Default.ReplaceButtonWidth);
                }
            }
            finally
            {
                Settings.Default.ReplaceButtonWidth = before;
                Settings.Default.Save();
            }
        }

        [Fact]
        public void LauncherTab_AddUpdateReorderDelete()
        {
            using (var form = Open())
            {
                var tab = Ui.OpenTab(form, "ランチャー");
                var list = Ui.All<ListBox>(tab).Single();
                var boxes = Ui.All<TextBox>(tab);

                // The program path is expected back trimmed; the icon path is stored as typed.
                boxes[0].Text = "画像"; boxes[1].Text = " paint.exe "; boxes[2].Text = "paint.ico";
                Ui.Click(tab, "追加");
                Assert.Equal("paint.exe", _launchers[2].ExePath);
                Assert.Equal("paint.ico", _launchers[2].IconPath);

                list.SelectedIndex = 1;
                Assert.Equal("calc.ico", boxes[2].Text);
                boxes[0].Text = "計算"; boxes[2].Text = "";
                Ui.Click(tab, "更新");
                Assert.Equal("計算  (calc.exe)", _launchers[1].ToString());
                Assert.Equal("", _launchers[1].IconPath);

                // Trace from [メモ帳, 計算, 画像]: ▲ on 画像 gives [メモ帳, 画像, 計算] as the first save, ▼
                // restores the order as the second, and the next ▼ is at the bottom so the count
                // stays 2.
                list.SelectedIndex = 2;
                Ui.Click(tab, "▲");
                Assert.Equal(new[] { "メモ帳", "画像", "計算" }, _launchers.Select(l => l.Label));
                Ui.Click(tab, "▼");
                Ui.Click(tab, "▼");
                Assert.Equal(new[] { "メモ帳", "計算", "画像" }, _launchers.Select(l => l.Label));
                Assert.Equal(2, _saves);

                Ui.Click(tab, "削除");
                Assert.Equal(new[] { "メモ帳", "計算" }, _launchers.Select(l => l.Label));
            }
        }

        [Fact]
        public void LauncherTab_RefusesMissingProgram()
        {
            using (var form = Open())
            {
                var tab = Ui.OpenTab(form, "ランチャー");
                Ui.All<TextBox>(tab)[0].Text = "空";
                Assert.True(Ui.ShowsMessageBox(() => Ui.Click(tab, "追加")));
                Assert.Equal(2, _launchers.Count);
            }
        }

        [Fact]
        public void OkButton_IsOnTopAndClosesWithOk()
        {
            // ShowDialog blocks in its own message loop, so a timer ticking inside that loop does
            // the checks and the click.
            using (var form = new SettingsForm(_replaces, _timers, _launchers))
            using (var timer = new Timer { Interval = 50 })
            {
                var ok = form.Controls.OfType<Button>().Single(b => b.Text == "OK");
                Control atCentre = null;
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    // GetChildAtPoint returns the topmost child at OK's centre, so it is the OK
                    // button only if no other control, such as the tab control, covers it.
                    atCentre = form.GetChildAtPoint(new Point(ok.Left + ok.Width / 2, ok.Top + ok.Height / 2));
                    ok.PerformClick();
                    // Closes the form if the click did not, so ShowDialog returns and the test
                    // fails on its assert instead of hanging.
                    if (form.Visible) form.Close();
                };
                timer.Start();
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Same(ok, atCentre);
            }
        }
    }
}
