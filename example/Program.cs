/*
 * Hands sample replace, timer and launcher lists to the settings dialog and prints them each time
 * it calls the save callback and once it closes, then prints the stored button width. It then
 * opens the entry dialog over a two-category dictionary and, on OK only, adds the new entry to the
 * chosen category before printing every category with its entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SDWorkFrame.Properties;

namespace SDWorkFrame
{
    /// <summary>
    /// The caller's part: holds the lists, opens the dialogs and prints what they changed.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The hex literal in the second replace entry is above int.MaxValue, so it needs
            // unchecked to wrap into a negative int.
            var replaces = new List<ReplaceButtonConfig>
            {
                new ReplaceButtonConfig("笑顔", "smile", "laughing"),
                new ReplaceButtonConfig("夜", "day", "night", unchecked((int)0xFF336699)),
            };
            var timers = new List<TimerPresetConfig>
            {
                new TimerPresetConfig("1:00", 60),
                new TimerPresetConfig("2:30", 150),
            };
            var launchers = new List<LauncherConfig>
            {
                new LauncherConfig("メモ帳", "notepad.exe"),
                new LauncherConfig("画像ビューア", "viewer.exe", "viewer.ico"),
            };

            using (var form = new SettingsForm(replaces, timers, launchers))
            {
                // The lists printed here are the same objects passed to the form, so each call
                // shows them as the form holds them at that moment.
                form.SaveConfigsFromSettings = () =>
                {
                    Console.WriteLine("並び順を保存:");
                    Print(replaces); Print(timers); Print(launchers);
                };
                form.ShowDialog();
            }
            Console.WriteLine("設定ダイアログを閉じました:");
            Print(replaces); Print(timers); Print(launchers);
            Console.WriteLine("ボタン横幅: " + Settings.Default.ReplaceButtonWidth);

            var dict = new DictionaryData();
            dict.Categories.Add(new DictCategory("人物"));
            dict.Categories.Add(new DictCategory("背景"));
            using (var dlg = new EntryEditDialog("単語の追加", "", "", dict.Categories, dict.Categories[0]))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                    dlg.SelectedCategory.Entries.Add(new DictEntry(dlg.EntryLabel, dlg.EntryValue));
            }
            foreach (var c in dict.Categories)
            {
                Console.WriteLine(c);
                Print(c.Entries);
            }
        }

        private static void Print<T>(List<T> items)
        {
            foreach (var item in items) Console.WriteLine("  " + item);
        }
    }
}
