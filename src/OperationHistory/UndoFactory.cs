using System;

namespace TimeAxisControl.OperationHistory
{
    class UndoFactory
    {
        /// <summary>
        /// Returns a new handler for each call, so handlers keep no state between replays. An
        /// operation mode with no case here throws, so every recorded mode needs a matching entry
        /// before it can be undone or redone.
        /// </summary>
        internal static IUndoBase GetUndoClass(OperationMode mode)
        {
            IUndoBase af = null;
            switch (mode)
            {
                case OperationMode.Add:
                    af = new AddUndo();
                    break;
                case OperationMode.Delete:
                    af = new DeleteUndo();
                    break;
                case OperationMode.TimeProportionChange:
                    af = new TimeProportionChangeUndo();
                    break;
                case OperationMode.TramsitionChange:
                    af = new TramsitionChangeUndo();
                    break;
                case OperationMode.Tensile:
                    af = new TensileUndo();
                    break;
                case OperationMode.Move:
                    af = new MoveUndo();
                    break;
              
                case OperationMode.Split:
                    af = new SplitUndo();
                    break;
                default:
                    throw new Exception("无对应Undo函数");
            }
            return af;
        }
    }
}
