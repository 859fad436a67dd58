/*
 * Swaps the view's TimeProportion with the record's value, so the record then holds the proportion
 * to restore next.
 */
namespace TimeAxisControl.OperationHistory
{
    class TimeProportionChangeUndo : ExchangeUndoBase
    {
        override protected void ExchangeData(TimeAxisView tav, OperationInfo info)
        {

            // 恢复时间轴的y轴比例
            long tempTime = tav.TimeProportion;

            tav.TimeProportion = info.OperationTimeProportion;

            info.OperationTimeProportion = tempTime;
        }
    }
}
