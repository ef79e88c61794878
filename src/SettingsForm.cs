/*
 * Provides a modal settings dialog that edits three lists handed in by the caller, one tab each:
 * text-replacement buttons, timer presets and program launchers. Each tab follows the same
 * pattern. A list box mirrors its list, and selecting an entry copies it into the input fields.
 * Add, Update and Delete then write the fields back into the list and rebuild the list box. Edits
 * change the caller's list objects directly, so nothing is copied back on close. Reordering with
 * the arrow buttons also calls the SaveConfigsFromSettings callback, and the replace-button width
 * is written to application settings as it changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SDWorkFrame.Properties;

namespace SDWorkFrame
{
    public class SettingsForm : Form
    {
        /// <summary>
        /// The config lists are the caller's instances held by reference; every add, update, delete
        /// and swap below changes them in place.
        /// </summary>
        private readonly List<ReplaceButtonConfig> _replaceConfigs;
        private readonly List<TimerPresetConfig> _timerConfigs;
        private readonly List<LauncherConfig> _launcherConfigs;

        /// <summary>
        /// On the replace tab, _pnlColorPreview.Tag carries the chosen Color, or null when none is
        /// chosen; its BackColor is only for display.
        /// </summary>
        private ListBox _lstReplace;
        private TextBox _txtLabel, _txtFrom, _txtTo;
        private Button _btnColorPick, _btnReplaceAdd, _btnReplaceUpdate, _btnReplaceDelete;
        private Panel _pnlColorPreview;

        private ListBox _lstTimer;
        private TextBox _txtTimerLabel;
        private NumericUpDown _nudTimerMin, _nudTimerSec;
        private Button _btnTimerAdd, _btnTimerUpdate, _btnTimerDelete;

        private ListBox _lstLauncher;
        private TextBox _txtLauncherLabel, _txtLauncherExe, _txtLauncherIcon;
        private Button _btnLauncherAdd, _btnLauncherUpdate, _btnLauncherDelete;

        // 並び順変更後に呼ぶ保存コールバック
        public Action SaveConfigsFromSettings;

        public SettingsForm(List<ReplaceButtonConfig> replaceConfigs, List<TimerPresetConfig> timerConfigs,
            List<LauncherConfig> launcherConfigs = null)
        {
            _replaceConfigs = replaceConfigs;
            _timerConfigs = timerConfigs;
            // A null launcher list is replaced by a fresh empty one, so the launcher tab code
            // works on a real list.
            _launcherConfigs = launcherConfigs ?? new List<LauncherConfig>();
            // BuildUI must run before the Refresh calls, since they fill the list boxes it
            // creates.
            BuildUI();
            RefreshReplaceList();
            RefreshTimerList();
            RefreshLauncherList();
        }

        private void BuildUI()
        {
            Text = "設定";
            Size = new Size(540, 620);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;

            // The TabControl fills the client area; the OK button added later is laid over it.
            var tabs = new TabControl { Dock = DockStyle.Fill };
            var tabReplace = new TabPage("置換ボタン");
            var tabTimer = new TabPage("タイマープリセット");
            var tabLauncher = new TabPage("ランチャー");
            tabs.TabPages.Add(tabReplace);
            tabs.TabPages.Add(tabTimer);
            tabs.TabPages.Add(tabLauncher);
            Controls.Add(tabs);

            BuildReplaceTab(tabReplace);
            BuildTimerTab(tabTimer);
            BuildLauncherTab(tabLauncher);

            // DialogResult.OK makes a click close the modal dialog with that result. List edits
            // have already been applied in place, however the dialog is closed.
            var btnOK = new Button
            {
                Text = "OK", Size = new Size(90, 30),
                DialogResult = DialogResult.OK,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Right
            };
            // Placed from ClientSize after the tabs are added so it sits 16 px in from the
            // bottom-right corner. The Bottom|Right anchor keeps it there if the client area
            // changes. It is added after the docked TabControl and brought to the front, so it
            // sits on top of the tab area.
            btnOK.Location = new Point(ClientSize.Width - 106, ClientSize.Height - 46);
            Controls.Add(btnOK);
            btnOK.BringToFront();
            // AcceptButton lets Enter press OK, so Enter in a single-line text box closes the
            // dialog rather than running Add or Update.
            AcceptButton = btnOK;
        }

        // ── 置換タブ ───────────────────────────────────────────

        private void BuildReplaceTab(TabPage tab)
        {
            // Items are the config objects themselves, so each row shows its ToString text and
            // SelectedIndex equals the position in _replaceConfigs.
            _lstReplace = new ListBox
            {
                Location = new Point(8, 8), Size = new Size(420, 150),
                Font = new Font("Meiryo UI", 9f)
            };
            // Selecting an entry, including a selection set by code after a move, copies it into
            // the input fields.
            _lstReplace.SelectedIndexChanged += (s, e) => LoadSelectedReplace();
            tab.Controls.Add(_lstReplace);

            // 上下ボタン
            var btnUp = new Button
            {
                Text = "▲", Location = new Point(436, 8),
                Size = new Size(50, 40), Font = new Font("Meiryo UI", 9f)
            };
            btnUp.Click += (s, e) =>
            {
                int idx = _lstReplace.SelectedIndex;
                // idx <= 0 covers both no selection (-1) and the first item, which cannot move up.
                // Example: with index 2 selected, entries 2 and 1 swap and the selection moves to
                // 1.
                if (idx <= 0) return;
                var tmp = _replaceConfigs[idx];
                _replaceConfigs[idx] = _replaceConfigs[idx - 1];
                _replaceConfigs[idx - 1] = tmp;
                // The rebuild drops the selection, so it is set again to follow the moved entry
                // before the save callback runs.
                RefreshReplaceList();
                _lstReplace.SelectedIndex = idx - 1;
                // Only reordering triggers this callback; add, update and delete do not call it.
                SaveConfigsFromSettings?.Invoke();
            };
            tab.Controls.Add(btnUp);

            var btnDown = new Button
            {
                Text = "▼", Location = new Point(436, 56),
                Size = new Size(50, 40), Font = new Font("Meiryo UI", 9f)
            };
            btnDown.Click += (s, e) =>
            {
                int idx = _lstReplace.SelectedIndex;
                // Rejects no selection and the last entry: with 3 entries Count - 1 is 2, so only
                // indexes 0 and 1 can move down.
                if (idx < 0 || idx >= _replaceConfigs.Count - 1) return;
                var tmp = _replaceConfigs[idx];
                _replaceConfigs[idx] = _replaceConfigs[idx + 1];
                _replaceConfigs[idx + 1] = tmp;
                RefreshReplaceList();
                _lstReplace.SelectedIndex = idx + 1;
                SaveConfigsFromSettings?.Invoke();
            };
            tab.Controls.Add(btnDown);

            // Layout cursor: y is the current row top, lx the label column, tx the input column
            // and w the text box width; each row advances y by a fixed step.
            int y = 170, lx = 8, tx = 100, w = 380;

            AddLabelTo(tab, "ボタン名:", lx, y); _txtLabel = AddTextBoxTo(tab, tx, y, w); y += 32;
            AddLabelTo(tab, "From:", lx, y); _txtFrom = AddTextBoxTo(tab, tx, y, w); y += 32;
            AddLabelTo(tab, "To:", lx, y); _txtTo = AddTextBoxTo(tab, tx, y, w); y += 32;

            // 背景色プレビュー
            AddLabelTo(tab, "背景色:", lx, y);
            // LightGray with a null Tag is the no-colour state; PickColor, LoadSelectedReplace,
            // ClearReplaceInputs and the clear button keep BackColor and Tag in step.
            _pnlColorPreview = new Panel
            {
                Location = new Point(tx, y + 2),
                Size = new Size(40, 22),
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = Color.LightGray
            };
            tab.Controls.Add(_pnlColorPreview);

            _btnColorPick = new Button
            {
                Text = "選択...",
                Location = new Point(tx + 46, y),
                Size = new Size(70, 26),
                Font = new Font("Meiryo UI", 8.5f)
            };
            _btnColorPick.Click += (s, e) => PickColor();
            tab.Controls.Add(_btnColorPick);

            var btnClearColor = new Button
            {
                Text = "なし",
                Location = new Point(tx + 122, y),
                Size = new Size(50, 26),
                Font = new Font("Meiryo UI", 8.5f)
            };
            // Returns the preview to the no-colour state; a later Update then stores Color.Empty
            // for the entry.
            btnClearColor.Click += (s, e) =>
            {
                _pnlColorPreview.BackColor = Color.LightGray;
                _pnlColorPreview.Tag = null;
            };
            tab.Controls.Add(btnClearColor);
            y += 36;

            // ボタン横幅設定
            AddLabelTo(tab, "ボタン横幅:", lx, y);
            // Minimum and Maximum are set before Value in the initializer, so the stored width
            // must lie within 60 to 400, or assigning Value throws.
            var nudBtnWidth = new NumericUpDown
            {
                Location = new Point(tx, y), Size = new Size(70, 23),
                Minimum = 60, Maximum = 400, Value = Settings.Default.ReplaceButtonWidth,
                Font = new Font("Meiryo UI", 9f), TextAlign = HorizontalAlignment.Right
            };
            tab.Controls.Add(nudBtnWidth);
            tab.Controls.Add(new Label
            {
                Text = "px（デフォルト: 120）",
                Location = new Point(tx + 76, y + 3),
                AutoSize = true, Font = new Font("Meiryo UI", 8.5f),
                ForeColor = Color.Gray
            });
            // NumericUpDown の値変更をその場で保存（SettingsForm保留中も確実に反映）
            nudBtnWidth.ValueChanged += (s, e) =>
            {
                // The handler is attached after Value was first set, so building the form writes
                // nothing; each later change is saved at once, whether or not OK is pressed.
                Settings.Default.ReplaceButtonWidth = (int)nudBtnWidth.Value;
                Settings.Default.Save();
            };
            y += 34;

            _btnReplaceAdd = new Button { Text = "追加", Location = new Point(8, y), Size = new Size(80, 28) };
            _btnReplaceUpdate = new Button { Text = "更新", Location = new Point(96, y), Size = new Size(80, 28) };
            _btnReplaceDelete = new Button { Text = "削除", Location = new Point(184, y), Size = new Size(80, 28) };
            _btnReplaceAdd.Click += (s, e) => AddReplace();
            _btnReplaceUpdate.Click += (s, e) => UpdateReplace();
            _btnReplaceDelete.Click += (s, e) => DeleteReplace();
            tab.Controls.Add(_btnReplaceAdd); tab.Controls.Add(_btnReplaceUpdate); tab.Controls.Add(_btnReplaceDelete);
        }

        private void PickColor()
        {
            // The dialog is disposed when the block ends. It opens on the current colour when one
            // is chosen, and cancelling leaves the preview and Tag unchanged.
            using (var dlg = new ColorDialog { FullOpen = true })
            {
                if (_pnlColorPreview.Tag is Color c) dlg.Color = c;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    _pnlColorPreview.BackColor = dlg.Color;
                    _pnlColorPreview.Tag = dlg.Color;
                }
            }
        }

        private void RefreshReplaceList()
        {
            // A full rebuild makes edited entries show their new ToString text; it also leaves
            // nothing selected.
            _lstReplace.Items.Clear();
            foreach (var r in _replaceConfigs) _lstReplace.Items.Add(r);
        }

        private void LoadSelectedReplace()
        {
            // Returns without touching the fields when nothing is selected.
            if (!(_lstReplace.SelectedItem is ReplaceButtonConfig r)) return;
            _txtLabel.Text = r.Label;
            _txtFrom.Text = r.From;
            _txtTo.Text = r.To;
            // An empty ButtonBackColor means no colour and maps to the LightGray, null-Tag state.
            if (!r.ButtonBackColor.IsEmpty)
            {
                _pnlColorPreview.BackColor = r.ButtonBackColor;
                _pnlColorPreview.Tag = r.ButtonBackColor;
            }
            else
            {
                _pnlColorPreview.BackColor = Color.LightGray;
                _pnlColorPreview.Tag = null;
            }
        }

        private void AddReplace()
        {
            if (!ValidateReplace()) return;
            // Label, From and To are trimmed before storing.
            var r = new ReplaceButtonConfig(_txtLabel.Text.Trim(), _txtFrom.Text.Trim(), _txtTo.Text.Trim());
            // Only a colour actually picked is copied; otherwise ButtonBackColor keeps the value
            // the constructor gave it.
            if (_pnlColorPreview.Tag is Color c) r.ButtonBackColor = c;
            _replaceConfigs.Add(r);
            // The new entry goes to the end of the list, and the inputs are cleared so the next
            // Add starts blank.
            RefreshReplaceList(); ClearReplaceInputs();
        }

        private void UpdateReplace()
        {
            if (_lstReplace.SelectedIndex < 0) { MessageBox.Show("更新する項目を選択してください。"); return; }
            if (!ValidateReplace()) return;
            // SelectedIndex indexes _replaceConfigs directly because the list box holds the same
            // entries in the same order. The object is edited in place, so the caller's list sees
            // the change.
            var r = _replaceConfigs[_lstReplace.SelectedIndex];
            r.Label = _txtLabel.Text.Trim();
            r.From = _txtFrom.Text.Trim();
            r.To = _txtTo.Text.Trim();
            // A null Tag becomes Color.Empty, which LoadSelectedReplace treats as no colour.
            r.ButtonBackColor = _pnlColorPreview.Tag is Color c ? c : Color.Empty;
            // Unlike Add and Delete, Update keeps the inputs; the rebuild drops the selection.
            RefreshReplaceList();
        }

        private void DeleteReplace()
        {
            if (_lstReplace.SelectedIndex < 0) { MessageBox.Show("削除する項目を選択してください。"); return; }
            // Removes at the selected position; later entries shift up by one.
            _replaceConfigs.RemoveAt(_lstReplace.SelectedIndex);
            RefreshReplaceList(); ClearReplaceInputs();
        }

        private bool ValidateReplace()
        {
            // Whitespace-only input counts as empty, so after trimming every stored Label, From
            // and To is non-empty.
            if (string.IsNullOrWhiteSpace(_txtLabel.Text) || string.IsNullOrWhiteSpace(_txtFrom.Text) || string.IsNullOrWhiteSpace(_txtTo.Text))
            { MessageBox.Show("ボタン名・From・To をすべて入力してください。"); return false; }
            return true;
        }

        private void ClearReplaceInputs()
        {
            _txtLabel.Clear(); _txtFrom.Clear(); _txtTo.Clear();
            _pnlColorPreview.BackColor = Color.LightGray;
            _pnlColorPreview.Tag = null;
        }

        // ── タイマータブ ───────────────────────────────────────

        private void BuildTimerTab(TabPage tab)
        {
            _lstTimer = new ListBox { Location = new Point(8, 8), Size = new Size(420, 150), Font = new Font("Meiryo UI", 9f) };
            _lstTimer.SelectedIndexChanged += (s, e) => LoadSelectedTimer();
            tab.Controls.Add(_lstTimer);

            // 上下ボタン
            var btnTimerUp = new Button
            {
                Text = "▲", Location = new Point(436, 8),
                Size = new Size(50, 40), Font = new Font("Meiryo UI", 9f)
            };
            btnTimerUp.Click += (s, e) =>
            {
                int idx = _lstTimer.SelectedIndex;
                if (idx <= 0) return;
                var tmp = _timerConfigs[idx];
                _timerConfigs[idx] = _timerConfigs[idx - 1];
                _timerConfigs[idx - 1] = tmp;
                RefreshTimerList();
                _lstTimer.SelectedIndex = idx - 1;
                SaveConfigsFromSettings?.Invoke();
            };
            tab.Controls.Add(btnTimerUp);

            var btnTimerDown = new Button
            {
                Text = "▼", Location = new Point(436, 56),
                Size = new Size(50, 40), Font = new Font("Meiryo UI", 9f)
            };
            btnTimerDown.Click += (s, e) =>
            {
                int idx = _lstTimer.SelectedIndex;
                if (idx < 0 || idx >= _timerConfigs.Count - 1) return;
                var tmp = _timerConfigs[idx];
                _timerConfigs[idx] = _timerConfigs[idx + 1];
                _timerConfigs[idx + 1] = tmp;
                RefreshTimerList();
                _lstTimer.SelectedIndex = idx + 1;
                SaveConfigsFromSettings?.Invoke();
            };
            tab.Controls.Add(btnTimerDown);

            int y = 168;
            AddLabelTo(tab, "ボタン名:", 8, y);
            _txtTimerLabel = AddTextBoxTo(tab, 100, y, 200);
            y += 34;
            AddLabelTo(tab, "分:", 8, y);
            // Minutes range 0 to 120 and seconds 0 to 59, so a preset entered here holds at most
            // 120 * 60 + 59 = 7259 seconds.
            _nudTimerMin = new NumericUpDown { Location = new Point(100, y), Size = new Size(60, 24), Minimum = 0, Maximum = 120, Value = 5, Font = new Font("Meiryo UI", 9f), TextAlign = HorizontalAlignment.Right };
            tab.Controls.Add(_nudTimerMin);
            AddLabelTo(tab, "秒:", 172, y);
            _nudTimerSec = new NumericUpDown { Location = new Point(192, y), Size = new Size(60, 24), Minimum = 0, Maximum = 59, Value = 0, Font = new Font("Meiryo UI", 9f), TextAlign = HorizontalAlignment.Right };
            tab.Controls.Add(_nudTimerSec);
            y += 40;
            tab.Controls.Add(new Label { Text = "例）ボタン名「2:30」、分「2」、秒「30」", Location = new Point(8, y), AutoSize = true, ForeColor = Color.Gray, Font = new Font("Meiryo UI", 8f) });
            y += 28;

            _btnTimerAdd = new Button { Text = "追加", Location = new Point(8, y), Size = new Size(80, 28) };
            _btnTimerUpdate = new Button { Text = "更新", Location = new Point(96, y), Size = new Size(80, 28) };
            _btnTimerDelete = new Button { Text = "削除", Location = new Point(184, y), Size = new Size(80, 28) };
            _btnTimerAdd.Click += (s, e) => AddTimer();
            _btnTimerUpdate.Click += (s, e) => UpdateTimer();
            _btnTimerDelete.Click += (s, e) => DeleteTimer();
            tab.Controls.Add(_btnTimerAdd); tab.Controls.Add(_btnTimerUpdate); tab.Controls.Add(_btnTimerDelete);
        }

        private void RefreshTimerList()
        {
            _lstTimer.Items.Clear();
            foreach (var t in _timerConfigs) _lstTimer.Items.Add(t);
        }

        private void LoadSelectedTimer()
        {
            if (!(_lstTimer.SelectedItem is TimerPresetConfig t)) return;
            _txtTimerLabel.Text = t.Label;
            // Splits the stored seconds back into minutes and seconds: 150 gives 2 and 30. A
            // stored total above 7259 would exceed the minute control's Maximum and make the
            // assignment throw.
            _nudTimerMin.Value = t.TotalSecs / 60;
            _nudTimerSec.Value = t.TotalSecs % 60;
        }

        private void AddTimer()
        {
            if (string.IsNullOrWhiteSpace(_txtTimerLabel.Text)) { MessageBox.Show("ボタン名を入力してください。"); return; }
            // Example: 2 minutes and 30 seconds give 2 * 60 + 30 = 150; 0 and 0 give 0 and are
            // rejected below.
            int secs = (int)_nudTimerMin.Value * 60 + (int)_nudTimerSec.Value;
            if (secs <= 0) { MessageBox.Show("0より大きい時間を設定してください。"); return; }
            _timerConfigs.Add(new TimerPresetConfig(_txtTimerLabel.Text.Trim(), secs));
            RefreshTimerList(); ClearTimerInputs();
        }

        private void UpdateTimer()
        {
            if (_lstTimer.SelectedIndex < 0) { MessageBox.Show("更新する項目を選択してください。"); return; }
            if (string.IsNullOrWhiteSpace(_txtTimerLabel.Text)) { MessageBox.Show("ボタン名を入力してください。"); return; }
            int secs = (int)_nudTimerMin.Value * 60 + (int)_nudTimerSec.Value;
            if (secs <= 0) { MessageBox.Show("0より大きい時間を設定してください。"); return; }
            // The selected preset object is edited in place, so the caller's list sees the new
            // label and duration.
            var t = _timerConfigs[_lstTimer.SelectedIndex];
            t.Label = _txtTimerLabel.Text.Trim();
            t.TotalSecs = secs;
            RefreshTimerList();
        }

        private void DeleteTimer()
        {
            if (_lstTimer.SelectedIndex < 0) { MessageBox.Show("削除する項目を選択してください。"); return; }
            _timerConfigs.RemoveAt(_lstTimer.SelectedIndex);
            RefreshTimerList(); ClearTimerInputs();
        }

        private void ClearTimerInputs()
        {
            // Resets the spinners to 0:00, not to the 5 minutes set when the tab was built.
            _txtTimerLabel.Clear(); _nudTimerMin.Value = 0; _nudTimerSec.Value = 0;
        }

        // ── ランチャータブ ─────────────────────────────────────

        private void BuildLauncherTab(TabPage tab)
        {
            _lstLauncher = new ListBox { Location = new Point(8, 8), Size = new Size(420, 150), Font = new Font("Meiryo UI", 9f) };
            _lstLauncher.SelectedIndexChanged += (s, e) => LoadSelectedLauncher();
            tab.Controls.Add(_lstLauncher);

            // 上下ボタン
            var btnUp = new Button
            {
                Text = "▲", Location = new Point(436, 8),
                Size = new Size(50, 40), Font = new Font("Meiryo UI", 9f)
            };
            btnUp.Click += (s, e) =>
            {
                int idx = _lstLauncher.SelectedIndex;
                if (idx <= 0) return;
                var tmp = _launcherConfigs[idx];
                _launcherConfigs[idx] = _launcherConfigs[idx - 1];
                _launcherConfigs[idx - 1] = tmp;
                RefreshLauncherList();
                _lstLauncher.SelectedIndex = idx - 1;
                SaveConfigsFromSettings?.Invoke();
            };
            tab.Controls.Add(btnUp);

            var btnDown = new Button
            {
                Text = "▼", Location = new Point(436, 56),
                Size = new Size(50, 40), Font = new Font("Meiryo UI", 9f)
            };
            btnDown.Click += (s, e) =>
            {
                int idx = _lstLauncher.SelectedIndex;
                if (idx < 0 || idx >= _launcherConfigs.Count - 1) return;
                var tmp = _launcherConfigs[idx];
                _launcherConfigs[idx] = _launcherConfigs[idx + 1];
                _launcherConfigs[idx + 1] = tmp;
                RefreshLauncherList();
                _lstLauncher.SelectedIndex = idx + 1;
                SaveConfigsFromSettings?.Invoke();
            };
            tab.Controls.Add(btnDown);

            int y = 168;
            AddLabelTo(tab, "ボタン名:", 8, y);
            _txtLauncherLabel = AddTextBoxTo(tab, 100, y, 380);
            y += 32;
            AddLabelTo(tab, "実行ファイル:", 8, y);
            _txtLauncherExe = AddTextBoxTo(tab, 100, y, 320);
            var btnBrowseExe = new Button { Text = "...", Location = new Point(426, y), Size = new Size(54, 23), Font = new Font("Meiryo UI", 8.5f) };
            btnBrowseExe.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog
                {
                    Filter = "実行ファイル (*.exe)|*.exe|すべてのファイル (*.*)|*.*",
                    Title = "実行ファイルを選択"
                })
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Only a dialog closed with OK changes the fields. When the label is blank
                        // it is filled from the file name without extension, for example app.exe
                        // gives app.
                        _txtLauncherExe.Text = dlg.FileName;
                        // ラベルが空なら実行ファイル名で補完
                        if (string.IsNullOrWhiteSpace(_txtLauncherLabel.Text))
                            _txtLauncherLabel.Text = System.IO.Path.GetFileNameWithoutExtension(dlg.FileName);
                    }
                }
            };
            tab.Controls.Add(btnBrowseExe);
            y += 32;
            AddLabelTo(tab, "アイコン:", 8, y);
            _txtLauncherIcon = AddTextBoxTo(tab, 100, y, 320);
            var btnBrowseIcon = new Button { Text = "...", Location = new Point(426, y), Size = new Size(54, 23), Font = new Font("Meiryo UI", 8.5f) };
            btnBrowseIcon.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog
                {
                    Filter = "アイコン/画像 (*.ico;*.png;*.bmp)|*.ico;*.png;*.bmp|すべてのファイル (*.*)|*.*",
                    Title = "アイコンファイルを選択"
                })
                {
                    // The icon path is optional and is only filled in here, not checked.
                    if (dlg.ShowDialog() == DialogResult.OK)
                        _txtLauncherIcon.Text = dlg.FileName;
                }
            };
            tab.Controls.Add(btnBrowseIcon);
            y += 36;
            tab.Controls.Add(new Label { Text = "アイコンは省略可。省略時はEXEのアイコンを自動取得します。", Location = new Point(8, y), AutoSize = true, ForeColor = Color.Gray, Font = new Font("Meiryo UI", 8f) });
            y += 26;

            _btnLauncherAdd = new Button { Text = "追加", Location = new Point(8, y), Size = new Size(80, 28) };
            _btnLauncherUpdate = new Button { Text = "更新", Location = new Point(96, y), Size = new Size(80, 28) };
            _btnLauncherDelete = new Button { Text = "削除", Location = new Point(184, y), Size = new Size(80, 28) };
            _btnLauncherAdd.Click += (s, e) => AddLauncher();
            _btnLauncherUpdate.Click += (s, e) => UpdateLauncher();
            _btnLauncherDelete.Click += (s, e) => DeleteLauncher();
            tab.Controls.Add(_btnLauncherAdd); tab.Controls.Add(_btnLauncherUpdate); tab.Controls.Add(_btnLauncherDelete);
        }

        private void RefreshLauncherList()
        {
            // Returns early when the launcher list box has not been created yet.
            if (_lstLauncher == null) return;
            _lstLauncher.Items.Clear();
            foreach (var l in _launcherConfigs) _lstLauncher.Items.Add(l);
        }

        private void LoadSelectedLauncher()
        {
            if (!(_lstLauncher.SelectedItem is LauncherConfig l)) return;
            _txtLauncherLabel.Text = l.Label;
            _txtLauncherExe.Text = l.ExePath;
            _txtLauncherIcon.Text = l.IconPath;
        }

        private void AddLauncher()
        {
            // Label and executable are required; the icon may stay blank and is stored as an empty
            // string after Trim.
            if (string.IsNullOrWhiteSpace(_txtLauncherLabel.Text) || string.IsNullOrWhiteSpace(_txtLauncherExe.Text))
            { MessageBox.Show("ボタン名と実行ファイルを入力してください。"); return; }
            _launcherConfigs.Add(new LauncherConfig(
                _txtLauncherLabel.Text.Trim(), _txtLauncherExe.Text.Trim(), _txtLauncherIcon.Text.Trim()));
            RefreshLauncherList(); ClearLauncherInputs();
        }

        private void UpdateLauncher()
        {
            if (_lstLauncher.SelectedIndex < 0) { MessageBox.Show("更新する項目を選択してください。"); return; }
            if (string.IsNullOrWhiteSpace(_txtLauncherLabel.Text) || string.IsNullOrWhiteSpace(_txtLauncherExe.Text))
            { MessageBox.Show("ボタン名と実行ファイルを入力してください。"); return; }
            // The selected launcher object is edited in place, so the caller's list sees all three
            // new values.
            var l = _launcherConfigs[_lstLauncher.SelectedIndex];
            l.Label = _txtLauncherLabel.Text.Trim();
            l.ExePath = _txtLauncherExe.Text.Trim();
            l.IconPath = _txtLauncherIcon.Text.Trim();
            RefreshLauncherList();
        }

        private void DeleteLauncher()
        {
            if (_lstLauncher.SelectedIndex < 0) { MessageBox.Show("削除する項目を選択してください。"); return; }
            _launcherConfigs.RemoveAt(_lstLauncher.SelectedIndex);
            RefreshLauncherList(); ClearLauncherInputs();
        }

        private void ClearLauncherInputs()
        {
            _txtLauncherLabel.Clear(); _txtLauncherExe.Clear(); _txtLauncherIcon.Clear();
        }

        // ── ヘルパー ───────────────────────────────────────────

        private void AddLabelTo(Control parent, string text, int x, int y)
        {
            // The 3 px downward shift lines the label text up with a 23 px text box placed at the
            // same y.
            parent.Controls.Add(new Label { Text = text, Location = new Point(x, y + 3), AutoSize = true, Font = new Font("Meiryo UI", 9f) });
        }

        private TextBox AddTextBoxTo(Control parent, int x, int y, int width)
        {
            // The box is added to parent and returned so the caller can keep it in a field for
            // later reads.
            var txt = new TextBox { Location = new Point(x, y), Size = new Size(width, 23), Font = new Font("Meiryo UI", 9f) };
            parent.Controls.Add(txt);
            return txt;
        }
    }
}
