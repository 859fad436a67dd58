/*
 * Holds one transition's IDs, millisecond timing, file and thumbnail paths and thumbnail bitmap,
 * and reports property changes through ValeuChanged. Each report is a TramsitionChangeEventArgs
 * naming the property and carrying its previous value. A handler can read the new value from the
 * sender and the old one from the arguments, so it can compare the two or restore the old one.
 */
using System;
using System.Drawing;

namespace TimeAxisControl
{
    /// <summary>
    /// 转场数据描述类
    /// </summary>
    [Serializable]
    public class TramsitionData
    {
        /// <summary>
        /// Each setter writes its backing field before raising ValeuChanged, so a handler reading
        /// the sender already sees the new value.
        /// </summary>
        private int _hId;
        private int _itemId;
        private long _mediaTime;
        private long _videoTimeLength;
        private string _filePath;
        private string _thumbnailPath;
        private Bitmap _thumbnailImage;

        /// <summary>
        /// 转场路径
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                // The previous value is captured before assignment and passed as AttributeValue;
                // this setter raises the event even when the value is unchanged, unlike MediaTime
                // and VideoTimeLength.
                string oldValue = _filePath;
                _filePath = value;
                if (ValeuChanged != null)
                {
                    // The first argument is the property name as a string literal, which handlers
                    // can compare against to tell which field changed.
                    ValeuChanged(this, new TramsitionChangeEventArgs("FilePath", oldValue));
                }
            }
        }

        /// <summary>
        /// 缩略图路径
        /// </summary>
        public string ThumbnailPath
        {
            get { return _thumbnailPath; }
            set
            {
                string oldValue = _thumbnailPath;
                _thumbnailPath = value;
                if (ValeuChanged != null)
                {
                    ValeuChanged(this, new TramsitionChangeEventArgs("ThumbnailPath", oldValue));
                }
            }
        }

        /// <summary>
        /// Raised by every property setter; it is null until a handler subscribes, which is why
        /// each setter tests it first. Its handlers are not serialized with the data.
        /// </summary>
        [field: NonSerialized]
        public event TramsitionChangeEvent ValeuChanged;

        /// <summary>
        /// 转场的唯一ID
        /// </summary>
        public int HId
        {
            get { return _hId; }
            set
            {
                // For int properties the old value is boxed into the object-typed AttributeValue,
                // so handlers must unbox it as int, for example (int)e.AttributeValue.
                int oldValue = _hId;
                _hId = value;
                if (ValeuChanged != null)
                {
                    ValeuChanged(this, new TramsitionChangeEventArgs("HId", oldValue));
                }
            }
        }

        /// <summary>
        /// 转场所属媒体项的唯一ID
        /// </summary>
        public int ItemId
        {
            get { return _itemId; }
            set
            {
                int oldValue = _itemId;
                _itemId = value;
                if (ValeuChanged != null)
                {
                    ValeuChanged(this, new TramsitionChangeEventArgs("ItemId", oldValue));
                }
            }
        }

        /// <summary>
        /// 转场起始时间--相对于媒体项自身的时间，毫秒单位
        /// </summary>
        public long MediaTime
        {
            get { return _mediaTime; }
            set
            {
                // Equal assignments are ignored: setting 500 when MediaTime is already 500 raises
                // nothing, and only a real change is reported.
                if (_mediaTime != value)
                {
                    long oldValue = _mediaTime;
                    _mediaTime = value;
                    if (ValeuChanged != null)
                    {
                        ValeuChanged(this, new TramsitionChangeEventArgs("MediaTime", oldValue));
                    }
                }
            }
        }

        /// <summary>
        /// 转场时长，毫秒单位
        /// </summary>
        public long VideoTimeLength
        {
            get { return _videoTimeLength; }
            set
            {
                if (_videoTimeLength != value)
                {
                    long oldValue = _videoTimeLength;
                    _videoTimeLength = value;
                    if (ValeuChanged != null)
                    {
                        // Handlers see this change under the name "VideoEndTime", not
                        // "VideoTimeLength", with the old length as a boxed long.
                        ValeuChanged(this, new TramsitionChangeEventArgs("VideoEndTime", oldValue));
                    }
                }
            }
        }

        /// <summary>
        /// 转场的缩略图
        /// </summary>
        public Bitmap ThumbnailImage
        {
            get { return _thumbnailImage; }
            set 
            {
                // The old Bitmap reference is passed on as is; the setter neither copies nor
                // disposes it, so the handler receives the same object the field held.
                Bitmap oldValue = _thumbnailImage;
                _thumbnailImage = value;
                if (ValeuChanged != null)
                {
                    ValeuChanged(this, new TramsitionChangeEventArgs("ThumbnailImage", oldValue));
                }
            }
        }
    }

    /// <summary>
    /// 转场数据改变事件参数
    /// </summary>
    public class TramsitionChangeEventArgs : EventArgs
    {
        /// <summary>
        /// 构造
        /// </summary>
        public TramsitionChangeEventArgs()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="attrName">发生改变的属性名称</param>
        /// <param name="attrValue">属性原始值</param>
        public TramsitionChangeEventArgs(string attrName, object attrValue)
        {
            // Both values are stored as given, and null is accepted for either; neither
            // constructor sets OldTramsition, so it stays null here.
            _attributeName = attrName;
            _attributeValue = attrValue;
        }

        private string _attributeName;
        /// <summary>
        /// 发生改变的属性名称
        /// </summary>
        public string AttributeName
        {
            get { return _attributeName; }
            set { _attributeName = value; }
        }

        private object _attributeValue;
        /// <summary>
        /// 属性原始值
        /// </summary>
        public object AttributeValue
        {
            get { return _attributeValue; }
            set { _attributeValue = value; }
        }

        /// <summary>
        /// No setter in TramsitionData fills this, so it holds a value only when other code assigns
        /// it explicitly.
        /// </summary>
        private TramsitionData _oldTramsition;
        /// <summary>
        /// 原转场数据
        /// </summary>
        public TramsitionData OldTramsition
        {
            get { return _oldTramsition; }
            set { _oldTramsition = value; }
        }
    }
}
