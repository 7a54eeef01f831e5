// 商用グリッド FarPoint Spread の代替（スタブ）: ボタンセル型
namespace FarPoint.Win.Spread.CellType
{
    /// <summary>
    /// ボタンセル型（Textをボタンの表示文字列にします）
    /// </summary>
    public class ButtonCellType
    {
        /// <summary>
        /// ボタンの表示文字列
        /// </summary>
        public string Text { get; set; }
    }
}
