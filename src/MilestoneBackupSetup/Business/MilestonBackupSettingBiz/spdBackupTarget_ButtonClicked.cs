/*
 * Handles button clicks in the backup-target grid, with row and col set by the caller before
 * MainProcess. Column 1, the setting button, picks a folder in the shared dialog and writes it to
 * that row. Column 2, the delete button, removes the row. Picking a folder on the last row makes
 * it a normal row and appends a new blank, locked row, so the grid keeps an empty row at its end.
 */
using System;

using Milestone.Utility;
using MilestoneBackupSetup.Business.Common;

namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    public class spdBackupTarget_ButtonClicked : MilestoneBackupCommon.Business.ControlProcessCommon
    {
        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// Column of the clicked button; only 1 and 2 lead to any action.
        /// </summary>
        public int col { get; set; }

        public int row { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public spdBackupTarget_ButtonClicked(System.Windows.Forms.Form frm)
        {
            processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        public override void MainProcess()
        {
            try
            {
                MilestoneBackupSetup.Business.Common.SpreadOperation spreadOperation = new MilestoneBackupSetup.Business.Common.SpreadOperation();
                spreadOperation.TargetSpread = processForm.spdBackupTarget;

                //バックアップ対象場所指定
                if (col == 1)
                {
                
                    processForm.folderBrowserDialog.Description = "フォルダを指定してください。";

                    if (processForm.folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {

                        // SetRow rebuilds the button cells as well as writing the path.
                        spreadOperation.SetRow(row, processForm.folderBrowserDialog.SelectedPath);


                        // Example: with RowCount 3, a pick on row 2 unlocks row 2's delete cell,
                        // inserts row 3 and makes it the new blank row; a pick on an earlier row
                        // only replaces its path.
                        if (processForm.spdBackupTarget.ActiveSheet.RowCount-1==row)
                        {
                            spreadOperation.CellLocked(row, 2,false);
                            spreadOperation.AddRow(row+1);

                            spreadOperation.SetRow(row + 1, "");
                            spreadOperation.CellLocked(row + 1, 2, true);

                        }



                    }
                }
                else if(col==2)
                {
                    // Removes the row at once, with no confirmation.
                    spreadOperation.DelRow(row);
                }


            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
