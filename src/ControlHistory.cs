/*
 * Keeps an undo/redo history of operations on one TimeAxisView. AddRecord pushes an OperationInfo
 * onto a HistoryStack and raises AddRecorded. Back and Forward take an entry, get the handler for
 * its OperationMode from UndoFactory and run it against the view. IsUndoing is true during that
 * run, so AddRecord calls made in the meantime are not stored as new history.
 */
using System;
using TimeAxisControl.OperationHistory;

namespace TimeAxisControl
{
    /// <summary>
    /// 历史记录，provide history-record support.
    /// </summary>
    public class ControlHistory
    {
        /// <summary>
        /// Set around each handler call in Forward and Back; while it is true, AddRecord stores
        /// nothing.
        /// </summary>
        private bool _isUndoing;
        private HistoryStack<OperationInfo> _lstHistory;
        private TimeAxisView _tavControl;

        /// <summary>
        /// Raised after each stored record; it is not raised for null info or while undoing.
        /// </summary>
        internal event EventHandler AddRecorded;//only for forward/undo button show or not

        /// <summary>
        /// 是否能向前，能则向前按钮有效 
        /// </summary>
        public bool CanForward
        {
            get
            {
                return _lstHistory.FutureCount > 0;
            }
        }

        /// <summary>
        /// 是否能向后，能则向根钮有效 
        /// </summary>
        public bool CanBack
        {
            get
            {
                return _lstHistory.HistoryCount > 0;
            }
        }

        /// <summary>
        /// 是否正在撤销/恢复
        /// </summary>
        public bool IsUndoing
        {
            get { return _isUndoing; }
            set { _isUndoing = value; }
        }

        /// <summary>
        /// 初始化操作对象
        /// </summary>
        /// <param name="tavControl">TimeAxisView对象</param>
        public ControlHistory(TimeAxisView tavControl)
        {
            _tavControl = tavControl;
            _lstHistory = new HistoryStack<OperationInfo>();
        }

        /// <summary>
        /// 获得下一个状态信息
        /// </summary>
        /// <returns>状态信息</returns>
        public OperationInfo GetNextForwardInfo()
        {
            OperationInfo info = null;
            if (CanForward)
            {
                // Passes false to GetNextInfo where Forward passes true; the method returns null
                // when CanForward is false.
                info=_lstHistory.GetNextInfo(false);
            }
            return info;
        }

        /// <summary>
        /// 获得上一个状态信息
        /// </summary>
        /// <returns>状态信息</returns>
        public OperationInfo GetNextBackInfo()
        {
            OperationInfo info = null;
            if (CanBack)
            {
                info=_lstHistory.GetLastInfo(false);
            }
            return info;
        }
      
        /// <summary>
        /// 向前
        /// </summary>
        public void Forward()
        {           
            if (CanForward)
            {
                // The entry's OperationMode picks the handler; UndoFactory throws for a mode it
                // has no case for.
                OperationInfo info = _lstHistory.GetNextInfo(true);
                if (info != null)
                {
                    IUndoBase undoClass = UndoFactory.GetUndoClass(info.OperationMode);
                    // Brackets the replay so that any AddRecord call reached during it is ignored
                    // instead of growing the history.
                    _isUndoing = true;
                    undoClass.Forward(_tavControl, info);
                    _isUndoing = false;
                }    
            }
        }

        /// <summary>
        /// 向后，向前的回退
        /// </summary>
        public void Back()
        {       
            if (CanBack)
            {
                OperationInfo info = _lstHistory.GetLastInfo(true);
                if (info != null)
                {
                    IUndoBase undoClass = UndoFactory.GetUndoClass(info.OperationMode);
                    _isUndoing = true;
                    undoClass.Back(_tavControl, info);
                    _isUndoing = false;
                }
            }
        }
        
        /// <summary>
        /// 添加历史记录信息，record it.
        /// </summary>
        /// <param name="info">操作的信息</param>
        internal void AddRecord(OperationInfo info)
        {
            // Null info and anything that arrives during a replay are dropped without raising
            // AddRecorded.
            if (!IsUndoing && info != null)
            {
                _lstHistory.AddInfo(info);
                if (AddRecorded != null)
                {
                    AddRecorded(this, new EventArgs());
                }
            }
        }

        public void ClearRecord()
        {
            // Clears the stack without raising AddRecorded.
            _lstHistory.Clear();
        }
    }
}
