/*
 * Drives the entry dialog as a user would, typing into its text boxes, picking a category and
 * clicking OK, then checks what the dialog exposes. The cases cover trimmed input with a chosen
 * category, a dialog with no category list that returns the caller's category, and a blank field
 * that shows a message and keeps the dialog open.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SDWorkFrame.Tests
{
    public class EntryEditDialogTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts from these two
        /// empty categories.
        /// </summary>
        private readonly DictionaryData _dict = new DictionaryData
        {
            Categories = { new DictCategory("人物"), new DictCategory("背景") },
        };

        [Fact]
        public void Ok_GivesTrimmedEntryAndChosenCategory()
        {
            using (var dlg = new EntryEditDialog("単語の追加", "", "", _dict.Categories, _dict.Categories[0]))
            {
                dlg.Show();
                var boxes = Ui.All<TextBox>(dlg);
                boxes[0].Text = " 猫 "; boxes[1].Text = " cat ";
                Ui.All<ComboBox>(dlg).Single().SelectedIndex = 1;
                Ui.Click(dlg, "OK");
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal("猫", dlg.EntryLabel);
                Assert.Equal("cat", dlg.EntryValue);
                Assert.Same(_dict.Categories[1], dlg.SelectedCategory);
            }
        }

        [Fact]
        public void EntryOnly_KeepsCallersCategory()
        {
            // An empty category list gives no combo box, so the passed category must come back
            // unchanged.
            using (var dlg = new EntryEditDialog("単語の編集", "犬", "dog", new List<DictCategory>(), _dict.Categories[1]))
            {
                dlg.Show();
                Assert.Empty(Ui.All<ComboBox>(dlg));
                Ui.Click(dlg, "OK");
                Assert.Equal("犬", dlg.EntryLabel);
                Assert.Same(_dict.Categories[1], dlg.SelectedCategory);
            }
        }

        [Fact]
        public void EmptyField_KeepsDialogOpen()
        {
            using (var dlg = new EntryEditDialog("単語の追加", "猫", " ", _dict.Categories, _dict.Categories[0]))
            {
                dlg.Show();
                Assert.True(Ui.ShowsMessageBox(() => Ui.Click(dlg, "OK")));
                Assert.Equal(DialogResult.None, dlg.DialogResult);
                Assert.True(dlg.Visible);
                Assert.Null(dlg.EntryLabel);
            }
        }
    }
}
