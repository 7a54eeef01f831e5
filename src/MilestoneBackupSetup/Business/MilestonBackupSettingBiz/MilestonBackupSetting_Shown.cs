/*
 * Checks the product key when the settings form is first shown, and closes the form if the check
 * fails. The key is read from the registry through ProductKeyManagement, decoded with StringDecode
 * and compared with one fixed expected string. Both failure cases show the same warning, clear
 * controlFlg and close the form.
 */
using System;


namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    class MilestonBackupSetting_Shown : MilestoneBackupCommon.Business.ControlProcessCommon
    {

        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public MilestonBackupSetting_Shown(System.Windows.Forms.Form frm)
        {
            processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;
        }

        /// <summary>
        /// 初回表示
        /// </summary>
        public override void MainProcess()
        {
            try
            {
                Milestone.Utility.SystemUtil su = new Milestone.Utility.SystemUtil();

                MilestoneBackupCommon.Common.ProductKeyManagement productKeyManagement = new MilestoneBackupCommon.Common.ProductKeyManagement();

                // A false return means no key could be read, so the decode step is never reached.
                if (!productKeyManagement.getProductkeyFromRegitry())
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("プロダクトキーが確認できないため使用できません。","","MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない

                    processForm.Close();
                    return;

                }

                string productKeyStr = productKeyManagement.ProductKeyStr;
                // Decoded with the second argument true; an empty result or any mismatch is
                // treated the same as a missing key.
                productKeyStr = su.StringDecode(productKeyStr,true);

                if ((string.IsNullOrEmpty(productKeyStr)) || (productKeyStr != "PRODUCT_KEY_PLACEHOLDER"))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("プロダクトキーが確認できないため使用できません。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない

                    processForm.Close();
                    return;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
