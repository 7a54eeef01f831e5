/*
 * Enables or disables the six mail controls, the five mail text boxes and the test-send button,
 * together with the checkbox. Their text is left as it is, so values typed earlier remain while
 * the controls are disabled.
 */
namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    /// <summary>
    /// 「メールを使用する」CheckBoxのチェックを変更処理クラス
    /// </summary>
    class chkUseMail_CheckedChanged : MilestoneBackupCommon.Business.ControlProcessCommon
    {

        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public chkUseMail_CheckedChanged(System.Windows.Forms.Form frm)
        {
            processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        public override void MainProcess()
        {

            // The same rule MilestonBackupSetting_Load applies when it shows the stored useMail
            // value.
            if (processForm.chkUseMail.Checked)
            {
                processForm.txtMailAddress.Enabled = true;
                processForm.txtSMTPServer.Enabled = true;
                processForm.txtPort.Enabled = true;
                processForm.txtUserID.Enabled = true;
                processForm.txtPassword.Enabled = true;
                processForm.btnMailSendCheck.Enabled = true;
            }
            else
            {
                processForm.txtMailAddress.Enabled = false;
                processForm.txtSMTPServer.Enabled = false;
                processForm.txtPort.Enabled = false;
                processForm.txtUserID.Enabled = false;
                processForm.txtPassword.Enabled = false;
                processForm.btnMailSendCheck.Enabled = false;
            }

        }

    }
}
