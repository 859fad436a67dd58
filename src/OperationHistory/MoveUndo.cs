/*
 * Swaps an item's position with the one stored in MoveInfo, so each call reverses the last. For
 * video items the position is an index into VideoItems; for other items it is a Left value.
 */
using System;

namespace TimeAxisControl.OperationHistory
{
    /// <summary>
    /// 移动 撤销实现
    /// </summary>
    class MoveUndo : ExchangeUndoBase
    {
        #region 内部方法

        protected override void ExchangeData(TimeAxisView tav, OperationInfo info)
        {
            int temp;
            if (info.OperationItem.Group != Timelines.Video)
            {
                temp = info.OperationItem.Left;
                tav.MoveItem(info.OperationItem, info.MoveInfo);
            }
            else
            {
                temp = tav.VideoItems.IndexOf(info.OperationItem);
                tav.MoveVideoItem(info.OperationItem, tav.VideoItems[info.MoveInfo]);
            }
            // For example, with Left 100 and MoveInfo 40, the item is passed 40 and MoveInfo
            // becomes 100 for the next call.
            info.MoveInfo = temp;
        }

        #endregion
    }
}
