// 商用グリッド FarPoint Spread の代替（スタブ）: シートの集まり
using System.Collections.ObjectModel;

namespace FarPoint.Win.Spread
{
    /// <summary>
    /// FpSpreadのシート（最初に追加したシートを表示します）
    /// </summary>
    public class SheetViewCollection : Collection<SheetView>
    {
        private readonly FpSpread owner;

        internal SheetViewCollection(FpSpread owner)
        {
            this.owner = owner;
        }

        public void AddRange(SheetView[] sheets)
        {
            foreach (SheetView sheet in sheets)
            {
                Add(sheet);
            }
        }

        protected override void InsertItem(int index, SheetView item)
        {
            base.InsertItem(index, item);
            owner.OnSheetAdded(item);
        }
    }
}
