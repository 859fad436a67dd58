namespace TimeAxisControl.OperationHistory
{
    /// <summary>
    /// 撤销操作基类
    /// </summary>
    abstract class ExchangeUndoBase : IUndoBase
    {
        #region 内部方法

        /// <summary>
        /// 完成数据交换
        /// </summary>
        /// <param name="tav"></param>
        /// <param name="info"></param>
        protected abstract void ExchangeData(TimeAxisView tav, OperationInfo info);

        #endregion

        #region IUndoBase
        /// <summary>
        /// 前进操作
        /// </summary>
        public void Forward(TimeAxisView tav, OperationInfo info)
        {
            // Forward and Back both call ExchangeData because each exchange leaves info holding
            // the position to return to, so repeated calls toggle between the two states.
            ExchangeData(tav, info);
        }

        /// <summary>
        /// 撤销操作
        /// </summary>
        public void Back(TimeAxisView tav, OperationInfo info)
        {
            ExchangeData(tav, info);
        }
        #endregion
    }
}
