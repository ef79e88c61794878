/*
 * Provides a modal editor for one display-name and prompt-word pair, and a plain settings holder
 * for a text-replacement button. The dialog builds all its controls in the constructor. It shows a
 * category drop-down only when a non-empty category list is passed, and copies trimmed input into
 * its read-only properties only when OK passes validation. The button settings keep their colour
 * as an ARGB integer, with zero meaning no colour, and expose it as a Color through a converting
 * property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SDWorkFrame
{
    /// <summary>
    /// 単語エントリ（表示名 ⇔ プロンプト単語）1 件分の編集ダイアログ。
    /// 新規追加と既存項目の編集の両方で使う。
    /// </summary>
    public class EntryEditDialog : Form
    {
        /// <summary>
        /// Set only by the OK handler after validation, so it stays null when the dialog is
        /// cancelled.
        /// </summary>
        public string EntryLabel { get; private set; }
        public string EntryValue { get; private set; }
        /// <summary>
        /// Starts as currentCategory and is overwritten from the drop-down only when the drop-down
        /// exists, so the three-argument constructor always reports null.
        /// </summary>
        public DictCategory SelectedCategory { get; private set; }

        public EntryEditDialog(string title, string label, string value)
            : this(title, label, value, null, null) { }

        public EntryEditDialog(string title, string label, string value,
            List<DictCategory> categories, DictCategory currentCategory)
        {
            // A null or empty list hides the category row and makes the form 40 pixels shorter
            // (180 instead of 220).
            bool showCategory = categories != null && categories.Count > 0;
            int height = showCategory ? 220 : 180;

            Text = title;
            Size = new Size(380, height);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            TopMost = true;

            Controls.Add(new Label { Text = "表示名（日本語可）:", Location = new Point(10, 12), AutoSize = true, Font = new Font("Meiryo UI", 9f) });
            var txtLabel = new TextBox { Text = label, Location = new Point(10, 32), Size = new Size(340, 23), Font = new Font("Meiryo UI", 9f) };
            Controls.Add(txtLabel);

            Controls.Add(new Label { Text = "プロンプト単語（英語）:", Location = new Point(10, 62), AutoSize = true, Font = new Font("Meiryo UI", 9f) });
            var txtValue = new TextBox { Text = value, Location = new Point(10, 82), Size = new Size(340, 23), Font = new Font("Meiryo UI", 9f) };
            Controls.Add(txtValue);

            ComboBox cmbCategory = null;
            if (showCategory)
            {
                Controls.Add(new Label { Text = "カテゴリ:", Location = new Point(10, 116), AutoSize = true, Font = new Font("Meiryo UI", 9f) });
                cmbCategory = new ComboBox { Location = new Point(80, 113), Size = new Size(270, 23), DropDownStyle = ComboBoxStyle.DropDownList, Font = new Font("Meiryo UI", 9f) };
                foreach (var c in categories) cmbCategory.Items.Add(c);
                cmbCategory.SelectedItem = currentCategory;
                Controls.Add(cmbCategory);
            }

            // Buttons sit 64 pixels above the form height, so they follow the layout: y is 156
            // with categories and 116 without.
            int btnY = height - 64;
            var ok = new Button { Text = "OK", Location = new Point(170, btnY), Size = new Size(80, 28), DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "キャンセル", Location = new Point(258, btnY), Size = new Size(80, 28), DialogResult = DialogResult.Cancel };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            // Seeded before the handler so a hidden drop-down still leaves the caller's category
            // in place.
            SelectedCategory = currentCategory;
            ok.Click += (s, e) =>
            {
                if (string.IsNullOrWhiteSpace(txtLabel.Text) || string.IsNullOrWhiteSpace(txtValue.Text))
                {
                    MessageBox.Show("表示名とプロンプト単語を両方入力してください。");
                    // Resetting DialogResult cancels the OK result the button would otherwise
                    // apply, so the form stays open for correction.
                    DialogResult = DialogResult.None;
                    return;
                }
                EntryLabel = txtLabel.Text.Trim();
                EntryValue = txtValue.Text.Trim();
                // The as-cast yields null when nothing is selected in the list.
                if (cmbCategory != null) SelectedCategory = cmbCategory.SelectedItem as DictCategory;
            };
        }
    }

    /// <summary>
    /// 置換ボタン 1 つ（表示名・置換元・置換先・色）を保持するクラス。
    /// </summary>
    public class ReplaceButtonConfig
    {
        public string Label { get; set; }
        public string From { get; set; }
        public string To { get; set; }

        /// <summary>ボタン背景色（ARGB）。0 なら未指定（Color.Empty）。</summary>
        public int BackColorArgb { get; set; }

        public ReplaceButtonConfig() { }

        public ReplaceButtonConfig(string label, string from, string to, int backColorArgb = 0)
        {
            Label = label; From = from; To = to; BackColorArgb = backColorArgb;
        }

        public Color ButtonBackColor
        {
            // 0 is fully transparent black, which the colour dialog never gives, so opaque white
            // (-1) can be stored.
            get => BackColorArgb == 0 ? Color.Empty : Color.FromArgb(BackColorArgb);
            // Any non-empty colour is stored as its raw ARGB value, so a named colour comes back
            // as an unnamed Color with the same components.
            set => BackColorArgb = value.IsEmpty ? 0 : value.ToArgb();
        }

        /// <summary>
        /// For example, Label "A", From "x", To "y" gives "A  (x → y)".
        /// </summary>
        public override string ToString() => Label + "  (" + From + " → " + To + ")";
    }
}
