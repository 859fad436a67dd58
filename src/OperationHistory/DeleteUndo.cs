/*
 * Mirrors the add replay: Forward deletes the recorded item again, and Back restores it into its
 * Group at OperationIndex.
 */
namespace TimeAxisControl.OperationHistory
{
    class DeleteUndo:IUndoBase
    {
        public void Forward(TimeAxisView tav, OperationInfo info)
        {
            tav.DeleteItem(info.OperationItem);
        }

        public void Back(TimeAxisView tav, OperationInfo info)
        {
            tav.AddItem(info.OperationItem, info.OperationItem.Group, info.OperationIndex);
        }
    }
}
