/*
 * Drives the real settings form without showing it, except in the last test, by invoking its
 * protected On handlers through reflection and then reading control state. A WinForms timer ticks
 * every 100 ms on the test thread's message loop, which a modal message box or folder dialog keeps
 * running. On each tick CloseDialogs records the message text and closes the box with answer, or
 * confirms the folder dialog. messages therefore lists every message box in order, and answer must
 * be set before any action that asks a question. The target grid is read through its sheet, whose
 * column 0 holds the paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FarPoint.Win.Spread;
using Milestone.Utility;
using MilestoneBackupCommon.Common;
using MilestoneBackupSetup.Forms;
using Xunit;

namespace MilestoneBackupTools.Tests
{
    /// <summary>
    /// 設定画面（MilestoneBackupSetup）: プロダクトキー確認（Shown）の後の処理を、実際の画面のLoadと各イベントから実行します。
    /// 表示されたメッセージボックスとフォルダ選択ダイアログは、画面のタイマーで読み取って閉じます。
    /// </summary>
    public class SettingFormTests : TestBase
    {
        private readonly MilestonBackupSetting form = new MilestonBackupSetting();
        private readonly Timer timer = new Timer();
        private readonly List<string> messages = new List<string>();
        private readonly string targetList;
        /// <summary>
        /// The result given to each message box: OK unless a test sets Yes or No first.
        /// </summary>
        private DialogResult answer = DialogResult.OK;

        public SettingFormTests()
        {
            targetList = Path.Combine(ExeDir, "BackupTarget.txt");
            timer.Interval = 100;
            timer.Tick += CloseDialogs;
            timer.Start();
        }

        /// <summary>
        /// Stops the timer before disposing the form, then runs the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            timer.Dispose();
            form.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// 開いているメッセージボックスの文言を記録して answer で閉じ、フォルダ選択ダイアログはOKで閉じます
        /// </summary>
        private void CloseDialogs(object sender, EventArgs e)
        {
            // OpenForms is copied with ToList because closing a form while enumerating it would
            // change the collection. Assigning DialogResult to a modal form closes it.
            foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
            {
                // A form counts as a message box only if its type has a non-public instance field
                // named msgbox_text, whose value is recorded.
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    messages.Add((string)text.GetValue(open));
                    open.DialogResult = answer;
                }
                else if (open.Text == "Browse For Folder")
                {
                    // The folder dialog is recognised by its title and confirmed through its
                    // single OK button, which accepts the SelectedPath the test set.
                    open.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                }
            }
        }

        /// <summary>
        /// コントロールのイベントを発生させます（画面は表示しないため、OnLoad、OnClick等を直接呼びます）
        /// </summary>
        private static void Raise(object control, string method, EventArgs e)
        {
            // GetMethod with NonPublic also finds protected methods inherited from base classes,
            // such as OnClick. A misspelt name gives null and a NullReferenceException, and an
            // exception inside the handler surfaces wrapped in a TargetInvocationException.
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private void ClickGrid(int row, int column)
        {
            // DataGridViewCellEventArgs takes the column first, so the arguments are swapped here.
            // As the tests show, column 1 is the folder-select button and column 2 deletes the
            // row.
            Raise(form.spdBackupTarget, "OnCellContentClick", new DataGridViewCellEventArgs(column, row));
        }

        private string[] GridPaths()
        {
            SheetView sheet = form.spdBackupTarget_Sheet1;
            // Includes the trailing empty row that the form keeps for new entries.
            return Enumerable.Range(0, sheet.RowCount).Select(row => sheet.Cells[row, 0].Text).ToArray();
        }

        [Fact]
        public void LoadShowsSettingsAndTargetList()
        {
            Setting.SetIni(SECTION, CommonConst.EXECUTION_TIME, "13:40");
            Setting.SetIni(SECTION, CommonConst.BACKUP_FOLDER, Work);
            Setting.SetIni(SECTION, CommonConst.NUMBER_OF_GENERATIONS, "3");
            Setting.SetIni(SECTION, CommonConst.BACKUP_MODE, "1");
            Setting.SetIni(SECTION, CommonConst.SHUTDOWN_ON, "1");
            SetMail(2525);
            string file = MakeFile(Path.Combine(Work, "file.txt"), "f");
            File.WriteAllLines(targetList, new[] { "D\t" + Work, "F\t" + file });

            // 対象リストは実行フォルダから読む（作業フォルダがどこでも同じ）
            string currentDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Work;
            try
            {
                Raise(form, "OnLoad", EventArgs.Empty);
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
            }

            // The stored 13:40 is split across the hour and minute combo boxes.
            Assert.Equal("13", form.cmbBackupTimeH.Text);
            Assert.Equal("40", form.cmbBackupTimeM.Text);
            Assert.Equal(Work, form.txtBackupDestination.Text);
            Assert.Equal("3", form.cmbGenerationsNum.Text);
            Assert.True(form.rdoModeOverwrite.Checked && !form.rdoModeDifference.Checked);
            Assert.True(form.chkShutdown.Checked);
            Assert.True(form.chkUseMail.Checked && form.txtMailAddress.Enabled && form.btnMailSendCheck.Enabled);
            Assert.Equal("secret", form.txtPassword.Text);
            // Each list line becomes one row holding its path, followed by one empty row.
            Assert.Equal(new[] { Work, file, "" }, GridPaths());
            // The delete cell is unlocked on a filled row and locked on the trailing empty row.
            Assert.False(form.spdBackupTarget_Sheet1.Cells[1, 2].Locked);
            Assert.True(form.spdBackupTarget_Sheet1.Cells[2, 2].Locked);
        }

        [Fact]
        public void SettingWritesSettingsAndTargetList()
        {
            string folder = Path.Combine(Work, "folder");
            Directory.CreateDirectory(folder);
            string file = MakeFile(Path.Combine(Work, "file.txt"), "f");
            File.WriteAllLines(targetList, new[] { "D\t" + folder });
            Raise(form, "OnLoad", EventArgs.Empty);
            // Hour index 5 and minute index 3 are saved as 05:30 below, so index 3 of the minute
            // list is 30.
            form.cmbBackupTimeH.SelectedIndex = 5;
            form.cmbBackupTimeM.SelectedIndex = 3;
            form.cmbGenerationsNum.SelectedItem = "2";
            form.rdoModeOverwrite.Checked = true;
            form.chkShutdown.Checked = true;
            form.chkUseMail.Checked = true;
            form.txtMailAddress.Text = "admin@backup-test.example";
            form.txtSMTPServer.Text = "127.0.0.1";
            form.txtPort.Text = "2525";
            form.txtUserID.Text = "user";
            form.txtPassword.Text = "pw";

            // 存在しないバックアップ先は警告し、何も書き込まない
            string settingText = File.ReadAllText(Setting.iniFileName);
            form.txtBackupDestination.Text = Path.Combine(Work, "missing");
            Raise(form.btnSetting, "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { MessageConst.W_BACKUP_SETTING_002 }, messages);
            // The ini text is compared whole, so any write at all would fail this assertion.
            Assert.Equal(settingText, File.ReadAllText(Setting.iniFileName));
            Assert.Equal(new[] { "D\t" + folder }, File.ReadAllLines(targetList));

            // 空行の[設定]でフォルダを選ぶと行が増え、パスは入力でも変えられる
            form.folderBrowserDialog.SelectedPath = Work;
            // Clicking the button cell of empty row 1 opens the folder dialog, which the timer
            // confirms with SelectedPath Work. That path fills the row, and a new empty row is
            // added.
            ClickGrid(1, 1);
            Assert.Equal(new[] { folder, Work, "" }, GridPaths());
            // Column 0 of row 1: file replaces Work there and is saved below as an F line, while
            // the folder stays D.
            form.spdBackupTarget[0, 1].Value = file;

            form.txtBackupDestination.Text = Work;
            Raise(form.btnSetting, "OnClick", EventArgs.Empty);
            Assert.Equal(MessageConst.I_BACKUP_SETTING_005, messages.Last());
            Assert.Equal(new[] { "D\t" + folder, "F\t" + file }, File.ReadAllLines(targetList));
            Assert.Equal("05:30", Setting.GetIni(SECTION, CommonConst.EXECUTION_TIME));
            Assert.Equal(Work, Setting.GetIni(SECTION, CommonConst.BACKUP_FOLDER));
            // The destination is written to both BACKUP_FOLDER and BACKUP_FOLDER_UNC.
            Assert.Equal(Work, Setting.GetIni(SECTION, CommonConst.BACKUP_FOLDER_UNC));
            Assert.Equal("2", Setting.GetIni(SECTION, CommonConst.NUMBER_OF_GENERATIONS));
            Assert.Equal("1", Setting.GetIni(SECTION, CommonConst.BACKUP_MODE));
            Assert.Equal("1", Setting.GetIni(SECTION, CommonConst.SHUTDOWN_ON));
            Assert.Equal("1", Setting.GetIni(CommonConst.MAIL, CommonConst.USE_MAIL));
            // The password is stored as the StringEncode of pw, and the next assertion ensures
            // that differs from the plain text.
            Assert.Equal(new SystemUtil().StringEncode("pw"), Setting.GetIni(CommonConst.MAIL, CommonConst.PASSWORD));
            Assert.NotEqual("pw", Setting.GetIni(CommonConst.MAIL, CommonConst.PASSWORD));
            // The next date is tomorrow in the short date format, followed by the chosen time.
            Assert.Equal(DateTime.Now.AddDays(1).ToShortDateString() + " 05:30", Setting.GetIni(SECTION, CommonConst.NEXT_EXECUTION_DATE));

            // 存在しないパスの行があれば警告し、設定も対象リストも書き込まない
            settingText = File.ReadAllText(Setting.iniFileName);
            // The hour change and the missing path in row 0 come with the same click. Neither file
            // changes, so the settings are not saved apart from the list.
            form.cmbBackupTimeH.SelectedIndex = 6;
            form.spdBackupTarget[0, 0].Value = Path.Combine(Work, "gone");
            Raise(form.btnSetting, "OnClick", EventArgs.Empty);
            Assert.Equal(MessageConst.W_BACKUP_SETTING_003, messages.Last());
            Assert.Equal(settingText, File.ReadAllText(Setting.iniFileName));
            Assert.Equal(new[] { "D\t" + folder, "F\t" + file }, File.ReadAllLines(targetList));
        }

        [Fact]
        public void GridDeleteRemovesItsRowUnlessLocked()
        {
            // Neither folder exists, yet Load lists both.
            File.WriteAllLines(targetList, new[] { "D\t" + Work + "/1", "D\t" + Work + "/2" });
            Raise(form, "OnLoad", EventArgs.Empty);
            // Deleting the locked trailing row does nothing, while deleting row 0 moves the second
            // path up.
            ClickGrid(2, 2);
            Assert.Equal(new[] { Work + "/1", Work + "/2", "" }, GridPaths());
            ClickGrid(0, 2);
            Assert.Equal(new[] { Work + "/2", "" }, GridPaths());
        }

        [Fact]
        public void ConfirmationCopiesTestFileToDestination()
        {
            Raise(form, "OnLoad", EventArgs.Empty);
            // With no destination chosen, confirmation shows E_BACKUP_COMMAND_001.
            Raise(form.btnConfirmation, "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { MessageConst.E_BACKUP_COMMAND_001 }, messages);

            form.folderBrowserDialog.SelectedPath = Work;
            // The destination button opens the folder dialog, which the timer confirms with
            // SelectedPath Work.
            Raise(form.btnBackupDestination, "OnClick", EventArgs.Empty);
            Assert.Equal(Work, form.txtBackupDestination.Text);
            Raise(form.btnConfirmation, "OnClick", EventArgs.Empty);
            Assert.Equal(MessageConst.I_BACKUP_SETTING_004, messages.Last());
            // After a successful confirmation, no test file is left in the destination or as
            // COPYTEST.txt in the executable folder.
            Assert.Empty(Directory.GetFiles(Work));
            Assert.False(File.Exists(Path.Combine(ExeDir, "COPYTEST.txt")));
        }

        [Fact]
        public void UseMailEnablesFieldsAndTestMailIsSent()
        {
            Raise(form, "OnLoad", EventArgs.Empty);
            // After Load with mail unused, the server field and the send-check button are
            // disabled.
            Assert.False(form.txtSMTPServer.Enabled || form.btnMailSendCheck.Enabled);
            form.chkUseMail.Checked = true;
            Assert.True(form.txtMailAddress.Enabled && form.txtSMTPServer.Enabled && form.txtPort.Enabled && form.txtUserID.Enabled && form.txtPassword.Enabled && form.btnMailSendCheck.Enabled);
            form.chkUseMail.Checked = false;
            Assert.False(form.txtMailAddress.Enabled || form.txtPassword.Enabled || form.btnMailSendCheck.Enabled);

            using (SmtpTestServer smtp = new SmtpTestServer())
            {
                form.chkUseMail.Checked = true;
                form.txtMailAddress.Text = "admin@backup-test.example";
                form.txtSMTPServer.Text = "127.0.0.1";
                form.txtPort.Text = smtp.Port.ToString();
                form.txtUserID.Text = "user";
                // Without a password the button shows W_SEND_MAIL_006.
                Raise(form.btnMailSendCheck, "OnClick", EventArgs.Empty);
                Assert.Equal(new[] { MessageConst.W_SEND_MAIL_006 }, messages);

                form.txtPassword.Text = "pw";
                Raise(form.btnMailSendCheck, "OnClick", EventArgs.Empty);
                string mail = smtp.WaitForMessage();
                Assert.Contains("To: admin@backup-test.example", mail);
                // The attachment carries the text I_BACKUP_SETTING_006, and no ATTACHMENTTEST.txt
                // remains in ERROR_LOG afterwards.
                Assert.Contains(MessageConst.I_BACKUP_SETTING_006, SmtpTestServer.Attachment(mail));
                Assert.Equal(MessageConst.I_SEND_MAIL_001, messages.Last());
                Assert.False(File.Exists(Path.Combine(ExeDir, "ERROR_LOG", "ATTACHMENTTEST.txt")));
            }
        }

        [Fact]
        public void EndClosesFormOnlyOnYes()
        {
            // No keeps the form open; Yes to the same question disposes it.
            answer = DialogResult.No;
            Raise(form.btnEnd, "OnClick", EventArgs.Empty);
            Assert.Equal(new[] { MessageConst.Q_BACKUP_SETTING_001 }, messages);
            Assert.False(form.IsDisposed);
            answer = DialogResult.Yes;
            Raise(form.btnEnd, "OnClick", EventArgs.Empty);
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ShownWithoutProductKeyWarnsAndCloses()
        {
            // Show raises Shown, where the product key is checked. The loop pumps messages for up
            // to 100 rounds of 50 ms (five seconds) until the form is disposed, letting the timer
            // close the error box.
            form.Show();
            for (int i = 0; i < 100 && !form.IsDisposed; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.Equal(new[] { MessageConst.E_BACKUP_SETTING_003 }, messages);
            Assert.True(form.IsDisposed);
        }
    }
}
