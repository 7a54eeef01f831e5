/*
 * Wraps an FpSpread's active sheet with row helpers for the backup-target grid. SetRow fills a
 * path cell and puts setting and delete buttons beside it. AddRow, DelRow and CellLocked insert
 * rows, remove rows and lock single cells. TargetSpread must be assigned before any method is
 * called, because every method goes through its ActiveSheet.
 */
using System;
using FarPoint.Win.Spread;
using FarPoint.Win.Spread.CellType;

namespace MilestoneBackupSetup.Business.Common
{
    /// <summary>
    /// ファイル共通クラス(Spread操作に関する部分)
    /// </summary>
    public class SpreadOperation
    {
        /// <summary>
        /// The grid every method works on; it is null until a caller sets it.
        /// </summary>
        public FpSpread TargetSpread { get; set; }

        /// <summary>
        /// インスタンス
        /// </summary>
        public SpreadOperation()
        {
        }

        /// <summary>
        /// Column 0 holds the path text, column 1 gets a "設定" button and column 2 a "削除" button,
        /// with a new button cell type built on each call.
        /// </summary>
        public void SetRow(int row, string value)
        {
            try
            {
                TargetSpread.ActiveSheet.Cells[row, 0].Text = value;

                FarPoint.Win.Spread.CellType.ButtonCellType settingButtonCellType = new ButtonCellType();
                settingButtonCellType.Text = "設定";
                TargetSpread.ActiveSheet.Cells[row, 1].CellType = settingButtonCellType;


                FarPoint.Win.Spread.CellType.ButtonCellType deleteButtonCellType = new ButtonCellType();
                deleteButtonCellType.Text = "削除";
                TargetSpread.ActiveSheet.Cells[row, 2].CellType = deleteButtonCellType;






            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Callers use it on column 2 to lock or unlock the delete cell of the trailing blank row.
        /// </summary>
        public void CellLocked(int row,int col, bool locked)
        {
            TargetSpread.ActiveSheet.Cells[row, col].Locked = locked;

        }


        /// <summary>
        /// Inserts one empty row at the index, pushing the rows at and after it down by one.
        /// </summary>
        public void AddRow(int row)
        {

            TargetSpread.ActiveSheet.AddRows(row, 1);
        }

        /// <summary>
        /// Removes exactly one row at the index.
        /// </summary>
        public void DelRow(int row)
        {
            TargetSpread.ActiveSheet.Rows.Remove(row, 1);

        }

    }

}
