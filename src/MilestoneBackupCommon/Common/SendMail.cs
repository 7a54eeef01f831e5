/*
 * Sends a notification mail built from the settings. In normal mode it attaches the current error
 * log; in test mode it attaches a generated test file. TestFlg selects the mode, and it changes
 * the subject, body and attachment, and deletes the test file after a successful send. The
 * settings are re-read on every call. A USE_MAIL of "0" returns before any file is touched.
 */
using Milestone.Utility;
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;

namespace MilestoneBackupCommon.Common
{
    public class SendMail
    {
        /// <summary>
        /// iniファイルユーティリティ
        /// </summary>
        private IniFileUtil iniFileUtil;
        public SendMail()
        {
            iniFileUtil = new IniFileUtil();
            this.TestFlg = false;
        }

        public bool TestFlg { get; set; }

        /// <summary>
        /// メールを送信します。
        /// </summary>
        public void SendErrorMail()
        {
            MailMessage msg = null;
            SmtpClient sc = null;
            try
            {
                FileUtil fileUtil = new FileUtil();
                SystemUtil systemUtil = new SystemUtil();
                EnvironmentalGetOrSetting environmentalGetOrSetting = new EnvironmentalGetOrSetting();
                environmentalGetOrSetting.getSetupData();


                //メール利用可否情報
                String useMail = environmentalGetOrSetting.useMail;
                // Only the exact string "0" disables mail; an empty value or any other value goes
                // on to send.
                if (useMail == "0")
                {
                    return;
                }
                //送信先メールアドレス
                String mailAddress = environmentalGetOrSetting.mailAddress;

                //SMTP情報
                String smtpServer = environmentalGetOrSetting.smtpServer;
                String smtpPort = environmentalGetOrSetting.smtpPort;
                String userID = environmentalGetOrSetting.userID;
                String passWord = environmentalGetOrSetting.passWord;
                String mailSubject = environmentalGetOrSetting.mailSubject;
                String mailContents = environmentalGetOrSetting.mailContents;

                String errorLogFile = environmentalGetOrSetting.errorLogFile;


                //実行ファイルパス取得
                string errorFolder = systemUtil.GetExePath() + @"\ERROR_LOG";
                // If the ERROR_LOG folder cannot be created, the files go straight into the exe
                // folder instead.
                if (!System.IO.Directory.Exists(errorFolder))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(errorFolder);
                    }
                    catch(Exception)
                    {
                        errorFolder = systemUtil.GetExePath();
                    }
                }
                string fileName="";
                //メール送信テストファイルの場合
                if (TestFlg)
                {
                    fileName = errorFolder + @"\ATTACHMENTTEST.txt";
                    fileUtil.OpenTxtFile(fileName, "W", System.Text.Encoding.UTF8);
                    fileUtil.WriteLine(System.DateTime.Now.ToString() + "\r\n" + MessageConst.I_BACKUP_SETTING_002 + "\r\n" + MessageConst.I_BACKUP_SETTING_006);
                    fileUtil.Flush();
                    fileUtil.CloseTxtFile();
                }
                else
                {
                    if (!string.IsNullOrEmpty(errorLogFile))
                    {
                        // The log is moved, not copied, so it no longer sits in the exe folder
                        // afterwards. Example: "err.log" becomes "err.log_<date>_<time>.txt", with
                        // culture-formatted date and time digits and their separators removed. If
                        // the source file is missing, File.Move throws and no mail is sent.
                        fileName = errorFolder + @"\" + errorLogFile + @"_" + System.DateTime.Now.ToShortDateString().Replace("/", "") + @"_" + System.DateTime.Now.ToLongTimeString().Replace(":", "") + @".txt"; ;
                        System.IO.File.Move(systemUtil.GetExePath() + @"\" + errorLogFile, fileName);
                    }
                }

                msg = new MailMessage();
                msg.From = new MailAddress("error-text@backup-notice.example");
                msg.To.Add(new MailAddress(environmentalGetOrSetting.mailAddress));
                if (TestFlg)
                {
                    msg.Subject = "メール送信テストメール";
                    msg.Body = "バックアップツールのメール送信テストで送信されたメールです。";
                }
                else
                {
                    msg.Subject = mailSubject;
                    // "%D%" becomes the current date and time and "%S%" the machine name. A null
                    // mailContents throws here.
                    msg.Body = mailContents.Replace("%D%", System.DateTime.Now.ToString()).Replace("%S%", systemUtil.GetMachineName());
                }

                //添付ファイル
                if (!string.IsNullOrEmpty(fileName))
                {
                    Attachment data = new Attachment(fileName);
                    data.ContentType = new ContentType("image/jpeg");
                    // The second assignment replaces the first, so the attachment goes out as
                    // UTF-8 plain text.
                    data.ContentType = new ContentType("text/plain; charset=utf-8");
                    msg.Attachments.Add(data);
                }
                
                sc = new SmtpClient();
                sc.Host = smtpServer;
                // int.Parse throws on an empty or non-numeric port. SSL is always enabled for this
                // client.
                sc.Port = int.Parse(smtpPort);
                sc.Credentials = new NetworkCredential(userID, passWord);
                sc.EnableSsl = true;
                sc.Send(msg);
                // Disposing the message releases the attachment's open file, which would otherwise
                // block the File.Delete of the test file below.
                msg.Dispose();
                sc.Dispose();
                if (TestFlg)
                {
                    System.IO.File.Delete(fileName);
                }
            }
            catch (Exception exc)
            {
                // On any failure both objects are disposed and the exception is rethrown. A
                // created test file or an already moved log file stays where it is.
                msg?.Dispose();
                sc?.Dispose();
                throw exc;
            }
        }
    }
}
