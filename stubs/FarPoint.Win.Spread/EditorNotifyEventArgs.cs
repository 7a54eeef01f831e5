// 商用グリッド FarPoint Spread の代替（スタブ）: ボタンセルが押された時のイベント情報
using System;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// 押されたセルの行と列
    /// </summary>
    public class EditorNotifyEventArgs : EventArgs
    {
        public EditorNotifyEventArgs(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }
}
