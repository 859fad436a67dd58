/*
 * Swaps the item's Tramsition with the record's by reference; when both are already the same
 * object the swap is skipped, as it would change nothing.
 */
namespace TimeAxisControl.OperationHistory
{
    internal class TramsitionChangeUndo : ExchangeUndoBase
    {
        override protected void ExchangeData(TimeAxisView tav, OperationInfo info)
        {
            if (!object.ReferenceEquals(info.OperationItem.Tramsition, info.OperationTramsition))
            {
                TramsitionData tempTramsition = info.OperationItem.Tramsition;

                info.OperationItem.Tramsition = info.OperationTramsition;

                info.OperationTramsition = tempTramsition;

            }
        }
    }
}
