// 商用グリッド FarPoint Spread の代替（スタブ）: シート
using System;
using System.Collections.Generic;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// シート（行と列のセルを持ち、変更をFpSpreadの表示に伝えます）
    /// </summary>
    public class SheetView
    {
        private readonly List<List<Cell>> rows = new List<List<Cell>>();

        /// <summary>
        /// 内容が変わった時に発生
        /// </summary>
        internal event EventHandler Changed;

        public SheetView()
        {
            Cells = new Cells(this);
            Rows = new Rows(this);
        }

        public Cells Cells { get; private set; }

        public Rows Rows { get; private set; }

        /// <summary>
        /// 列数
        /// </summary>
        public int ColumnCount { get; set; }

        /// <summary>
        /// 行数
        /// </summary>
        public int RowCount
        {
            get { return rows.Count; }
            set
            {
                if (value > rows.Count)
                {
                    AddRows(rows.Count, value - rows.Count);
                }
                else
                {
                    RemoveRows(value, rows.Count - value);
                }
            }
        }

        /// <summary>
        /// 指定行の位置に空行を挿入
        /// </summary>
        public void AddRows(int row, int count)
        {
            for (int i = 0; i < count; i++)
            {
                rows.Insert(row, new List<Cell>());
            }
            OnChanged();
        }

        internal void RemoveRows(int row, int count)
        {
            rows.RemoveRange(row, count);
            OnChanged();
        }

        internal Cell GetCell(int row, int column)
        {
            while (rows[row].Count <= column)
            {
                rows[row].Add(new Cell(this));
            }
            return rows[row][column];
        }

        internal void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
}
