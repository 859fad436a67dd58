/*
 * Replays an add: Forward re-inserts the item into its Group at the recorded OperationIndex, and
 * Back deletes it again.
 */
namespace TimeAxisControl.OperationHistory
{
    class AddUndo:IUndoBase
    {
        void IUndoBase.Forward(TimeAxisView tav, OperationInfo info)
        {
            tav.AddItem(info.OperationItem, info.OperationItem.Group, info.OperationIndex);
        }

        void IUndoBase.Back(TimeAxisView tav, OperationInfo info)
        {
            tav.DeleteItem(info.OperationItem);
        }
    }
}
