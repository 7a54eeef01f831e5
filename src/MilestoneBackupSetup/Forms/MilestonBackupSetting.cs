/*
 * Each handler creates a new processing object for its event, hands it this form so it can work on
 * the form's controls, and then calls ControlProsess to run it. The controls are declared internal
 * in the designer part, so code in the same assembly that holds the form can read and set them.
 * The handlers keep no state of their own, and nothing carries over between events.
 */
using System;
using System.Windows.Forms;
using Biz = MilestoneBackupSetup.Business.MilestonBackupSettingBiz;

namespace MilestoneBackupSetup.Forms
{
    /// <summary>
    /// 【MilestoneBackupTools環境設定】画面（各イベントの処理は Business.MilestonBackupSettingBiz の同名クラスが行います）
    /// </summary>
    public partial class MilestonBackupSetting : Form
    {
        public MilestonBackupSetting()
        {
            // Creates the controls and attaches every event handler, including Load and Shown, so
            // it has to run before the form is shown.
            InitializeComponent();
        }

        private void MilestonBackupSetting_Load(object sender, EventArgs e)
        {
            // Load fires before Shown, so this processing object runs before the one built in the
            // Shown handler.
            Biz.MilestonBackupSetting_Load process = new Biz.MilestonBackupSetting_Load(this);
            process.ControlProsess();
        }

        private void MilestonBackupSetting_Shown(object sender, EventArgs e)
        {
            Biz.MilestonBackupSetting_Shown process = new Biz.MilestonBackupSetting_Shown(this);
            process.ControlProsess();
        }

        private void btnBackupDestination_Click(object sender, EventArgs e)
        {
            Biz.btnBackupDestination_Click process = new Biz.btnBackupDestination_Click(this);
            process.ControlProsess();
        }

        private void btnConfirmation_Click(object sender, EventArgs e)
        {
            Biz.btnConfirmation_Click process = new Biz.btnConfirmation_Click(this);
            process.ControlProsess();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            Biz.btnSetting_Click process = new Biz.btnSetting_Click(this);
            process.ControlProsess();
        }

        private void btnEnd_Click(object sender, EventArgs e)
        {
            Biz.btnEnd_Click process = new Biz.btnEnd_Click(this);
            process.ControlProsess();
        }

        private void btnMailSendCheck_Click(object sender, EventArgs e)
        {
            Biz.btnMailSendCheck_Click process = new Biz.btnMailSendCheck_Click(this);
            process.ControlProsess();
        }

        private void chkUseMail_CheckedChanged(object sender, EventArgs e)
        {
            Biz.chkUseMail_CheckedChanged process = new Biz.chkUseMail_CheckedChanged(this);
            process.ControlProsess();
        }

        private void spdBackupTarget_ButtonClicked(object sender, FarPoint.Win.Spread.EditorNotifyEventArgs e)
        {
            // The clicked cell's row and column are the only event data passed on.
            Biz.spdBackupTarget_ButtonClicked process = new Biz.spdBackupTarget_ButtonClicked(this);
            // Both values are set before ControlProsess so they are in place when it runs; the
            // object is not given the event args.
            process.row = e.Row;
            process.col = e.Column;
            process.ControlProsess();
        }
    }
}
