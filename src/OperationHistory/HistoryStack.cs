/*
 * Keeps an undo/redo record as two stacks: past entries in one and undone entries in the other.
 * Stepping back pops from the past stack and pushes that entry onto the future stack, and stepping
 * forward does the reverse, so the same entry moves between them. Adding a new entry clears the
 * future stack, so redo is lost after a fresh action.
 */
using System.Collections.Generic;

namespace TimeAxisControl.OperationHistory
{
    // stack的生命周期
     /*
        Back:
            先从lstHistory取值，然后append值到lstFuture
        Forward:
            如果lstFuture.count要大于0
            先从lstFutrue取值，然后append值到lstHistory

     */
    class HistoryStack<T>
    {
        private Stack<T> _lstHistory;
        public int HistoryCount
        { get { return _lstHistory.Count; } }

        private Stack<T> _lstFuture;
        public int FutureCount
        { get { return _lstFuture.Count; } }
        public HistoryStack()
        {
            _lstHistory = new Stack<T>();
            _lstFuture = new Stack<T>();
        }

        /// <summary>
        /// Because of the push followed by the clear, FutureCount is 0 after any new entry and
        /// GetNextInfo returns default.
        /// </summary>
        public void AddInfo(T operationInfo)
        {
            _lstHistory.Push(operationInfo);

            // 追加数据时清空后继数据
            _lstFuture.Clear();
        }

        /// <summary>
        ///  是否需要移动索引
        /// </summary>
        /// <param name="isMoveIndex"></param>
        /// <returns></returns>
        public T GetLastInfo(bool isMoveIndex = true)
        {
            // Returns default(T), which is null for reference types, when history is empty, and
            // then leaves both stacks alone. With isMoveIndex false it only peeks. Example: after
            // AddInfo(a) and AddInfo(b), a call returns b and leaves history [a] and future [b].
            T info = default(T);
            if (_lstHistory.Count > 0)
            {
                if (isMoveIndex)
                {
                    info = _lstHistory.Pop();
                    _lstFuture.Push(info);
                }
                else
                {
                    info = _lstHistory.Peek();
                }
            }
            
            return info;
        }

        /// <summary>
        ///  是否需要移动索引
        /// </summary>
        /// <param name="isMoveIndex"></param>
        /// <returns></returns>
        public T GetNextInfo(bool isMoveIndex = true)
        {
            // Mirror of GetLastInfo. Continuing that example, a call returns b again and restores
            // history [a, b] with an empty future.
            T info = default(T);
            if (_lstFuture.Count > 0)
            {
                if (isMoveIndex)
                {
                    info = _lstFuture.Pop();
                    _lstHistory.Push(info);
                }
                else
                {
                    info = _lstFuture.Peek();
                }
            }
            
            return info;
            
        }

        public void Clear()
        {
            _lstFuture.Clear();
            _lstHistory.Clear();
        }
    }
}
