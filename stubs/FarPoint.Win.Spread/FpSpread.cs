// 商用グリッド FarPoint Spread の代替（スタブ）: グリッドコントロール
using System;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// グリッドコントロール（ActiveSheetの内容を表示します。ボタンセルを押すとButtonClicked、文字列セルは入力できます）
    /// </summary>
    public class FpSpread : DataGridView
    {
        private SheetView activeSheet;

        /// <summary>
        /// シート内容の表示中（入力内容のシートへの反映を行わない）
        /// </summary>
        private bool showing;

        public FpSpread()
        {
            Sheets = new SheetViewCollection(this);
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ColumnHeadersVisible = false;
            RowHeadersVisible = false;
        }

        /// <summary>
        /// ロックされていないボタンセルが押された時に発生
        /// </summary>
        public event EventHandler<EditorNotifyEventArgs> ButtonClicked;

        public SheetViewCollection Sheets { get; private set; }

        /// <summary>
        /// 表示中のシート
        /// </summary>
        public SheetView ActiveSheet
        {
            get { return activeSheet; }
        }

        internal void OnSheetAdded(SheetView sheet)
        {
            // In this stub only the first sheet added becomes ActiveSheet, and only that sheet's
            // changes are redrawn, with no setter to switch sheets. This is unlike FarPoint
            // Spread, where ActiveSheet can be set to change the sheet shown.
            if (activeSheet == null)
            {
                activeSheet = sheet;
                sheet.Changed += (sender, e) => ShowSheet();
                ShowSheet();
            }
        }

        /// <summary>
        /// シートの内容を表示（1列目は残りの幅いっぱいに表示）
        /// </summary>
        private void ShowSheet()
        {
            showing = true;
            Rows.Clear();
            ColumnCount = activeSheet.ColumnCount;
            if (ColumnCount > 0)
            {
                Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            for (int row = 0; row < activeSheet.RowCount; row++)
            {
                Rows.Add();
                for (int column = 0; column < ColumnCount; column++)
                {
                    Cell cell = activeSheet.Cells[row, column];
                    ButtonCellType button = cell.CellType as ButtonCellType;
                    if (button != null)
                    {
                        this[column, row] = new DataGridViewButtonCell();
                        this[column, row].Value = button.Text;
                    }
                    else
                    {
                        this[column, row].Value = cell.Text;
                    }
                    this[column, row].ReadOnly = cell.Locked || button != null;
                }
            }
            showing = false;
        }

        protected override void OnCellValueChanged(DataGridViewCellEventArgs e)
        {
            base.OnCellValueChanged(e);
            if (!showing && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                activeSheet.Cells[e.RowIndex, e.ColumnIndex].SetEditedText(Convert.ToString(this[e.ColumnIndex, e.RowIndex].Value));
            }
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            Cell cell = activeSheet.Cells[e.RowIndex, e.ColumnIndex];
            if (cell.CellType is ButtonCellType && !cell.Locked && ButtonClicked != null)
            {
                ButtonClicked(this, new EditorNotifyEventArgs(e.RowIndex, e.ColumnIndex));
            }
        }
    }
}
