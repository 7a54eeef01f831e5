// 商用グリッド FarPoint Spread の代替（スタブ）: セル
namespace FarPoint.Win.Spread
{
    /// <summary>
    /// セル（変更するとシートの表示を更新します）
    /// </summary>
    public class Cell
    {
        private readonly SheetView sheet;
        private string text = "";
        private object cellType;
        private bool locked;

        internal Cell(SheetView sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// 文字列
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value ?? ""; sheet.OnChanged(); }
        }

        /// <summary>
        /// セル型（ButtonCellTypeでボタン、nullで文字列入力）
        /// </summary>
        public object CellType
        {
            get { return cellType; }
            set { cellType = value; sheet.OnChanged(); }
        }

        /// <summary>
        /// ロック（ロックしたセルは入力できず、ボタンを押してもButtonClickedが発生しません）
        /// </summary>
        public bool Locked
        {
            get { return locked; }
            set { locked = value; sheet.OnChanged(); }
        }

        /// <summary>
        /// グリッドで入力された文字列を表示の更新なしで反映
        /// </summary>
        internal void SetEditedText(string value)
        {
            text = value ?? "";
        }
    }
}
