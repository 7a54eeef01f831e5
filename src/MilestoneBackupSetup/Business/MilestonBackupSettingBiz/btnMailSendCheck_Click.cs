/*
 * Sends a test mail using the values on the form. InitialProcess checks that the five mail fields
 * are filled and that the port passes CheckNumString. It stops at the first problem with a warning
 * and clears controlFlg. MainProcess writes the mail values into the MAIL section of
 * MilestoneBackupTools.setting beside the executable, then calls SendMail with TestFlg set. The
 * values stay written whether the send succeeds or fails.
 */
using System;
namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    /// <summary>
    /// 「テスト送信」ボタンのクリックイベント処理クラス
    /// </summary>
    class btnMailSendCheck_Click : MilestoneBackupCommon.Business.ControlProcessCommon
    {

        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public btnMailSendCheck_Click(System.Windows.Forms.Form frm)
        {
            processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;
        }

        /// <summary>
        /// イベント処理前チェック
        /// </summary>
        public override void InitialProcess()
        {
            try
            {

                // Fields are checked in a fixed order: address, SMTP server, port, user ID,
                // password. Only the first empty one is reported, e.g. with the server and
                // password both empty, the server warning appears.
                if (string.IsNullOrEmpty(processForm.txtMailAddress.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("送信先アドレスが未入力です。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }
                if (string.IsNullOrEmpty(processForm.txtSMTPServer.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("SMTPサーバが未入力です。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }
                if (string.IsNullOrEmpty(processForm.txtPort.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("ポート番号が未入力です。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }
                if (string.IsNullOrEmpty(processForm.txtUserID.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("ユーザIDが未入力です。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }
                if (string.IsNullOrEmpty(processForm.txtPassword.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("パスワードが未入力です。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }

                Milestone.Utility.StringUtil stringUtil = new Milestone.Utility.StringUtil();
                // The numeric check runs only after all five fields are known to be non-empty.
                if (!stringUtil.CheckNumString(processForm.txtPort.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("ポート番号は数値を入力してください。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }



            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 処理
        /// </summary>
        public override void MainProcess()
        {
            try
            {
                Milestone.Utility.IniFileUtil iniFileUtil = new Milestone.Utility.IniFileUtil();
                Milestone.Utility.SystemUtil systemUtil = new Milestone.Utility.SystemUtil();

                // The file is written directly through IniFileUtil here, not through
                // EnvironmentalGetOrSetting.
                iniFileUtil.iniFileName = systemUtil.GetExePath() + "\\MilestoneBackupTools.setting";

                //メール送受信情報を設定ファイルに設定
                string useMail = "0";
                // USE_MAIL follows the checkbox, "1" when checked and "0" otherwise; the checkbox
                // is not part of the checks.
                if (processForm.chkUseMail.Checked)
                {
                    useMail = "1";
                }
                iniFileUtil.SetIni("MAIL", "USE_MAIL", useMail);
                iniFileUtil.SetIni("MAIL", "MAIL_ADRESS", processForm.txtMailAddress.Text.Trim());
                iniFileUtil.SetIni("MAIL", "SMTP_SERVER", processForm.txtSMTPServer.Text.Trim());
                iniFileUtil.SetIni("MAIL", "PORT", processForm.txtPort.Text.Trim());
                iniFileUtil.SetIni("MAIL", "USER_ID", processForm.txtUserID.Text.Trim());

                // Only the password goes through StringEncode; the other values are stored as
                // plain trimmed text.
                iniFileUtil.SetIni("MAIL", "PASSWORD", systemUtil.StringEncode(processForm.txtPassword.Text.Trim()));

                //メール送受信テスト
                MilestoneBackupCommon.Common.SendMail sendMail = new MilestoneBackupCommon.Common.SendMail();

                // An exception from the send is shown as a warning with its message and does not
                // reach the outer catch; errorFlag only decides whether the success message
                // appears.
                bool errorFlag = false;
                try
                {
                    sendMail.TestFlg = true;
                    sendMail.SendErrorMail();
                }
                catch (Exception ex)
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage(ex.Message, "", "MilestoneBackupSetting");
                    errorFlag = true;
                }

                if (!errorFlag)
                {
                    Milestone.Dialog.DialogMessage.ShowInfoMessage("メール送信テストに成功しました。\r\n"+ "メーラーでメールの受信を確認してください。", "", "MilestoneBackupSetting");
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
