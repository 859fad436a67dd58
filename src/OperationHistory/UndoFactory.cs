/*
 * Maps an OperationMode to the handler that replays it, creating a new handler instance on every
 * call. ControlHistory calls it for each Forward or Back step.
 */
using System;

namespace TimeAxisControl.OperationHistory
{
    class UndoFactory
    {
        internal static IUndoBase GetUndoClass(OperationMode mode)
        {
            IUndoBase undo = null;
            switch (mode)
            {
                case OperationMode.Add:
                    undo = new AddUndo();
                    break;
                case OperationMode.Delete:
                    undo = new DeleteUndo();
                    break;
                case OperationMode.TimeProportionChange:
                    undo = new TimeProportionChangeUndo();
                    break;
                case OperationMode.TramsitionChange:
                    undo = new TramsitionChangeUndo();
                    break;
                case OperationMode.Tensile:
                    undo = new TensileUndo();
                    break;
                case OperationMode.Move:
                    undo = new MoveUndo();
                    break;
              
                case OperationMode.Split:
                    undo = new SplitUndo();
                    break;
                // A mode with no case here throws, so replaying a record of that mode fails in
                // ControlHistory.Forward or Back. A new mode needs both a case and a handler
                // class.
                default:
                    throw new Exception("无对应Undo函数");
            }
            return undo;
        }
    }
}
