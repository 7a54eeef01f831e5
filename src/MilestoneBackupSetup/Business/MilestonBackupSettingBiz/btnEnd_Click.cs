/*
 * Closes the settings form after a Yes answer to a confirmation; nothing on the form is saved
 * here.
 */
namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    /// <summary>
    /// 「終了」ボタンのクリックイベント処理クラス
    /// </summary>
    class btnEnd_Click : MilestoneBackupCommon.Business.ControlProcessCommon
    {

        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public btnEnd_Click(System.Windows.Forms.Form frm)
        {
            processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;
        }
        
        /// <summary>
        /// 登録処理
        /// </summary>
        public override void MainProcess()
        {

            // Any answer other than Yes leaves the form open.
            if (Milestone.Dialog.DialogMessage.ShowConfirmDialog("設定画面を終了します。よろしいですか？", "", "MilestoneBackupSetting") == System.Windows.Forms.DialogResult.Yes)
            {
                processForm.Close();
            }

        }

    }
}
