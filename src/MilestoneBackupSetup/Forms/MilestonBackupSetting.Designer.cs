namespace MilestoneBackupSetup.Forms
{
    partial class MilestonBackupSetting
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBackupTime = new System.Windows.Forms.Label();
            this.cmbBackupTimeH = new System.Windows.Forms.ComboBox();
            this.lblHour = new System.Windows.Forms.Label();
            this.cmbBackupTimeM = new System.Windows.Forms.ComboBox();
            this.lblMinute = new System.Windows.Forms.Label();
            this.lblBackupDestination = new System.Windows.Forms.Label();
            this.txtBackupDestination = new System.Windows.Forms.TextBox();
            this.btnBackupDestination = new System.Windows.Forms.Button();
            this.btnConfirmation = new System.Windows.Forms.Button();
            this.lblGenerationsNum = new System.Windows.Forms.Label();
            this.cmbGenerationsNum = new System.Windows.Forms.ComboBox();
            this.grpBackupMode = new System.Windows.Forms.GroupBox();
            this.rdoModeDifference = new System.Windows.Forms.RadioButton();
            this.rdoModeOverwrite = new System.Windows.Forms.RadioButton();
            this.chkShutdown = new System.Windows.Forms.CheckBox();
            this.lblBackupTarget = new System.Windows.Forms.Label();
            this.grpMail = new System.Windows.Forms.GroupBox();
            this.chkUseMail = new System.Windows.Forms.CheckBox();
            this.btnMailSendCheck = new System.Windows.Forms.Button();
            this.lblMailAddress = new System.Windows.Forms.Label();
            this.txtMailAddress = new System.Windows.Forms.TextBox();
            this.lblSMTPServer = new System.Windows.Forms.Label();
            this.txtSMTPServer = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnSetting = new System.Windows.Forms.Button();
            this.btnEnd = new System.Windows.Forms.Button();
            this.spdBackupTarget = new FarPoint.Win.Spread.FpSpread();
            this.spdBackupTarget_Sheet1 = new FarPoint.Win.Spread.SheetView();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.grpBackupMode.SuspendLayout();
            this.grpMail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spdBackupTarget)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBackupTime
            // 
            this.lblBackupTime.AutoSize = true;
            this.lblBackupTime.Location = new System.Drawing.Point(12, 18);
            this.lblBackupTime.Name = "lblBackupTime";
            this.lblBackupTime.Size = new System.Drawing.Size(150, 15);
            this.lblBackupTime.TabIndex = 0;
            this.lblBackupTime.Text = "バックアップ実行時刻";
            // 
            // cmbBackupTimeH
            // 
            this.cmbBackupTimeH.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBackupTimeH.Items.AddRange(new object[] { "00", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22", "23" });
            this.cmbBackupTimeH.Location = new System.Drawing.Point(170, 15);
            this.cmbBackupTimeH.Name = "cmbBackupTimeH";
            this.cmbBackupTimeH.Size = new System.Drawing.Size(60, 23);
            this.cmbBackupTimeH.TabIndex = 1;
            // 
            // lblHour
            // 
            this.lblHour.AutoSize = true;
            this.lblHour.Location = new System.Drawing.Point(235, 18);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(20, 15);
            this.lblHour.TabIndex = 2;
            this.lblHour.Text = "時";
            // 
            // cmbBackupTimeM
            // 
            this.cmbBackupTimeM.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBackupTimeM.Items.AddRange(new object[] { "00", "10", "20", "30", "40", "50" });
            this.cmbBackupTimeM.Location = new System.Drawing.Point(260, 15);
            this.cmbBackupTimeM.Name = "cmbBackupTimeM";
            this.cmbBackupTimeM.Size = new System.Drawing.Size(60, 23);
            this.cmbBackupTimeM.TabIndex = 3;
            // 
            // lblMinute
            // 
            this.lblMinute.AutoSize = true;
            this.lblMinute.Location = new System.Drawing.Point(325, 18);
            this.lblMinute.Name = "lblMinute";
            this.lblMinute.Size = new System.Drawing.Size(20, 15);
            this.lblMinute.TabIndex = 4;
            this.lblMinute.Text = "分";
            // 
            // lblBackupDestination
            // 
            this.lblBackupDestination.AutoSize = true;
            this.lblBackupDestination.Location = new System.Drawing.Point(12, 53);
            this.lblBackupDestination.Name = "lblBackupDestination";
            this.lblBackupDestination.Size = new System.Drawing.Size(150, 15);
            this.lblBackupDestination.TabIndex = 5;
            this.lblBackupDestination.Text = "バックアップ先フォルダ";
            // 
            // txtBackupDestination
            // 
            this.txtBackupDestination.Location = new System.Drawing.Point(170, 50);
            this.txtBackupDestination.Name = "txtBackupDestination";
            this.txtBackupDestination.Size = new System.Drawing.Size(330, 23);
            this.txtBackupDestination.TabIndex = 6;
            // 
            // btnBackupDestination
            // 
            this.btnBackupDestination.Location = new System.Drawing.Point(505, 48);
            this.btnBackupDestination.Name = "btnBackupDestination";
            this.btnBackupDestination.Size = new System.Drawing.Size(60, 27);
            this.btnBackupDestination.TabIndex = 7;
            this.btnBackupDestination.Text = "参照...";
            this.btnBackupDestination.Click += new System.EventHandler(this.btnBackupDestination_Click);
            // 
            // btnConfirmation
            // 
            this.btnConfirmation.Location = new System.Drawing.Point(570, 48);
            this.btnConfirmation.Name = "btnConfirmation";
            this.btnConfirmation.Size = new System.Drawing.Size(70, 27);
            this.btnConfirmation.TabIndex = 8;
            this.btnConfirmation.Text = "確認";
            this.btnConfirmation.Click += new System.EventHandler(this.btnConfirmation_Click);
            // 
            // lblGenerationsNum
            // 
            this.lblGenerationsNum.AutoSize = true;
            this.lblGenerationsNum.Location = new System.Drawing.Point(12, 88);
            this.lblGenerationsNum.Name = "lblGenerationsNum";
            this.lblGenerationsNum.Size = new System.Drawing.Size(150, 15);
            this.lblGenerationsNum.TabIndex = 9;
            this.lblGenerationsNum.Text = "バックアップ世代数";
            // 
            // cmbGenerationsNum
            // 
            this.cmbGenerationsNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGenerationsNum.Location = new System.Drawing.Point(170, 85);
            this.cmbGenerationsNum.Name = "cmbGenerationsNum";
            this.cmbGenerationsNum.Size = new System.Drawing.Size(60, 23);
            this.cmbGenerationsNum.TabIndex = 10;
            // 
            // grpBackupMode
            // 
            this.grpBackupMode.Controls.Add(this.rdoModeDifference);
            this.grpBackupMode.Controls.Add(this.rdoModeOverwrite);
            this.grpBackupMode.Location = new System.Drawing.Point(12, 115);
            this.grpBackupMode.Name = "grpBackupMode";
            this.grpBackupMode.Size = new System.Drawing.Size(628, 50);
            this.grpBackupMode.TabIndex = 11;
            this.grpBackupMode.Text = "バックアップモード";
            // 
            // rdoModeDifference
            // 
            this.rdoModeDifference.Location = new System.Drawing.Point(15, 20);
            this.rdoModeDifference.Name = "rdoModeDifference";
            this.rdoModeDifference.Size = new System.Drawing.Size(170, 20);
            this.rdoModeDifference.TabIndex = 12;
            this.rdoModeDifference.Text = "差分バックアップ";
            // 
            // rdoModeOverwrite
            // 
            this.rdoModeOverwrite.Location = new System.Drawing.Point(200, 20);
            this.rdoModeOverwrite.Name = "rdoModeOverwrite";
            this.rdoModeOverwrite.Size = new System.Drawing.Size(170, 20);
            this.rdoModeOverwrite.TabIndex = 13;
            this.rdoModeOverwrite.Text = "上書きバックアップ";
            // 
            // chkShutdown
            // 
            this.chkShutdown.Location = new System.Drawing.Point(12, 175);
            this.chkShutdown.Name = "chkShutdown";
            this.chkShutdown.Size = new System.Drawing.Size(300, 20);
            this.chkShutdown.TabIndex = 14;
            this.chkShutdown.Text = "バックアップ後にシャットダウンする";
            // 
            // lblBackupTarget
            // 
            this.lblBackupTarget.AutoSize = true;
            this.lblBackupTarget.Location = new System.Drawing.Point(12, 205);
            this.lblBackupTarget.Name = "lblBackupTarget";
            this.lblBackupTarget.Size = new System.Drawing.Size(300, 15);
            this.lblBackupTarget.TabIndex = 15;
            this.lblBackupTarget.Text = "バックアップ対象フォルダ・ファイル";
            // 
            // grpMail
            // 
            this.grpMail.Controls.Add(this.chkUseMail);
            this.grpMail.Controls.Add(this.btnMailSendCheck);
            this.grpMail.Controls.Add(this.lblMailAddress);
            this.grpMail.Controls.Add(this.txtMailAddress);
            this.grpMail.Controls.Add(this.lblSMTPServer);
            this.grpMail.Controls.Add(this.txtSMTPServer);
            this.grpMail.Controls.Add(this.lblPort);
            this.grpMail.Controls.Add(this.txtPort);
            this.grpMail.Controls.Add(this.lblUserID);
            this.grpMail.Controls.Add(this.txtUserID);
            this.grpMail.Controls.Add(this.lblPassword);
            this.grpMail.Controls.Add(this.txtPassword);
            this.grpMail.Location = new System.Drawing.Point(12, 385);
            this.grpMail.Name = "grpMail";
            this.grpMail.Size = new System.Drawing.Size(628, 145);
            this.grpMail.TabIndex = 16;
            this.grpMail.Text = "エラー通知メール";
            // 
            // chkUseMail
            // 
            this.chkUseMail.Location = new System.Drawing.Point(15, 20);
            this.chkUseMail.Name = "chkUseMail";
            this.chkUseMail.Size = new System.Drawing.Size(200, 20);
            this.chkUseMail.TabIndex = 17;
            this.chkUseMail.Text = "メールを使用する";
            this.chkUseMail.CheckedChanged += new System.EventHandler(this.chkUseMail_CheckedChanged);
            // 
            // btnMailSendCheck
            // 
            this.btnMailSendCheck.Location = new System.Drawing.Point(510, 15);
            this.btnMailSendCheck.Name = "btnMailSendCheck";
            this.btnMailSendCheck.Size = new System.Drawing.Size(100, 27);
            this.btnMailSendCheck.TabIndex = 18;
            this.btnMailSendCheck.Text = "テスト送信";
            this.btnMailSendCheck.Click += new System.EventHandler(this.btnMailSendCheck_Click);
            // 
            // lblMailAddress
            // 
            this.lblMailAddress.AutoSize = true;
            this.lblMailAddress.Location = new System.Drawing.Point(15, 53);
            this.lblMailAddress.Name = "lblMailAddress";
            this.lblMailAddress.Size = new System.Drawing.Size(100, 15);
            this.lblMailAddress.TabIndex = 19;
            this.lblMailAddress.Text = "送信先アドレス";
            // 
            // txtMailAddress
            // 
            this.txtMailAddress.Location = new System.Drawing.Point(120, 50);
            this.txtMailAddress.Name = "txtMailAddress";
            this.txtMailAddress.Size = new System.Drawing.Size(200, 23);
            this.txtMailAddress.TabIndex = 20;
            // 
            // lblSMTPServer
            // 
            this.lblSMTPServer.AutoSize = true;
            this.lblSMTPServer.Location = new System.Drawing.Point(330, 53);
            this.lblSMTPServer.Name = "lblSMTPServer";
            this.lblSMTPServer.Size = new System.Drawing.Size(85, 15);
            this.lblSMTPServer.TabIndex = 21;
            this.lblSMTPServer.Text = "SMTPサーバ";
            // 
            // txtSMTPServer
            // 
            this.txtSMTPServer.Location = new System.Drawing.Point(420, 50);
            this.txtSMTPServer.Name = "txtSMTPServer";
            this.txtSMTPServer.Size = new System.Drawing.Size(190, 23);
            this.txtSMTPServer.TabIndex = 22;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(15, 83);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(100, 15);
            this.lblPort.TabIndex = 23;
            this.lblPort.Text = "ポート番号";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(120, 80);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(60, 23);
            this.txtPort.TabIndex = 24;
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(15, 113);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(100, 15);
            this.lblUserID.TabIndex = 25;
            this.lblUserID.Text = "ユーザID";
            // 
            // txtUserID
            // 
            this.txtUserID.Location = new System.Drawing.Point(120, 110);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(200, 23);
            this.txtUserID.TabIndex = 26;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(330, 113);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(85, 15);
            this.lblPassword.TabIndex = 27;
            this.lblPassword.Text = "パスワード";
            // 
            // txtPassword
            // 
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Location = new System.Drawing.Point(420, 110);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(190, 23);
            this.txtPassword.TabIndex = 28;
            // 
            // btnSetting
            // 
            this.btnSetting.Location = new System.Drawing.Point(460, 545);
            this.btnSetting.Name = "btnSetting";
            this.btnSetting.Size = new System.Drawing.Size(85, 30);
            this.btnSetting.TabIndex = 29;
            this.btnSetting.Text = "設定";
            this.btnSetting.Click += new System.EventHandler(this.btnSetting_Click);
            // 
            // btnEnd
            // 
            this.btnEnd.Location = new System.Drawing.Point(555, 545);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new System.Drawing.Size(85, 30);
            this.btnEnd.TabIndex = 30;
            this.btnEnd.Text = "終了";
            this.btnEnd.Click += new System.EventHandler(this.btnEnd_Click);
            // 
            // spdBackupTarget
            // 
            this.spdBackupTarget.Location = new System.Drawing.Point(12, 225);
            this.spdBackupTarget.Name = "spdBackupTarget";
            this.spdBackupTarget.Sheets.AddRange(new FarPoint.Win.Spread.SheetView[] { this.spdBackupTarget_Sheet1 });
            this.spdBackupTarget.Size = new System.Drawing.Size(628, 150);
            this.spdBackupTarget.TabIndex = 31;
            this.spdBackupTarget.ButtonClicked += new System.EventHandler<FarPoint.Win.Spread.EditorNotifyEventArgs>(this.spdBackupTarget_ButtonClicked);
            // 
            // spdBackupTarget_Sheet1（パス、設定ボタン、削除ボタンの3列。最初は空行1行）
            // 
            this.spdBackupTarget_Sheet1.ColumnCount = 3;
            this.spdBackupTarget_Sheet1.RowCount = 1;
            // 
            // MilestonBackupSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(652, 587);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.btnSetting);
            this.Controls.Add(this.grpMail);
            this.Controls.Add(this.spdBackupTarget);
            this.Controls.Add(this.lblBackupTarget);
            this.Controls.Add(this.chkShutdown);
            this.Controls.Add(this.grpBackupMode);
            this.Controls.Add(this.cmbGenerationsNum);
            this.Controls.Add(this.lblGenerationsNum);
            this.Controls.Add(this.btnConfirmation);
            this.Controls.Add(this.btnBackupDestination);
            this.Controls.Add(this.txtBackupDestination);
            this.Controls.Add(this.lblBackupDestination);
            this.Controls.Add(this.lblMinute);
            this.Controls.Add(this.cmbBackupTimeM);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.cmbBackupTimeH);
            this.Controls.Add(this.lblBackupTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MilestonBackupSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MilestoneBackupTools環境設定";
            this.Load += new System.EventHandler(this.MilestonBackupSetting_Load);
            this.Shown += new System.EventHandler(this.MilestonBackupSetting_Shown);
            this.grpBackupMode.ResumeLayout(false);
            this.grpBackupMode.PerformLayout();
            this.grpMail.ResumeLayout(false);
            this.grpMail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spdBackupTarget)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label lblBackupTime;
        internal System.Windows.Forms.ComboBox cmbBackupTimeH;
        internal System.Windows.Forms.Label lblHour;
        internal System.Windows.Forms.ComboBox cmbBackupTimeM;
        internal System.Windows.Forms.Label lblMinute;
        internal System.Windows.Forms.Label lblBackupDestination;
        internal System.Windows.Forms.TextBox txtBackupDestination;
        internal System.Windows.Forms.Button btnBackupDestination;
        internal System.Windows.Forms.Button btnConfirmation;
        internal System.Windows.Forms.Label lblGenerationsNum;
        internal System.Windows.Forms.ComboBox cmbGenerationsNum;
        internal System.Windows.Forms.GroupBox grpBackupMode;
        internal System.Windows.Forms.RadioButton rdoModeDifference;
        internal System.Windows.Forms.RadioButton rdoModeOverwrite;
        internal System.Windows.Forms.CheckBox chkShutdown;
        internal System.Windows.Forms.Label lblBackupTarget;
        internal System.Windows.Forms.GroupBox grpMail;
        internal System.Windows.Forms.CheckBox chkUseMail;
        internal System.Windows.Forms.Button btnMailSendCheck;
        internal System.Windows.Forms.Label lblMailAddress;
        internal System.Windows.Forms.TextBox txtMailAddress;
        internal System.Windows.Forms.Label lblSMTPServer;
        internal System.Windows.Forms.TextBox txtSMTPServer;
        internal System.Windows.Forms.Label lblPort;
        internal System.Windows.Forms.TextBox txtPort;
        internal System.Windows.Forms.Label lblUserID;
        internal System.Windows.Forms.TextBox txtUserID;
        internal System.Windows.Forms.Label lblPassword;
        internal System.Windows.Forms.TextBox txtPassword;
        internal System.Windows.Forms.Button btnSetting;
        internal System.Windows.Forms.Button btnEnd;
        internal FarPoint.Win.Spread.FpSpread spdBackupTarget;
        internal FarPoint.Win.Spread.SheetView spdBackupTarget_Sheet1;
        internal System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
