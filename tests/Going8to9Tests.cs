/*
 * Tests the Going8to9 importer's Form1 in-process. Form1 is driven through private fields and
 * click handlers, and its message boxes are read from Dialogs. OldVersion builds the old-version
 * folder, a tar pack of it and the starting per-user stores, and registers the folder within a
 * RegistryScope. The tests then query profile.db and phrase.db through SQLite and read the merged
 * symbol table. One test runs the installed program with /auto /silent as a separate process
 * instead. The static Form1.IsAutomated is set back to false after the detect test so that it does
 * not carry into later tests.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CSharpShareCode;
using Going8to9;
using Microsoft.Win32;
using Xunit;

namespace Going9.Tests
{
    /// <summary>
    /// An old-version folder registered as Form1 finds it, with a user word list (in the
    /// GoLoadUserPh stand-in's plain-text form), a phrase box, a symbol table and a pack of it all;
    /// the per-user stores start from a profile that already holds one of the words.
    /// </summary>
    public sealed class OldVersion : IDisposable
    {
        /// <summary>
        /// The folder is named Going32 inside a unique parent; Dispose deletes that parent.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "going8-" + Guid.NewGuid().ToString("N"), "Going32");
        public readonly string Pack;
        private readonly RegistryScope m_registry = new RegistryScope();

        public OldVersion(bool registered = true)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "PhTab"));
            // A header line of asterisks, a one-character word, two two-character words and a line
            // of spaces. The last word is also put in the starting profile below.
            File.WriteAllText(Path.Combine(Folder, "userph.txt"), "****\n一 ㄧ\n詞庫 ㄘˊ ㄎㄨˋ\n電腦 ㄉㄧㄢˋ ㄋㄠˇ\n   \n");
            // Two phrases, each a key and a text separated by a tab.
            File.WriteAllText(Path.Combine(Folder, "gobox.udd"), "addr\t台北市\nmail\tme@example.com\n");
            // Symbol lines hold a name and its symbols separated by double spaces. The merged
            // table expects a tab after the name and a space after each symbol.
            File.WriteAllText(Path.Combine(Folder, "Gosymbol.tbl"), "問號  ？  ﹖\n貨幣  ＄  ￥\n");
            Pack = Path.Combine(Path.GetDirectoryName(Folder), "going_tbl.tar");
            // The tar holds the Going32 folder itself, so extracting the pack yields a folder of
            // that name.
            Process.Start("tar", "-cf \"" + Pack + "\" -C \"" + Path.GetDirectoryName(Folder) + "\" Going32").WaitForExit();
            // With registered false the value is null, so Directory32 stays absent within this
            // scope.
            m_registry.Set(Registry.LocalMachine, @"Software\SytaTro\IME\Going32", "Directory32", registered ? Folder : null);
            // Clears the stores an earlier test may have left, so every test starts from the same
            // files.
            foreach (string name in new[] { "profile.db", "phrase.db", "Go9symbol.tbl" }) File.Delete(Driver.UserFile(name));
            Execute("profile.db", "CREATE TABLE profile (keystrokes text,pattern text,hits integer,isCustom integer,timestamp integer)");
            // The starting row has hits 1 and isCustom 0. After an import the expected row for
            // this word has 3 and 1, in a single row.
            Execute("profile.db", "INSERT INTO profile VALUES (@keystrokes, @pattern, 1, 0, 0)", "ㄉㄧㄢˋ-ㄋㄠˇ", "電腦");
        }

        public static void Execute(string database, string sql, params object[] values)
        {
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Driver.UserFile(database)))
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                // Values bind in order to @keystrokes, then @pattern, so at most two may be
                // passed.
                string[] names = { "@keystrokes", "@pattern" };
                for (int i = 0; i < values.Length; i++) command.Parameters.AddWithValue(names[i], values[i]);
                command.ExecuteNonQuery();
            }
        }

        public static List<string> Rows(string database, string sql)
        {
            List<string> rows = new List<string>();
            // Returns an empty list for a missing database, without opening it, because opening
            // would create an empty file.
            if (!File.Exists(Driver.UserFile(database))) return rows;
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + Driver.UserFile(database)))
            {
                connection.Open();
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read()) rows.Add(string.Join(" ", Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetValue(i).ToString())));
                }
            }
            return rows;
        }

        public void Dispose()
        {
            // The registry is restored before the folder is deleted.
            m_registry.Dispose();
            Directory.Delete(Path.GetDirectoryName(Folder), true);
        }
    }

    [Collection("registry")]
    public class Going8to9Tests
    {
        /// <summary>
        /// Dialogs is created before Show, so a box shown while the form loads is answered and
        /// recorded. startpath is set after Show, replacing whatever value the form held then,
        /// without a trailing separator.
        /// </summary>
        private static Form1 Open(out Dialogs dialogs)
        {
            Form1 form = new Form1();
            dialogs = new Dialogs(form);
            form.Show();
            Driver.Set(form, "startpath", Go9.GetGoing9InstallDir().TrimEnd(Path.DirectorySeparatorChar));
            return form;
        }

        private static void AssertDictionaryAndPhrasesImported()
        {
            // Sorted by pattern descending. Both words end with hits 3 and isCustom 1, and the
            // word from the starting profile appears once.
            Assert.Equal(new[] { "ㄉㄧㄢˋ-ㄋㄠˇ 電腦 3 1", "ㄘˊ-ㄎㄨˋ 詞庫 3 1" }, OldVersion.Rows("profile.db", "select keystrokes, pattern, hits, isCustom from profile order by pattern desc"));
            Assert.Equal(new[] { "addr 台北市", "mail me@example.com" }, OldVersion.Rows("phrase.db", "select uddkey, uddtext from uddTable order by uddkey"));
        }

        private static void AssertSymbolsMerged()
        {
            // A line absent from the old table sits between the two imported ones.
            Assert.Equal(new[] { "問號\t？ ﹖ ", "箭頭\t← → ↑ ↓ ", "貨幣\t＄ ￥ " }, File.ReadAllLines(Driver.UserFile("Go9symbol.tbl")));
        }

        [Fact]
        public void ManualImportFillsTheThreeStoresAndTheSummaryCountsThem()
        {
            Dialogs dialogs;
            // Disposed in reverse order: Dialogs first, then the form, then the old-version folder
            // and registry values.
            using (OldVersion old = new OldVersion())
            using (Form1 form = Open(out dialogs))
            using (dialogs)
            {
                Driver.Get<TextBox>(form, "txt_PackPath").Text = old.Pack;
                // Selects all three kinds of import: user words, phrases and symbols.
                foreach (string item in new[] { "chkuser", "chkUdd", "chksymbol" }) Driver.Get<CheckBox>(form, item).Checked = true;
                // The handler runs synchronously with the form as sender. Its summary box is
                // answered by the timer during the box's modal loop.
                Driver.Call(form, "btn_Start_Click", form, EventArgs.Empty);

                // One-character words, the "****" line and a line of spaces are passed over.
                Assert.Equal(new[] { "使用者詞庫匯入：1筆" + Environment.NewLine + "使用者片語匯入：1筆" + Environment.NewLine + "符號表匯入：2筆" }, dialogs.Seen);
                AssertDictionaryAndPhrasesImported();
                AssertSymbolsMerged();
            }
        }

        [Fact]
        public void ManualImportWithoutTheOldVersionRegisteredRemovesOnlyItsOwnRegistryKey()
        {
            // The fallback folder C:\Going32 is a relative path here: the run's folder holds it.
            string runFolder = Path.Combine(Path.GetTempPath(), "going8to9-run-" + Guid.NewGuid().ToString("N"));
            string previousFolder = Environment.CurrentDirectory;
            Dialogs dialogs;
            using (OldVersion old = new OldVersion(registered: false))
            using (RegistryScope scope = new RegistryScope())
            {
                // A value under another product's key that the import must leave untouched.
                scope.Set(Registry.LocalMachine, @"Software\SytaTro\Going7", "Directory", "/opt/going7");
                Directory.CreateDirectory(runFolder);
                // A link named C: in the run folder resolves that relative path to the old
                // folder's parent.
                Process.Start("ln", "-s \"" + Path.GetDirectoryName(old.Folder) + "\" \"" + Path.Combine(runFolder, "C:") + "\"").WaitForExit();
                // Restored in the finally block, even when the form or an assert throws.
                Environment.CurrentDirectory = runFolder;
                try
                {
                    using (Form1 form = Open(out dialogs))
                    using (dialogs)
                    {
                        Driver.Get<TextBox>(form, "txt_PackPath").Text = old.Pack;
                        Driver.Get<CheckBox>(form, "chkuser").Checked = true;
                        Driver.Call(form, "btn_Start_Click", form, EventArgs.Empty);
                        Assert.Contains("使用者詞庫匯入：1筆", dialogs.Seen[0]);
                    }
                }
                finally
                {
                    Environment.CurrentDirectory = previousFolder;
                    Directory.Delete(runFolder, true);
                }
                // Directory32 is still absent after the run.
                Assert.Null(Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\SytaTro\IME\Going32", "Directory32", null));
                Assert.Equal("/opt/going7", Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\SytaTro\Going7", "Directory", null));
            }
        }

        [Fact]
        public void ManualImportAsksForAPackAndForItems()
        {
            Dialogs dialogs;
            using (OldVersion old = new OldVersion())
            using (Form1 form = Open(out dialogs))
            using (dialogs)
            {
                // Pressing Cancel dismisses the file chooser without choosing a file.
                dialogs.Answer = "Cancel";
                // An empty path and a path that does not exist each produce the warning followed
                // by the file chooser, so the four expected entries are recorded in pairs.
                foreach (string path in new[] { "", old.Pack + ".missing" })
                {
                    Driver.Get<TextBox>(form, "txt_PackPath").Text = path;
                    Driver.Call(form, "btn_Start_Click", form, EventArgs.Empty);
                }
                Assert.Equal(new[] { "請選擇隨身包檔案位置！", "選擇隨身包檔案", "請選擇隨身包檔案位置！", "選擇隨身包檔案" }, dialogs.Seen);

                dialogs.Seen.Clear();
                Driver.Get<TextBox>(form, "txt_PackPath").Text = old.Pack;
                Driver.Call(form, "btn_Start_Click", form, EventArgs.Empty);
                // A valid pack with no item ticked gives one message and imports nothing, so
                // phrase.db is never created.
                Assert.Equal(new[] { "請選擇欲轉入自然9的項目！" }, dialogs.Seen);
                Assert.False(File.Exists(Driver.UserFile("phrase.db")));
            }
        }

        [Fact]
        public void DetectImportsEverythingWhenTheOldVersionIsThereAndWarnsWhenNot()
        {
            Dialogs dialogs;
            try
            {
                using (OldVersion old = new OldVersion())
                using (Form1 form = Open(out dialogs))
                using (dialogs)
                {
                    // The button takes the program's own folder as the place of the native
                    // loaders, here the test host's; /auto below runs them from the install.
                    Driver.Call(form, "btnAuto_Click", form, EventArgs.Empty);
                    // The first dialog is the confirmation, answered Yes. The second is the
                    // summary, which includes the symbol count.
                    Assert.Equal("是否要繼續進行自動匯入?", dialogs.Seen[0]);
                    Assert.Contains("符號表匯入：2筆", dialogs.Seen[1]);
                    // The form closes itself after the automatic import.
                    Assert.True(form.IsDisposed);
                    AssertSymbolsMerged();
                }
            }
            finally
            {
                // IsAutomated is static, so it is reset here even if an assert failed.
                Form1.IsAutomated = false;
            }
            using (OldVersion old = new OldVersion(registered: false))
            using (Form1 form = Open(out dialogs))
            using (dialogs)
            {
                Driver.Call(form, "btnAuto_Click", form, EventArgs.Empty);
                // Without a registered old folder only the warning appears, and no phrases are
                // imported.
                Assert.Equal(new[] { "偵測不到您的自然8，請使用手動匯入隨身包的方式進行匯入，謝謝。" }, dialogs.Seen);
                Assert.Empty(OldVersion.Rows("phrase.db", "select * from uddTable"));
            }
        }

        [Fact]
        public void AutoImportsDictionaryAndPhrasesButNotSymbolsAndCloses()
        {
            using (OldVersion old = new OldVersion())
            {
                // A separate process: silent mode must finish with exit code 0 and no dialogs to
                // answer.
                Assert.Equal(0, Driver.Run("Going8to9", "/auto /silent"));
                AssertDictionaryAndPhrasesImported();
                Assert.False(File.Exists(Driver.UserFile("Go9symbol.tbl")));
            }
        }

        [Fact]
        public void StartWithoutVersion9WarnsAndCloses()
        {
            Dialogs dialogs;
            using (RegistryScope scope = new RegistryScope())
            {
                // An install folder that does not exist, so the warning appears during Open and
                // the form disposes itself.
                scope.Set(Registry.LocalMachine, @"Software\SelreLix\Going9", "InstallDir", "/nonexistent/going9");
                using (Form1 form = Open(out dialogs))
                using (dialogs)
                {
                    Assert.Equal(new[] { "對不起！系統找不到您自然九的安裝位置，所以無法進行轉換匯入的動作。\n\n請確認自然九輸入法已安裝正確。" }, dialogs.Seen);
                    Assert.True(form.IsDisposed);
                }
            }
        }

        [Fact]
        public void CloseRemovesTheIntermediateFiles()
        {
            Dialogs dialogs;
            string folder = Path.Combine(Path.GetTempPath(), "going8to9-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (Form1 form = Open(out dialogs))
            using (dialogs)
            {
                Driver.Set(form, "startpath", folder);
                // The three intermediate file names the exit handler is expected to delete from
                // startpath.
                foreach (string name in new[] { "user.dic", "udd.txt", "idm.txt" }) File.WriteAllText(Path.Combine(folder, name), "x");
                Driver.Call(form, "btn_exit_Click", form, EventArgs.Empty);
                Assert.Empty(Directory.GetFiles(folder));
                Assert.True(form.IsDisposed);
            }
            // A non-recursive delete, which succeeds only if the handler left the folder empty.
            Directory.Delete(folder);
        }
    }
}
