// 商用グリッド FarPoint Spread の代替（スタブ）: 行の集まり
namespace FarPoint.Win.Spread
{
    /// <summary>
    /// シートの行
    /// </summary>
    public class Rows
    {
        private readonly SheetView sheet;

        internal Rows(SheetView sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// 行数
        /// </summary>
        public int Count
        {
            get { return sheet.RowCount; }
        }

        /// <summary>
        /// 指定行から指定行数を削除
        /// </summary>
        public void Remove(int row, int count)
        {
            sheet.RemoveRows(row, count);
        }
    }
}
