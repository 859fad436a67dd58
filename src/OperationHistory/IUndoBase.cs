/*
 * Contract for redoing or undoing one recorded operation on a view.
 */
namespace TimeAxisControl.OperationHistory
{
    interface IUndoBase
    {
        void Forward(TimeAxisView tav, OperationInfo info);
        void Back(TimeAxisView tav, OperationInfo info);
    }
}
