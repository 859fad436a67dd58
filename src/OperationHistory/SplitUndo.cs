/*
 * Replays splitting one item in two, where SplitItemNew takes the front part of OperationItem's
 * span.
 */
using System;
using System.Collections.Generic;

namespace TimeAxisControl.OperationHistory
{
    class SplitUndo:IUndoBase
    {
        public void Forward(TimeAxisView tav, OperationInfo info)
        {
            // For example, with Left 100, Width 50 and a new Width of 20, the original becomes
            // Left 120, Width 30. SplitItemNew is then inserted at the original's current row
            // index, ahead of it.
            tav.ItemTensile(info.OperationItem, info.OperationItem.Left + info.SplitItemNew.Width, info.OperationItem.Width-info.SplitItemNew.Width, false);
            List<TimeAxisViewItem> lstRows = tav.GetArrayByTimeLine(info.OperationItem.Group);
            int intIndex = lstRows.IndexOf(info.OperationItem);
            tav.AddItem(info.SplitItemNew, info.OperationItem.Group, intIndex);
        }

        public void Back(TimeAxisView tav, OperationInfo info)
        {
            // Removes the new item, then stretches the original back to start at SplitItemNew.Left
            // with the summed width, 20 + 30 = 50.
            tav.DeleteItemForArray(info.SplitItemNew);
            tav.ItemTensile(info.OperationItem, info.SplitItemNew.Left,info.SplitItemNew.Width + info.OperationItem.Width, false);
        }
    }
}
