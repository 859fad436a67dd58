/*
 * Passes the stored left and width to ItemTensile and keeps the item's prior bounds in the record
 * for the opposite direction.
 */
namespace TimeAxisControl.OperationHistory
{
    internal class TensileUndo : ExchangeUndoBase
    {
        override protected void ExchangeData(TimeAxisView tav, OperationInfo info)
        {
            int tempLeft = info.OperationItem.Left;
            int tempWidth = info.OperationItem.Width;
            tav.ItemTensile(info.OperationItem, info.TensileLeft, info.TensileWidth);
            info.TensileLeft = tempLeft;
            info.TensileWidth = tempWidth;
        }
    }
}
