/*
 * Declares the delegate signatures and EventArgs types that carry data for the time axis view's
 * events: transition drops, current time changes, proportion changes, stretches, item moves and
 * audio button clicks. Each args class is a plain holder whose properties are all settable, so the
 * raiser fills them before invoking and handlers can read or overwrite them.
 */
using System;

namespace TimeAxisControl
{
    // 帧转场控件容器,改变(加载进来的数据,一般在界面呈现师都是在此容器发生的
    public delegate void TramsitionChangeEvent(object sender, TramsitionChangeEventArgs e);
    // 帧转场控件应用数据改变,如,加载,清空,单独加载
    public delegate void DataDrapDropEventHandler(object sender, DataDrapDropEventArgs e);

    // 当前时间刻度,改变
    public delegate void NowTimeScaleChangeHandler(object sender, NowTimeScaleChangeEventArgs e);
    // y轴拉伸比例事件
    public delegate void TimeProportionChangedHandler(object sender, TimeProportionChangedEventArgs e);

    // 拉伸事件
    public delegate void TensileEventHandler(object sender, TensileEventArgs e);

    // item移动事件
    public delegate void ItemMovedEventHandler(object sender, ItemMovedEventArgs e);

    // 播放 开始播放点击
    public delegate void AudioButtonClickEventHandler(object sender, AudioButtonClickEventArgs e);

    #region EventArgs类

    // 拉伸
    public class TensileEventArgs : EventArgs
    {
        private TimeAxisViewItem _item;

        public TimeAxisViewItem Item
        {
            get { return _item; }
            set { _item = value; }
        }

        /// <summary>
        /// Backs ChangeLeft, as _newWidth backs ChangeWidth; the field and property names differ.
        /// </summary>
        private int _newLeft;

        public int ChangeLeft
        {
            get { return _newLeft; }
            set { _newLeft = value; }
        }

        private int _newWidth;

        public int ChangeWidth
        {
            get { return _newWidth; }
            set { _newWidth = value; }
        }
    }

    // 帧转场控件应用数据改变,如,加载,清空,单独加载(在界面增加帧转场控件的图片)
    public class DataDrapDropEventArgs : EventArgs
    {
        private TimeAxisViewItem _dragData;

        public TimeAxisViewItem DragData
        {
            get { return _dragData; }
            set { _dragData = value; }
        }

        private TramsitionData _tramsition;

        public TramsitionData Tramsition
        {
            get { return _tramsition; }
            set { _tramsition = value; }
        }

        /// <summary>
        /// Both the new and the previous transition are carried, so a handler can compare them or
        /// put the old one back.
        /// </summary>
        private TramsitionData _oldTramsition;

        public TramsitionData OldTramsition
        {
            get { return _oldTramsition; }
            set { _oldTramsition = value; }
        }
    }

    // 当前时间刻度,改变
    public class NowTimeScaleChangeEventArgs : EventArgs
    {
        private long _newTimeValue;

        public long NewTimeValue
        {
            get { return _newTimeValue; }
            set { _newTimeValue = value; }
        }
    }

    // y轴拉伸比例事件
    public class TimeProportionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Only the old proportion travels with the event; the new one is not part of these args.
        /// </summary>
        private long _oldTimeProportion;

        public long OldTimeProportion
        {
            get { return _oldTimeProportion; }
            set { _oldTimeProportion = value; }
        }
    }

    // item移动事件
    public class ItemMovedEventArgs : EventArgs
    {
        private TimeAxisViewItem _tavi;

        public TimeAxisViewItem Tavi
        {
            get { return _tavi; }
            set { _tavi = value; }
        }

        /// <summary>
        /// OldIndex and NowIndex are set independently; nothing here checks that they differ or are
        /// in range.
        /// </summary>
        private int _oldIndex;

        public int OldIndex
        {
            get { return _oldIndex; }
            set { _oldIndex = value; }
        }

        private int _nowIndex;

        public int NowIndex
        {
            get { return _nowIndex; }
            set { _nowIndex = value; }
        }

    }

    // 播放 开始播放点击
    public class AudioButtonClickEventArgs : EventArgs
    {
        /// <summary>
        /// Timelines members are single bits, so a value made by combining them, or All, fits in
        /// this field as well.
        /// </summary>
        private Timelines _timeLine;

        public Timelines TimeLine
        {
            get { return _timeLine; }
            set { _timeLine = value; }
        }
        private bool _isMute;

        public bool IsMute
        {
            get { return _isMute; }
            set { _isMute = value; }
        }
    }

    #endregion

}
