// 商用グリッド FarPoint Spread の代替（スタブ）: セルの集まり
namespace FarPoint.Win.Spread
{
    /// <summary>
    /// シートのセル（Cells[行, 列]）
    /// </summary>
    public class Cells
    {
        private readonly SheetView sheet;

        internal Cells(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int row, int column]
        {
            get { return sheet.GetCell(row, column); }
        }
    }
}
