/*
 * Implements a multi-track timeline editor control: four stacked tracks (video, image, text,
 * audio) of item controls inside the scrolling panel panItems, a painted time ruler above them, a
 * left column with an audio toggle, and a draggable time button with a one-pixel indicator line.
 * Time is kept in microseconds and becomes a panel pixel by dividing by TimeProportion and adding
 * panItems.DisplayRectangle.Left, the scroll offset. Each item sits in its track list and in the
 * combined Items list; the video track is kept packed, so adding, stretching, moving, deleting or
 * changing a transition shifts later clips, while the other tracks place items in free gaps. Item
 * gestures run data_MouseDown, data_MouseMove (which computes _previewLeft and _previewWidth and
 * shows a frame of four thin panels) and data_MouseUp (which commits through ItemTensile or
 * MoveItem); outside drags run DragEnter, DragOver and DragDrop the same way. Edits are recorded
 * in ControlHistory unless it reports IsUndoing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TimeAxisControl.OperationHistory;

namespace TimeAxisControl
{
    /// <summary>
    /// 时间刻度视图
    /// </summary>
    public partial class TimeAxisView : UserControl
    {
        #region 变量定义

        /// <summary>
        /// Backing field for CanSelectSubItem; it starts true, so selection works until a caller
        /// turns it off.
        /// </summary>
        private bool _canSelectSubItem = true;
        /// <summary>
        /// 是否允许选中子项
        /// </summary>
        [Category("功能"), DefaultValue(true), Description("是否允许选中子项"), Browsable(true)]
        public bool CanSelectSubItem
        {
            get { return _canSelectSubItem; }
            set
            {
                // Assigning the current value again does nothing, so no selection is cleared and
                // no event is raised.
                if (value != _canSelectSubItem)
                {
                    // The selection is cleared before the flag is turned off because the
                    // SelectedItem setter ignores every assignment once CanSelectSubItem is false;
                    // in the other order the old item would stay selected.
                    if (!value)
                    {
                        this.SelectedItem = null;
                    }
                    _canSelectSubItem = value;
                }
            }
        }

        //页面
        private Rectangle _headerRectangle = new Rectangle();
        /// <summary>
        /// Rebuilt on each read from the current Width and ViewHeaderHeight, reusing the one stored
        /// struct; X and Y stay at zero.
        /// </summary>
        private Rectangle HeaderRectangle
        {
            get
            {
                _headerRectangle.Width = this.Width;
                _headerRectangle.Height = ViewHeaderHeight;
                return _headerRectangle;
            }
        }
        /// <summary>
        /// Track bands in panItems client coordinates, recomputed in panItems_SizeChanged; the drag
        /// handlers test the drop point against them to pick a track. With the default heights the
        /// video band is (0, 1, w, 62), image starts at y 64, text at 109 and music at 153.
        /// </summary>
        private Rectangle _videoRectangle = new Rectangle();
        /// <summary>
        /// 视频范围
        /// </summary>
        public Rectangle VideoRectangle { get { return _videoRectangle; } }

        private Rectangle _imageRectangle = new Rectangle();
        /// <summary>
        /// 图片范围
        /// </summary>
        public Rectangle ImageRectangle { get { return _imageRectangle; } }

        private Rectangle _textRectangle = new Rectangle();
        /// <summary>
        /// 文本
        /// </summary>
        public Rectangle TextRectangle { get { return _textRectangle; } }

        private Rectangle _musicRectangle = new Rectangle();
        /// <summary>
        /// 音频
        /// </summary>
        public Rectangle MusicRectangle { get { return _musicRectangle; } }

        /// <summary>
        /// Backing field for CanTensile; the setter pushes the value to each item in Items at the
        /// time of assignment, and items added afterwards are not touched by it.
        /// </summary>
        private bool _canTensile = true;
        /// <summary>
        /// 允许拉伸Item的大小
        /// </summary>
        [Browsable(true), DefaultValue(true), Category("功能"), Description("是否允许拉伸Item的大小")]
        public bool CanTensile { get => _canTensile; set { _canTensile = value; foreach (var tavi in this.Items) tavi.CanTensile = _canTensile; } }

        /// <summary>
        /// Read by OnMouseMove and OnMouseUp; when false, pressing the time button still arms it
        /// but dragging moves nothing and no NowTimeScaleChanged is raised.
        /// </summary>
        private bool _canDragTimeLineButton = true;
        /// <summary>
        /// 允许拖动时间刻度按钮
        /// </summary>
        [Category("功能"), DefaultValue(true), Description("是否允许拖动时间刻度按钮"), Browsable(true)]
        public bool CanDragTimeLineButton { get => _canDragTimeLineButton; set => _canDragTimeLineButton = value; }

        /// <summary>
        /// 允许向控件内拖动数据
        /// </summary>
        [Description("是否允许向控件内拖动数据"), Browsable(true), Category("功能"), DefaultValue(false)]
        public bool CanDragDrop { get; set; }

        /// <summary>
        /// 是否允许拖动Item位置
        /// </summary>
        [Category("功能"), DefaultValue(false), Description("是否允许拖动Item位置"), Browsable(true)]
        public bool CanMoveItem { get; set; }
        #endregion


        #region 显示、编辑参数定义

        /// <summary>
        /// 控件头部时间刻度区域高度
        /// </summary>
        [Category("外观"), Browsable(true), Description("控件头部时间刻度区域高度")]
        public int ViewHeaderHeight { get => _viewHeaderHeight; set => _viewHeaderHeight = value; }

        /// <summary>
        /// 控件主要编辑区域高度
        /// </summary>
        [Browsable(true), Category("外观"), Description("控件主要编辑区域高度")]
        public int ViewEditHeight { get { return ViewVideoHeight + ViewImageHeight + ViewTextHeight + ViewAudioHeight + 3; } }

        /// <summary>
        /// 控件主要编辑区域左部份宽度
        /// </summary>
        [Description("控件主要编辑区域左部份宽度"), Category("外观"), Browsable(true)]
        public int ViewEditLeftWidth { get => _viewEditLeftWidth; set => _viewEditLeftWidth = value; }

        /// <summary>
        /// 控件主要编辑区域右边部分宽度
        /// </summary>
        [Description("控件主要编辑区域右边部分宽度"), Browsable(true), Category("外观")]
        public int ViewEditWidth { get { return this.Width - ViewEditLeftWidth; } }

        /// <summary>
        /// Width of the left column; panItems starts at this x, and the header ticks, the time
        /// button and the indicator line are all offset by it.
        /// </summary>
        private int _viewEditLeftWidth;
        /// <summary>
        /// Height of the header ruler; panItems starts this far down, and the time button is drawn
        /// with this height.
        /// </summary>
        private int _viewHeaderHeight;
        /// <summary>
        /// Track heights; item Tops are built from them as 1 plus the heights above plus one pixel
        /// per separator, and ViewEditHeight adds all four plus 3.
        /// </summary>
        private int _viewVideoHeight;
        private int _viewImageHeight;
        private int _viewTextHeight;
        private int _viewAudioHeight;

        /// <summary>
        /// 控件主要视频区域高度
        /// </summary>
        [Category("外观"), Browsable(true), Description("控件主要视频区域高度")]
        public int ViewVideoHeight { get => _viewVideoHeight; set => _viewVideoHeight = value; }

        /// <summary>
        /// 控件画中画区域高度
        /// </summary>
        [Browsable(true), Category("外观"), Description("控件画中画区域高度")]
        public int ViewImageHeight { get => _viewImageHeight; set => _viewImageHeight = value; }

        /// <summary>
        /// 控件字幕区域高度
        /// </summary>
        [Description("控件字幕区域高度"), Category("外观"), Browsable(true)]
        public int ViewTextHeight { get => _viewTextHeight; set => _viewTextHeight = value; }

        /// <summary>
        /// 控件背景音乐区域高度
        /// </summary>
        [Description("控件背景音乐区域高度"), Browsable(true), Category("外观")]
        public int ViewAudioHeight { get => _viewAudioHeight; set => _viewAudioHeight = value; }

        /// <summary>
        /// 获取或设置控件头部时间刻度区域多少像素绘制一小格
        /// </summary>
        [Category("外观"), Description("获取或设置控件头部时间刻度区域多少像素绘制一小格"),
            Browsable(true), DefaultValue(27)]
        public int ViewHeaderEachWidth { get; set; }

        /// <summary>
        /// For an auto-scrolling panel DisplayRectangle.Left is zero or negative, so this is the
        /// negated horizontal scroll offset in pixels, the same value the time-to-pixel conversions
        /// add.
        /// </summary>
        public int ItemHiddenLeft { get { return this.panItems.DisplayRectangle.Left; } }


        /// <summary>
        /// Tiled across the header by PaintHeader; when null only the tick marks and labels are
        /// drawn.
        /// </summary>
        private Bitmap _viewHeaderBackImage;
        /// <summary>
        /// 控件头部时间刻度区域背景图片
        /// </summary>
        [Browsable(true), Category("外观"), Description("控件头部时间刻度区域背景图片")]
        public Bitmap ViewHeaderBackImage { get => _viewHeaderBackImage; set => _viewHeaderBackImage = value; }

        /// <summary>
        /// Stretched over the left column by PaintLeft; when null nothing is drawn there.
        /// </summary>
        private Bitmap _viewLeftBackImage;
        /// <summary>
        /// 控件主要视频区域在左部的图
        /// </summary>
        [Description("控件主要视频区域在左部的图"),
            Browsable(true),
            Category("外观")]
        public Bitmap ViewLeftBackImage { get => _viewLeftBackImage; set => _viewLeftBackImage = value; }
        #endregion


        #region 数据集合
        /// <summary>
        /// Backing field for SelectedItem; only the setter changes it, and it may be null.
        /// </summary>
        private TimeAxisViewItem _selectedItem;
        /// <summary>
        /// 当前选中项
        /// </summary>
        [Browsable(true), Description("当前选中项"), Category("数据")]
        public TimeAxisViewItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // While selection is disabled every assignment, including null, is ignored and no
                // event is raised.
                if (!this.CanSelectSubItem)
                {
                    return;
                }
                // Assigning the already selected item is a no-op, so SelectedChanged fires only on
                // a real change.
                if (_selectedItem != value)
                {
                    if (_selectedItem != null)
                    {
                        _selectedItem.Selected = false;
                    }
                    _selectedItem = value;
                    if (_selectedItem != null)
                    {
                        // The item is brought forward first and the four frame panels after it, so
                        // a later drag frame is drawn over the selected item rather than hidden
                        // behind it.
                        _selectedItem.BringToFront();
                        this.panDragTempLeft.BringToFront();
                        this.panDragTempRight.BringToFront();
                        this.panDragTempTop.BringToFront();
                        this.panDragTempBottom.BringToFront();
                        _selectedItem.Selected = true;
                    }
                    // The sender passed is the newly selected item, which may be null, not the
                    // control itself.
                    if (SelectedChanged != null)
                    {
                        this.SelectedChanged(this._selectedItem, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// The four track lists hold items in Left order after SortArray; replacing a list through
        /// its setter does not add or remove any child control of panItems.
        /// </summary>
        private List<TimeAxisViewItem> _videoItems;
        /// <summary>
        /// 视频数据
        /// </summary>
        [Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TimeAxisViewItem> VideoItems { get => _videoItems; set => _videoItems = value; }

        private List<TimeAxisViewItem> _imageItems;
        /// <summary>
        /// 图片数据
        /// </summary>
        [Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TimeAxisViewItem> ImageItems { get => _imageItems; set => _imageItems = value; }

        private List<TimeAxisViewItem> _textItems;
        /// <summary>
        /// 文本数据
        /// </summary>
        [Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TimeAxisViewItem> TextItems { get => _textItems; set => _textItems = value; }

        private List<TimeAxisViewItem> _audioItems;
        /// <summary>
        /// 声音数据
        /// </summary>
        [Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TimeAxisViewItem> AudioItems { get => _audioItems; set => _audioItems = value; }

        /// <summary>
        /// Union of all tracks; AddItemInfo and AddRange append here and DeleteItemForArray and
        /// RemoveAll remove from it.
        /// </summary>
        private List<TimeAxisViewItem> _items;
        /// <summary>
        /// 所有数据
        /// </summary>
        [Browsable(false), Bindable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TimeAxisViewItem> Items { get => _items; set => _items = value; }

        /// <summary>
        /// Created in the constructor with a reference to this control; edit methods call AddRecord
        /// on it only while IsUndoing is false, so replaying an undo does not record itself.
        /// </summary>
        private ControlHistory _controlHistory;

        /// <summary>
        /// 操作历史记录
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlHistory ControlHistory
        {
            get => _controlHistory;
            set => _controlHistory = value;
        }
        #endregion


        #region 时间
        /// <summary>
        /// Current marker time in microseconds; only the setter moves the button and line.
        /// </summary>
        private long _nowTimeScale;
        /// <summary>
        /// 当前时间刻度(单位微秒)
        /// </summary>
        [Description("当前时间刻度(单位微秒)"),
            Category("数据"),
            Browsable(true)]
        public long NowTimeScale
        {
            // Only a changed value repositions the time button and indicator line through
            // SetTimeScaleLocation.
            set {
                if (value != this._nowTimeScale)
                {
                    this._nowTimeScale = value;
                    this.SetTimeScaleLocation();
                }
            }
            get { return this._nowTimeScale; }
        }

        /// <summary>
        /// Microseconds per pixel: a pixel x corresponds to x times this value. At the default
        /// 80000 one second spans 12.5 pixels.
        /// </summary>
        private long _timeProportion = 80000;
        [Browsable(false)]
        public long TimeProportion
        {
            get { return this._timeProportion; }
            set
            {
                // Zero is rejected because every pixel conversion divides by this value.
                if (value == 0) return;
                if (value == _timeProportion) return;
                // The event arguments carry only the old value; handlers read the new one from the
                // property. The constructor subscribes the control itself, so a change always
                // reaches TimeAxisView_TimeProportionChanged.
                TimeProportionChangedEventArgs e = new TimeProportionChangedEventArgs();
                e.OldTimeProportion = this._timeProportion;
                _timeProportion = value;
                if (null != this.TimeProportionChanged)
                {
                    TimeProportionChanged(this, e);
                }

            }
        }


        #endregion

        #region 事件

        #region 声音按钮点击事件
        /// <summary>
        /// 声音按钮点击
        /// </summary>
        [Category("操作"), Description("声音按钮点击时触发"), Browsable(true)]
        public event AudioButtonClickEventHandler AudioButtonClick;
        #endregion

        #region 数据拖入时出现
        /// <summary>
        /// 成功拖入时处理
        /// </summary>
        [Browsable(true), Description("数据成功拖入时触发"), Category("操作")]
        public event DataDrapDropEventHandler DataDrapDrop;

        #endregion

        #region 时间刻度事件
        /// <summary>
        /// 时间刻度改变中
        /// </summary>
        [Category("操作"), Description("当前拖动时间刻度时"), Browsable(true)]
        public event NowTimeScaleChangeHandler NowTimeScaleChanging;
        /// <summary>
        /// 时间刻度改变后
        /// </summary>
        [Category("操作"), Browsable(true), Description("当前拖动时间刻度以后")]
        public event EventHandler NowTimeScaleChanged;
        #endregion

        #region 控件操作事件
        /// <summary>
        /// 拉伸中
        /// </summary>
        [Browsable(true), Category("操作"), Description("选中项拉伸大小时触发")]
        public event TensileEventHandler Tensiling;
        /// <summary>
        /// 拉伸后
        /// </summary>
        [Browsable(true), Description("选中项拉伸大小完成时触发"), Category("操作")]
        public event TensileEventHandler Tensiled;
        /// <summary>
        /// Tensiled is raised only when the left edge or the width actually changed, so a press and
        /// release in place stays silent.
        /// </summary>
        protected void OnTensiled(TensileEventArgs e)
        {
            if (e.ChangeLeft != 0 || e.ChangeWidth != 0)
            {
                if (this.Tensiled != null)
                {
                    this.Tensiled(this, e);
                }
            }
        }


        /// <summary>
        /// 项拖动后
        /// </summary>
        [Description("某项的拖动后"), Browsable(true), Category("操作")]
        public event ItemMovedEventHandler ItemMoved;
        /// <summary>
        /// The item's track is re-sorted before subscribers are called, so NowIndex is the position
        /// after sorting; the sort happens even when nobody listens.
        /// </summary>
        protected void OnItemMoved(ItemMovedEventArgs e)
        {
            SortArray(e.Tavi);//重新排序
            if (null != this.ItemMoved)
            {
                // NowIndex is filled only for the four track groups; for any other Group it keeps
                // its default.
                List<TimeAxisViewItem> tavis = null;
                switch (e.Tavi.Group)
                {
                    case Timelines.Video:
                        tavis = this.VideoItems;
                        break;
                    case Timelines.Audio:
                        tavis = this.AudioItems;
                        break;
                    case Timelines.Image:
                        tavis = this.ImageItems;
                        break;
                    case Timelines.Text:
                        tavis = this.TextItems;
                        break;
                }
                if (tavis != null)
                {
                    e.NowIndex = tavis.IndexOf(e.Tavi);
                }
                // For a deleted clip the item is no longer in its list, so NowIndex comes out as
                // -1 and OldIndex gives its former position.
                this.ItemMoved(this, e);
            }
        }
        /// <summary>
        /// 转场效果改变
        /// </summary>
        [Category("操作"), Description("某项的过渡效果改变时"), Browsable(true)]
        public event EventHandler TramsitionChanged;

        /// <summary>
        /// 选中项改变
        /// </summary>
        [Category("操作"), Browsable(true), Description("选中项改变后触发")]
        public event EventHandler SelectedChanged;
        #endregion

        #region 视频、音频刻度事件

        /// <summary>
        /// 刻度时间改变
        /// </summary>
        [Browsable(true), Description("时间比例改变后"), Category("操作")]
        public event TimeProportionChangedHandler TimeProportionChanged;
        #endregion

        #region 操作事件
        /// <summary>
        /// 添加操作记录事件
        /// </summary>
        [Category("操作"), Browsable(true), Description("添加了操作历史记录后")]
        public event EventHandler AddRecorded;

        /// <summary>
        /// 删除后出现
        /// </summary>
        [Category("操作"), Description("删除后"), Browsable(true)]
        public event EventHandler ItemDeleted;
        /// <summary>
        /// Raised by DeleteItemForArray after the item has left its lists and the panel.
        /// </summary>
        protected virtual void OnItemDeleted(EventArgs e)
        {
            ItemDeleted?.Invoke(this, e);
        }

        #endregion

        #endregion

        #region 构造函数
        /// <summary>
        /// Sets up defaults, the owned buttons, the indicator line and the drag frame; the track
        /// rectangles stay empty until panItems first raises SizeChanged.
        /// </summary>
        public TimeAxisView()
        {
            // Runs first so the designer-created panels exist before they are positioned below.
            InitializeComponent();
            this.DoubleBuffered = true;
            // This switch is static, so it turns off the cross-thread check for every control in
            // the process, not only this one.
            Control.CheckForIllegalCrossThreadCalls = false;
            //控件变量
            this.TimeProportionChanged += new TimeProportionChangedHandler(TimeAxisView_TimeProportionChanged);
            //控件历史记录
            this._controlHistory = new ControlHistory(this);
            // History notifications are re-raised with this control as sender.
            this._controlHistory.AddRecorded += (sender, e) => { AddRecorded?.Invoke(this, e); };
            this.NowTimeScale = 0;
            //默认参数信息
            this.Height = 227;//高度
            #region 区域信息
            //控件区域信息
            _viewEditLeftWidth = 95;
            _viewHeaderHeight = 16;
            // With these defaults ViewEditHeight is 64 + 45 + 44 + 37 + 3 = 193 pixels.
            _viewVideoHeight = 64;
            _viewImageHeight = 45;
            _viewTextHeight = 44;
            _viewAudioHeight = 37;
            #endregion

            // One tick every 20 pixels; every tenth tick is labelled, so at 80000 microseconds per
            // pixel labels are 16 seconds apart.
            ViewHeaderEachWidth = 20;
            _videoItems = new List<TimeAxisViewItem>();
            this._imageItems = new List<TimeAxisViewItem>();
            this._textItems = new List<TimeAxisViewItem>();
            this._audioItems = new List<TimeAxisViewItem>();
            this._items = new List<TimeAxisViewItem>();
            //设置背景图片
            this._viewHeaderBackImage = TimeAxisControl.Properties.Resources.ViewEditTopBackgroundImage;
            this._viewLeftBackImage = TimeAxisControl.Properties.Resources.ViewEditLeftBackgroundImage;
            //设置背景色
            this.BackColor = ColorTranslator.FromHtml("#ededed");
            // The panel fills the area right of the left column and below the header; at the
            // default height of 227 it is 211 pixels tall.
            this.panItems.Left = this.ViewEditLeftWidth;
            this.panItems.Top = this.ViewHeaderHeight;
            this.panItems.Height = this.Height - this.ViewHeaderHeight;
            this.panItems.Width = this.Width - this.ViewEditLeftWidth;
            this.panItems.BackgroundImage = TimeAxisControl.Properties.Resources.ViewEditBackgroundImage;
            // The scrollable width is kept 100 pixels wider than the panel, so there is always
            // some horizontal scroll; panItems_SizeChanged re-applies this on each resize.
            this.panItems.AutoScrollMinSize = new Size(this.panItems.Width + 100, 10);
            this.panItems.AutoScrollMargin = new Size(100, 0);
            //声音按钮
            this._btnAudio = new Button();
            // The audio button is in control coordinates inside the left column, so mouse tests
            // use the control's own e.Location.
            this._btnAudio.Rectangle = new Rectangle(16, 58, 20, 18);
            // The A images and the B images are the two looks of the toggle; ButtonState, flipped
            // in OnMouseClick, chooses between them.
            this._btnAudio.DefaultStateImageA = Properties.Resources.bvol_1;
            this._btnAudio.MouseOnStateImageA = Properties.Resources.bvol_2;
            this._btnAudio.MouseDownStateImageA = Properties.Resources.bvol_3;
            this._btnAudio.DisableStateImageA = Properties.Resources.bvol_4;
            this._btnAudio.DefaultStateImageB = Properties.Resources.sbvol_1;
            this._btnAudio.MouseOnStateImageB = Properties.Resources.sbvol_2;
            this._btnAudio.MouseDownStateImageB = Properties.Resources.sbvol_3;
            this._btnAudio.DisableStateImageB = Properties.Resources.sbvol_4;
            this._btnAudio.ParentControl = this;
            //时间刻度按钮
            if (this._btnTimeScale == null)
            {
                this._btnTimeScale = new Button();
            }
            this._btnTimeScale.DefaultStateImageA = Properties.Resources.ViewTimeScaleButtonImage;
            this._btnTimeScale.MouseOnStateImageA = Properties.Resources.ViewTimeScaleButtonImage;
            this._btnTimeScale.MouseDownStateImageA = Properties.Resources.ViewTimeScaleButtonImage;
            this._btnTimeScale.DisableStateImageA = Properties.Resources.ViewTimeScaleButtonImage;
            // The button is centred horizontally on x = ViewEditLeftWidth, the pixel of time zero
            // when nothing is scrolled, and spans the full header height.
            this._btnTimeScale.Rectangle = new Rectangle(this.ViewEditLeftWidth - this._btnTimeScale.DefaultStateImageA.Width / 2, 0, this._btnTimeScale.DefaultStateImageA.Width, this.ViewHeaderHeight);
            this._btnTimeScale.ParentControl = this;
            //当前时间指示线
            this.panLine.Width = 1;
            this.panLine.Height = this.ViewEditHeight;
            this.panLine.BackColor = ColorTranslator.FromHtml("#00f4fd");
            // The line starts at the button's centre less one pixel and at its bottom edge, so it
            // hangs from the button through all tracks.
            this.panLine.Location = new Point(this._btnTimeScale.Rectangle.Width / 2 + this._btnTimeScale.Rectangle.X - 1, this._btnTimeScale.Rectangle.Y + this._btnTimeScale.Rectangle.Height);

            //item拖动时显示的临时面板
            this.panDragTempLeft.BackColor = ColorTranslator.FromHtml("#ffd236");
            this.panDragTempRight.BackColor = ColorTranslator.FromHtml("#ffd236");
            this.panDragTempTop.BackColor = ColorTranslator.FromHtml("#ffd236");
            this.panDragTempBottom.BackColor = ColorTranslator.FromHtml("#ffd236");
            // The four frame panels become 2 pixel bars; SetDragTempBoxShow places them as the
            // left, right, top and bottom edges of a preview box.
            this.panDragTempLeft.Width = 2;
            this.panDragTempRight.Width = 2;
            this.panDragTempTop.Height = 2;
            this.panDragTempBottom.Height = 2;
        }
        #endregion

        #region 鼠标操作
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Without a pressed button the move only updates the audio button's hover state.
            if (!this._isMouseDown)
            {
                if (this._btnAudio.Enabled)
                {
                    this._btnAudio.IsMouseEnter = this._btnAudio.Rectangle.Contains(e.Location);
                }
            }
            else if (this._btnTimeScale.Enabled && this._btnTimeScale.IsMouseDown && this.CanDragTimeLineButton)
            {
                //拖动时间刻度按钮
                int offsetX = e.X - this._mouseDownMouseX;
                // The new time is the drag distance in pixels times TimeProportion, added to the
                // time when the button was pressed, so the button follows the mouse relatively.
                long newTime = offsetX * this.TimeProportion + this._mouseDownTimeScale;
                // The time is clamped to the visible part of the panel. Scrolled by 200 pixels
                // (DisplayRectangle.Left -200) with a 600 pixel panel and 80000 per pixel, it
                // stays between 16,000,000 and 64,000,000 microseconds.
                if (newTime < -this.panItems.DisplayRectangle.Left * this.TimeProportion)
                {
                    newTime = -this.panItems.DisplayRectangle.Left * this.TimeProportion;
                }
                else if (newTime > (this.panItems.Width - this.panItems.DisplayRectangle.Left) * this.TimeProportion)
                {
                    newTime = (this.panItems.Width - this.panItems.DisplayRectangle.Left) * this.TimeProportion;
                }
                // NowTimeScaleChanging handlers may replace NewTimeValue; the value left in the
                // arguments is the one applied.
                NowTimeScaleChangeEventArgs argv = new NowTimeScaleChangeEventArgs();
                argv.NewTimeValue = newTime;
                if (this.NowTimeScaleChanging != null)
                {
                    this.NowTimeScaleChanging(this, argv);
                }
                this.NowTimeScale = argv.NewTimeValue;
                // Auto-selecting the item under the marker is tied to CanDragDrop, not to any
                // selection setting.
                if (this.CanDragDrop)
                {
                    this.SetSelectedByNowTimeScale();
                }
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Any press on the control itself sets this flag; presses on item controls go to
            // data_MouseDown instead.
            this._isMouseDown = true;
            if (this._btnAudio.Rectangle.Contains(e.Location))
            {
                this._btnAudio.IsMouseDown = true;
                // A press on the audio button returns early, so the time button is never armed by
                // the same press.
                return;
            }
            if (this._btnTimeScale.Rectangle.Contains(e.Location))
            {
                // The press x and time are the reference for the relative drag in OnMouseMove.
                this._mouseDownMouseX = e.X;
                this._mouseDownTimeScale = this.NowTimeScale;
                this._btnTimeScale.IsMouseDown = true;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // NowTimeScaleChanged fires once on release whenever the drag was armed and allowed,
            // even when the mouse did not move.
            if (this._btnTimeScale.Enabled && this._btnTimeScale.IsMouseDown && this.CanDragTimeLineButton && this.NowTimeScaleChanged != null)
            {
                this.NowTimeScaleChanged(this, EventArgs.Empty);
            }
            // All pressed states are reset on every release, so the next move is treated as hover
            // again.
            this._isMouseDown = false;
            this._btnAudio.IsMouseDown = false;
            this._btnTimeScale.IsMouseDown = false;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this._btnAudio.IsMouseEnter = false;
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (this._btnAudio.Rectangle.Contains(e.Location))
            {
                // The toggle flips first; IsMute is its inverse, so a ButtonState of true means
                // sound on. TimeLine is always reported as Video.
                this._btnAudio.ButtonState = !this._btnAudio.ButtonState;
                AudioButtonClickEventArgs argv = new AudioButtonClickEventArgs();
                argv.IsMute = !this._btnAudio.ButtonState;
                argv.TimeLine = Timelines.Video;
                if (this.AudioButtonClick != null)
                {
                    this.AudioButtonClick(this, argv);
                }
            }
        }
        #endregion

        #region 属性方法
        /// <summary>
        /// Hides the base method but only calls it, so the result is the same whichever type the
        /// caller sees.
        /// </summary>
        public new void Refresh()
        {
            base.Refresh();
        }
        #endregion

        #region 控件操作方法和事件
        /// <summary>
        /// 拉伸方法调用
        /// </summary>
        /// <param name="tavi">应用于</param>
        /// <param name="left">左边距</param>
        /// <param name="width">宽度</param>
        public void ItemTensile(TimeAxisViewItem tavi, int left, int width)
        {
            // Only the video track is repacked after a stretch; the other tracks keep their
            // neighbours where they are.
            bool isSort = tavi.Group == Timelines.Video;//是否重新排序
            //增加历史记录
            var oldLeft = tavi.Left; var oldWidth = tavi.Width;
            // The item is changed before the record is made, and the record keeps the old left and
            // width so undo can restore them.
            this.ItemTensile(tavi, left, width, isSort);
            if (!this.ControlHistory.IsUndoing)
            {
                var historyInfo = new OperationInfo();
                historyInfo.OperationMode = OperationMode.Tensile;
                historyInfo.OperationItem = tavi;
                historyInfo.TensileLeft = oldLeft;
                historyInfo.TensileWidth = oldWidth;
                this.ControlHistory.AddRecord(historyInfo);
            }
        }
        internal void ItemTensile(TimeAxisViewItem tavi, int left, int width, bool isSort)
        {
            int offset = 0;
            // A stretch that keeps the left edge is a right-edge stretch, so shifting starts one
            // index later and the item's own Left stays put.
            if (isSort && (left == tavi.Left)) offset = 1;
            this.ItemTensile(tavi, left, width, isSort, offset);
        }
        /// <summary>
        /// 视频项拉伸时处理
        /// </summary>
        /// <param name="tavi"></param>
        /// <param name="left"></param>
        /// <param name="width"></param>
        void ItemTensile(TimeAxisViewItem tavi, int left, int width, bool isSort, int sortIndexOffset)
        {

            //变化项
            TensileEventArgs te = new TensileEventArgs();
            te.Item = tavi;
            // The event carries deltas; OnTensiled uses them to decide whether anything changed.
            te.ChangeLeft = left - tavi.Left;
            te.ChangeWidth = width - tavi.Width;
            //改变显示大小
            int offset = width - tavi.Width;
            // The index is taken before Left and Width change, since nothing here depends on order
            // afterwards; it matters only when isSort is true.
            int indexTemp = VideoItems.IndexOf(tavi);
            tavi.Left = left;
            tavi.Width = width;
            // For a left-edge stretch the loop starts at the item itself. Left 100, Width 50
            // dragged to left 80 gives width 70 and offset 20; Left becomes 80 then 100 again, so
            // the clip keeps its start, grows to the right, and every later clip moves 20 right.
            if (isSort)
            {
                //重新排序
                for (int i = indexTemp + sortIndexOffset; i < VideoItems.Count; i++)
                {
                    VideoItems[i].Left += offset;
                }
            }
            // Tensiled is raised only after all clips have their new positions.
            this.OnTensiled(te);

        }
        /// <summary>
        /// 通过时间轴类型，获取当前数组
        /// </summary>
        /// <param name="timeline">时间轴类型</param>
        /// <returns>
        /// 根据时间类型获取数组，如果时间轴类型为All，则返回时间集合，如果出错返回null
        /// </returns>
        public List<TimeAxisViewItem> GetArrayByTimeLine(Timelines timeline)
        {
            // Returns the live list, not a copy, so callers that change it change the control's
            // data; any value other than the five handled gives null.
            List<TimeAxisViewItem> tavis = null;
            switch (timeline)
            {
                case Timelines.Audio:
                    tavis = this.AudioItems;
                    break;
                case Timelines.Image:
                    tavis = this.ImageItems;
                    break;
                case Timelines.Text:
                    tavis = this.TextItems;
                    break;
                case Timelines.Video:
                    tavis = this.VideoItems;
                    break;
                case Timelines.All:
                    tavis = this.Items;
                    break;
            }
            return tavis;
        }
        /// <summary>
        /// 排序数据集合
        /// </summary>
        /// <param name="tavi">需要排序的数据集合，为空时所有集合排序</param>
        void SortArray(TimeAxisViewItem tavi = null)
        {
            // Orders by Left, then Width, then SmartMovieTag, each by subtraction, so equal starts
            // are broken by the shorter item first.
            Comparison<TimeAxisViewItem> comparerMethod = (t1, t2) =>
            {
                //比较左边距
                int result = t1.Left - t2.Left;
                if (result == 0)
                {
                    //比较宽度
                    result = t1.Width - t2.Width;
                    if (result == 0)
                    {
                        //比较数据ID
                        result = t1.SmartMovieTag - t2.SmartMovieTag;

                    }
                }
                return result;
            };
            // With an item only its own track is sorted; with null all four tracks are sorted, as
            // AddRange does once at the end.
            if (tavi != null)
            {
                switch (tavi.Group)
                {
                    case Timelines.Video:
                        this.VideoItems.Sort(comparerMethod);
                        break;
                    case Timelines.Image:
                        this.ImageItems.Sort(comparerMethod);
                        break;
                    case Timelines.Text:
                        this.TextItems.Sort(comparerMethod);
                        break;
                    case Timelines.Audio:
                        this.AudioItems.Sort(comparerMethod);
                        break;

                }
            }
            else
            {
                this.VideoItems.Sort(comparerMethod);
                this.ImageItems.Sort(comparerMethod);
                this.TextItems.Sort(comparerMethod);
                this.AudioItems.Sort(comparerMethod);
            }
        }

        /// <summary>
        /// 移动控件
        /// </summary>
        /// <param name="tavi"></param>
        /// <param name="newLeft"></param>
        internal void MoveItem(TimeAxisViewItem tavi, int newLeft)
        {
            //移动事件相关动作
            ItemMovedEventArgs et = new ItemMovedEventArgs();
            // For non-video items this stays a pixel Left, but for video clips it is replaced by
            // the clip's list index, so the history MoveInfo holds an index for the video track
            // and a pixel position elsewhere.
            int oldLeft = tavi.Left;
            //移动界面上位置
            if (tavi.Group != Timelines.Video)
            {
                // Items outside the video track just take the new position; overlap with
                // neighbours is prevented earlier by GetLocationByMouseByList.
                tavi.Left = newLeft;
            }
            else
            {
                //视频文件Item
                #region 视频文件重新排序
                oldLeft = et.OldIndex = this.VideoItems.IndexOf(tavi);
                if (newLeft > tavi.Left)
                {
                    //向右移动
                    int nearIndex = this.VideoItems.IndexOf(tavi) + 1;
                    // Finds the first clip starting at or after the target. Clips A(0,100),
                    // B(100,100), C(200,100) and A moved to 200 give newIndex 2 and offset 100: B
                    // moves to 0, A is placed at 100, and the later sort yields B, A, C.
                    int newIndex = this.VideoItems.IndexOf(new List<TimeAxisViewItem>(this.VideoItems).Find((itemTemp) => { return itemTemp.Left >= newLeft; }));//获取集合中最近的一个Item
                    // When no clip starts at or after the target the clip goes to the end, and
                    // every clip after it closes the gap.
                    if (newIndex == -1) newIndex = this.VideoItems.Count;
                    int offset;
                    // The clip's advance is its width less its transition overlap in pixels, the
                    // same amount GetNextLeft uses.
                    if (tavi.Tramsition != null)
                    {
                        offset = tavi.Width - (int)(tavi.Tramsition.VideoTimeLength / this.TimeProportion);
                    }
                    else
                    {
                        offset = tavi.Width;
                    }
                    for (int i = nearIndex; i < newIndex; i++)
                    {
                        this.VideoItems[i].Left -= (offset);
                    }
                    tavi.Left = newLeft - offset;
                }
                else if (newLeft < tavi.Left)
                {
                    //向左移动
                    int nearIndex = this.VideoItems.IndexOf(tavi) - 1;
                    // The moved clip itself starts after the target, so the search always finds at
                    // least that clip and newIndex is never -1. Moving C from the example above to
                    // 0 gives newIndex 0: A moves to 100, B to 200, C to 0.
                    int newIndex = this.VideoItems.IndexOf(new List<TimeAxisViewItem>(this.VideoItems).Find((itemTemp) => { return itemTemp.Left >= newLeft; }));
                    int offset;
                    if (tavi.Tramsition != null)
                    {
                        offset = tavi.Width - (int)(tavi.Tramsition.VideoTimeLength / this.TimeProportion);
                    }
                    else
                    {
                        offset = tavi.Width;
                    }
                    for (int i = newIndex; i <= nearIndex; i++)
                    {
                        this.VideoItems[i].Left += offset;
                    }
                    tavi.Left = newLeft;
                }
                else
                {
                    //不用排序
                    return;
                }
                #endregion
            }
            //移动Item触发事件
            et.Tavi = tavi;
            // OnItemMoved re-sorts the track and reports the clip's new index.
            this.OnItemMoved(et);
            // History is skipped while undoing so the undo move does not record itself.
            if (!this.ControlHistory.IsUndoing)
            {
                OperationInfo info = new OperationInfo();
                info.OperationMode = OperationMode.Move;
                info.OperationItem = tavi;
                info.MoveInfo = oldLeft;
                this.ControlHistory.AddRecord(info);
            }
        }
        /// <summary>
        /// 增加item同时附加事件
        /// </summary>
        /// <param name="tavi"></param>
        /// <param name="timeline"></param>
        private void AddItemInfo(TimeAxisViewItem tavi, Timelines timeline, bool isDragDrop = false)
        {
            #region 移除项目事件
            // Handlers are detached before they are attached, so an item added twice keeps one of
            // each. RemoveEvent finds the event keys of .NET Framework's Control only; -= with an
            // equal delegate removes an earlier subscription wherever the keys are named otherwise,
            // as under Mono.
            tavi.RemoveEvent("EventEnter", "data_Enter");
            tavi.RemoveEvent("EventMouseDown", "data_MouseDown");
            tavi.RemoveEvent("EventMouseMove", "data_MouseMove");
            tavi.RemoveEvent("EventMouseUp", "data_MouseUp");
            tavi.Enter -= new EventHandler(data_Enter);
            tavi.MouseDown -= new MouseEventHandler(data_MouseDown);
            tavi.MouseMove -= new MouseEventHandler(data_MouseMove);
            tavi.MouseUp -= new MouseEventHandler(data_MouseUp);
            // TramsitionChanged is detached only by -=, as RemoveEvent is called for the four
            // Control events.
            tavi.TramsitionChanged -= new TramsitionChangeEvent(this.data_TramsitionChanged);
            #endregion

            #region 添加项目事件
            tavi.Enter += new EventHandler(data_Enter);
            tavi.MouseDown += new MouseEventHandler(data_MouseDown);
            tavi.MouseMove += new MouseEventHandler(data_MouseMove);
            tavi.MouseUp += new MouseEventHandler(data_MouseUp);
            tavi.TramsitionChanged += new TramsitionChangeEvent(data_TramsitionChanged);
            #endregion

            tavi.Group = timeline;
            // Setting Parent adds the item to panItems.Controls, so it becomes visible on the
            // tracks.
            tavi.Parent = panItems;
            tavi.TimeAxisView = this;
            this.Items.Add(tavi);//连接到总集合
            // DataDrapDrop is raised only on the drag path, before any history record, sorting or
            // selection.
            if (isDragDrop)
            {
                DataDrapDropEventArgs dropArgs = new DataDrapDropEventArgs();
                dropArgs.DragData = tavi;
                if (this.DataDrapDrop != null)
                {
                    DataDrapDrop(this, dropArgs);
                }
            }
            // The history index is -2 when the item's group has no list or the item is missing
            // from it (no record is made), -1 when it is the last entry, otherwise its position.
            // Three items with the new one at index 2 record -1.
            List<TimeAxisViewItem> tavis = this.GetArrayByTimeLine(tavi.Group);
            //增加历史记录
            int indexTemp = -2;
            if (tavis != null)
            {
                indexTemp = tavis.IndexOf(tavi);
                if (indexTemp < 0) //这里认为出错
                {
                    indexTemp = -2;
                }
                else if (indexTemp == tavis.Count - 1)//认为最后是-1
                {
                    indexTemp = -1;
                }
            }
            if (indexTemp != -2 && !this.ControlHistory.IsUndoing)
            {
                var historyInfo = new OperationInfo();
                historyInfo.OperationMode = OperationMode.Add;
                historyInfo.OperationItem = tavi;
                historyInfo.OperationIndex = indexTemp;
                this.ControlHistory.AddRecord(historyInfo);
            }
            //数据项排序
            ItemMovedEventArgs movedArgs = new ItemMovedEventArgs();
            // OldIndex -1 marks a new video clip; for other tracks it keeps its default.
            if (tavi.Group == Timelines.Video)
            {
                movedArgs.OldIndex = -1;
            }
            movedArgs.Tavi = tavi;
            // The item's track is sorted here, after the history index was taken.
            this.OnItemMoved(movedArgs);
            //选中调整项
            this.SelectedItem = tavi;
        }

        /// <summary>
        /// 增加项时设置项信息
        /// </summary>
        /// <param name="tavi">项</param>
        /// <param name="timeline">项所在时间轴</param>
        /// <param name="index">项在要添加时间轴的位置</param>
        void SetInfoForAdd(TimeAxisViewItem tavi, Timelines timeline, int index)
        {
            // Places the item on its track and inserts it into that list; Left is computed only
            // for video clips, other items keep the Left the caller gave.
            switch (timeline)
            {
                case Timelines.Video:
                    tavi.Top = 1;
                    tavi.Height = this.ViewVideoHeight - 1;
                    //视频区域
                    int nearIndex = index - 1;
                    // Any negative index means append on the video track, so the clip follows the
                    // current last one.
                    if (index < 0)
                    {
                        nearIndex = this.VideoItems.Count - 1;
                    }
                    int newIndex;
                    int left = 0;
                    if (nearIndex >= 0)
                    {
                        // The new clip starts where the previous one ends, less that clip's
                        // transition overlap. The item's own Width must already be set because the
                        // repack below uses it.
                        left = this.GetNextLeft(this.VideoItems[nearIndex]);
                    }
                    tavi.Left = left;
                    //处理Item集合
                    newIndex = index < 0 ? this.VideoItems.Count : index;
                    this.VideoItems.Insert(newIndex, tavi);
                    // Every clip after the inserted one is moved to follow its predecessor.
                    // A(0,100), B(100,100) and a 50 wide clip inserted at index 1: the new clip
                    // gets 100 and B moves to 150.
                    for (int i = newIndex + 1; i < this.VideoItems.Count; i++)
                    {
                        left = this.GetNextLeft(this.VideoItems[i - 1]);
                        this.VideoItems[i].Left = left;
                    }
                    break;
                case Timelines.Image:
                    // With default heights this gives Top 66 for images, 112 for text and 157 for
                    // audio, one pixel below each band's separator.
                    tavi.Top = 1 + this.ViewVideoHeight + 1;
                    tavi.Height = this.ViewImageHeight - 1;
                    // On these tracks only -1 appends; another negative index makes List.Insert
                    // throw, which AddItem turns into a false result.
                    if (index != -1)
                    {
                        this.ImageItems.Insert(index, tavi);
                    }
                    else
                    {
                        this._imageItems.Add(tavi);
                    }
                    break;
                case Timelines.Text:
                    tavi.Top = 1 + this.ViewVideoHeight + this.ViewImageHeight + 2;
                    tavi.Height = this.ViewTextHeight - 1;
                    if (index != -1)
                    {
                        this.TextItems.Insert(index, tavi);
                    }
                    else
                    {
                        this._textItems.Add(tavi);
                    }
                    break;
                case Timelines.Audio:
                    tavi.Top = 1 + this.ViewVideoHeight + this.ViewImageHeight + this.ViewTextHeight + 3;
                    tavi.Height = this.ViewAudioHeight - 1;
                    if (index != -1)
                    {
                        this.AudioItems.Insert(index, tavi);
                    }
                    else
                    {
                        this._audioItems.Add(tavi);
                    }
                    break;
            }
        }

        int GetNextLeft(TimeAxisViewItem tavi)
        {

            // The next clip's Left: this clip's end less its transition length in pixels. Left
            // 100, Width 200 and a 1,600,000 microsecond transition at 80000 per pixel give 300 -
            // 20 = 280.
            int left = tavi.Left + tavi.Width;
            if (tavi.Tramsition != null) left -= (int)(tavi.Tramsition.VideoTimeLength / this.TimeProportion);
            return left;
        }
        #endregion

        #region 事件的委托
        void TimeAxisView_TimeProportionChanged(object sender, TimeProportionChangedEventArgs e)
        {
            // Before the handle exists the marker is not moved; it is placed on the next
            // NowTimeScale change or scroll.
            if (this.Created)
            {
                this.SetTimeScaleLocation();
            }
        }
        #region 视频、音频
        private void panItems_SizeChanged(object sender, EventArgs e)
        {
            // Recomputes the scroll extent and the four track bands from the panel's new width;
            // the bands use the current track heights, so a height change alone does not move
            // them.
            this.panItems.AutoScrollMinSize = new Size(this.panItems.Width + 100, 10);
            this._videoRectangle = new Rectangle(0, 1, panItems.Width, this.ViewVideoHeight - 2);
            this._imageRectangle = new Rectangle(0, this.ViewVideoHeight, panItems.Width, this.ViewImageHeight);
            this._textRectangle = new Rectangle(0, this.ViewVideoHeight + this.ViewImageHeight, panItems.Width, this.ViewTextHeight);
            this._musicRectangle = new Rectangle(0, this.ViewVideoHeight + this.ViewImageHeight + this.ViewTextHeight, panItems.Width, this.ViewAudioHeight);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Only the panel's width follows the control; its height stays what the constructor
            // set.
            this.panItems.Width = this.Width - this.ViewEditLeftWidth;
        }
        private void data_Enter(object sender, EventArgs e)
        {
            // Focus is moved to the panel whenever an item control receives it.
            this.panItems.Focus();
        }

        #endregion

        #region 编辑区
        private void panItems_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling changes DisplayRectangle.Left, so the marker's pixel position has to be
            // recomputed.
            this.SetTimeScaleLocation();
        }
        private void SetTimeScaleLocation()
        {
            if (this.TimeProportion > 0 && this._btnTimeScale != null)
            {
                // Pixel in the panel = time / TimeProportion + scroll offset. 8,000,000
                // microseconds at 80000 is 100 pixels; scrolled by 40 it is 60, so the button's x
                // is 60 - half its image width + 95.
                int left = (int)(_nowTimeScale / this.TimeProportion) + this.panItems.DisplayRectangle.Left;
                // The button and line are shown only when the marker falls inside the panel's
                // width, both ends included; otherwise both are hidden.
                if (left >= 0 && left <= this.panItems.Width)
                {
                    this._btnTimeScale.Location = new Point(left - this._btnTimeScale.DefaultStateImageA.Width / 2 + this.ViewEditLeftWidth, this._btnTimeScale.Location.Y);
                    this.panLine.Left = left + this.ViewEditLeftWidth - 1;
                    // Repainting the control redraws the painted time button at its new Location.
                    this.Refresh();
                    this._btnTimeScale.Visible = true;
                    this.panLine.Visible = true;
                }
                else
                {
                    this.panLine.Visible = false;
                    this._btnTimeScale.Visible = false;
                }

            }
        }
        /// <summary>
        /// 在编辑区设置拖动临时框
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        private void SetDragTempBoxShow(int x, int y, int w, int h)
        {
            // The box is clipped to the panel: x -10 with width 50 becomes x 0 and width 40, and a
            // box past the right edge is shortened.
            if (x < 0)
            {
                w += x;
                x = 0;
            }
            if (w + x > this.panItems.Width)
            {
                w = this.panItems.Width - x;
            }
            //设置位置
            if (h > panDragTempLeft.Height)
            {
                panDragTempLeft.Left = x;
                panDragTempLeft.Top = y;
                panDragTempLeft.Height = h;
                // The right bar sits 2 pixels inside the right edge because the bars are 2 pixels
                // wide; the two branches set the same values and differ only in order.
                panDragTempRight.Left = x + w - 2; panDragTempRight.Top = y; panDragTempRight.Height = h;
            }
            else
            {
                panDragTempLeft.Height = h;
                panDragTempLeft.Left = x;
                panDragTempLeft.Top = y;
                panDragTempRight.Height = h; panDragTempRight.Left = x + w - 2; panDragTempRight.Top = y;
            }

            if (x < this.panDragTempTop.Left)
            {
                panDragTempTop.Left = x; panDragTempTop.Width = w; panDragTempTop.Top = y;
                // The bottom bar starts one pixel above the box's bottom edge.
                panDragTempBottom.Left = x; panDragTempBottom.Width = w; panDragTempBottom.Top = y + h - 1;
            }
            else
            {
                panDragTempTop.Width = w;
                panDragTempTop.Left = x;
                panDragTempTop.Top = y;
                panDragTempBottom.Width = w; panDragTempBottom.Left = x; panDragTempBottom.Top = y + h - 1;
            }
            // All four bars are shown together every time, even if only the position changed.
            this.panDragTempLeft.Visible = true;
            this.panDragTempRight.Visible = true;
            this.panDragTempTop.Visible = true;
            this.panDragTempBottom.Visible = true;
        }
        /// <summary>
        /// 隐藏编辑区临时拖动框显示
        /// </summary>
        private void SetDragTempBoxHidden()
        {
            this.panDragTempLeft.Visible = false;
            this.panDragTempRight.Visible = false;
            this.panDragTempTop.Visible = false;
            this.panDragTempBottom.Visible = false;
        }
        /// <summary>
        /// 得到删除项之后应选中的对象
        /// </summary>
        /// <param name="tavi"></param>
        /// <returns></returns>
        private TimeAxisViewItem GetSelectedAfterDel(TimeAxisViewItem tavi)
        {
            // Chooses the item to select after deleting one, looked up before removal.
            List<TimeAxisViewItem> lstTemp = null;
            switch (tavi.Group)
            {
                case Timelines.Video:
                    lstTemp = this.VideoItems;
                    break;
                case Timelines.Audio:
                    lstTemp = this._audioItems;
                    break;
                case Timelines.Image:
                    lstTemp = this._imageItems;
                    break;
                case Timelines.Text:
                    lstTemp = this._textItems;
                    break;
            }
            if (lstTemp != null)
            {
                int i = lstTemp.IndexOf(tavi);
                // A non-first item yields its predecessor; the first item of a longer track yields
                // that track's last item.
                if (i > 0)
                {
                    return lstTemp[i - 1];
                }
                else if (i != lstTemp.Count - 1)
                {
                    return lstTemp[lstTemp.Count - 1];
                }
            }
            // A sole item falls back to the first item of the video, image, text or audio track,
            // in that order, skipping its own track; null when all are empty.
            if (this.VideoItems != lstTemp && this.VideoItems.Count > 0)
            {
                return this.VideoItems[0];
            }
            if (this._imageItems != lstTemp && this._imageItems.Count > 0)
            {
                return this._imageItems[0];
            }
            if (this._textItems != lstTemp && this._textItems.Count > 0)
            {
                return this._textItems[0];
            }
            if (this._audioItems != lstTemp && this._audioItems.Count > 0)
            {
                return this._audioItems[0];
            }
            return null;
        }

        /// <summary>
        /// 自动选择当前时间范围内的视频对象，自动选择以下条件的对象
        /// 条件（1.时间范围最近，2视频 3图片 4 文本 5 音频）
        /// </summary>
        void SetSelectedByNowTimeScale()
        {
            bool isSelected = false;
            // The marker's pixel in the panel, computed the same way as in SetTimeScaleLocation.
            int leftOffset = (int)(_nowTimeScale / this.TimeProportion) + this.panItems.DisplayRectangle.Left;
            List<TimeAxisViewItem> lstTemp = null;
            if (this.SelectedItem != null)
            {
                // If the current selection already spans the marker, both ends included, nothing
                // changes.
                if (this.SelectedItem.Left <= leftOffset && this.SelectedItem.Left + this.SelectedItem.Width >= leftOffset)
                {
                    return;
                }
                else
                {
                    switch (this.SelectedItem.Group)
                    {
                        case Timelines.Video:
                            lstTemp = this.VideoItems;
                            break;
                        case Timelines.Audio:
                            lstTemp = this._audioItems;
                            break;
                        case Timelines.Image:
                            lstTemp = this._imageItems;
                            break;
                        case Timelines.Text:
                            lstTemp = this._textItems;
                            break;
                    }
                    if (lstTemp != null)
                    {
                        // The selected item's own track is searched first, then the others in the
                        // order video, image, text, audio.
                        isSelected = SetSelectedByNowTimeScale(lstTemp, leftOffset);
                    }
                }
            }
            if (!isSelected && this.VideoItems != lstTemp)
            {
                isSelected = SetSelectedByNowTimeScale(this.VideoItems, leftOffset);
            }
            if (!isSelected && this._imageItems != lstTemp)
            {
                isSelected = SetSelectedByNowTimeScale(this._imageItems, leftOffset);
            }
            if (!isSelected && this._textItems != lstTemp)
            {
                isSelected = SetSelectedByNowTimeScale(this._textItems, leftOffset);
            }
            if (!isSelected && this._audioItems != lstTemp)
            {
                isSelected = SetSelectedByNowTimeScale(this._audioItems, leftOffset);
            }
        }

        /// <summary>
        /// Returns at the first item in list order whose span contains the pixel. It sets that
        /// item's Selected flag directly rather than going through SelectedItem, so _selectedItem
        /// and SelectedChanged are not involved here.
        /// </summary>
        bool SetSelectedByNowTimeScale(List<TimeAxisViewItem> lst, int leftOffset)
        {
            bool isSelected = false;
            foreach (var item in lst)
            {
                if (item.Left <= leftOffset && item.Left + item.Width >= leftOffset)
                {
                    item.Selected = true;
                    isSelected = true;
                    break;
                }
            }
            return isSelected;
        }
        #endregion

        #region 绘制背画影片区域和绘制时间刻度
        bool _isPainting = false;
        private void TimeAxisView_Paint(object sender, PaintEventArgs e)
        {
            // A paint that arrives while one is in progress returns at once.
            if (_isPainting) return;
            _isPainting = true;
            PaintHeader(e.Graphics);
            PaintLeft(e.Graphics);
            this._btnAudio.PaintControl(e.Graphics);
            // The time button is painted last so it lies over the header ruler.
            PaintTimeScale(e.Graphics);
            _isPainting = false;
        }
        void PaintHeader(Graphics g)
        {
            if (this.ViewHeaderBackImage != null)
            {
                var br = new TextureBrush(this.ViewHeaderBackImage);
                g.FillRectangle(br, 0, 0, this.Width, this.ViewHeaderHeight);
                br.Dispose();
            }
            {
                int index = 0;
                // Ticks run from x 0 to the panel width every ViewHeaderEachWidth pixels at fixed
                // screen positions; scrolling changes the labels, not the tick positions.
                for (int x = 0; x <= this.panItems.Width; x = x + this.ViewHeaderEachWidth)
                {
                    int height;
                    if (index % 10 == 0)
                    {
                        height = 4;
                        //粗框确定长度
                        Int64 mediaTime = this.TimeProportion * (index * this.ViewHeaderEachWidth - this.panItems.DisplayRectangle.Left);
                        // Microseconds are split into hours (3,600,000,000), minutes (60,000,000)
                        // and seconds (1,000,000) for the hh:mm:ss label.
                        byte hour = (byte)(mediaTime / 3600000000);
                        byte minute = (byte)((mediaTime % 3600000000) / 60000000);
                        byte second = (byte)((mediaTime % 3600000000) % 60000000 / 1000000);
                        // Labels are drawn 30 pixels left of their tick and 4 pixels down, just
                        // below the tall tick mark.
                        g.DrawString(string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second),
                             this.Font, Brushes.White, x + this.ViewEditLeftWidth - 30, height);
                    }
                    else
                    {
                        height = 2;
                    }
                    g.DrawLine(Pens.White, x + this.ViewEditLeftWidth, 0, x + this.ViewEditLeftWidth, height);
                    index++;
                }
            }
        }
        void PaintLeft(Graphics g)
        {
            if (this.ViewLeftBackImage != null)
            {
                // The left image is stretched to the column width and the combined track height.
                g.DrawImage(this.ViewLeftBackImage, 0, this.ViewHeaderHeight, this.ViewEditLeftWidth, this.ViewEditHeight);
            }
        }
        void PaintTimeScale(Graphics g)
        {
            this._btnTimeScale.PaintControl(g);
        }
        #endregion

        #region 拖入处理
        /// <summary>
        /// 拖入时开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panItems_DragEnter(object sender, DragEventArgs e)
        {
            // _isDragDropping is set by DragOver and cleared on leave or drop, so DragDrop does
            // nothing unless a DragOver ran first.
            if (!this.CanDragDrop || _isDragDropping) return;//不允许拖入
            // Items are accepted anywhere; transitions only when at least one video clip exists.
            // The effect echoes whatever the source allows.
            if ((e.Data.GetData(typeof(TimeAxisViewItem)) is TimeAxisViewItem) ||
                (_videoItems.Count > 0 && e.Data.GetData(typeof(TramsitionData)) is TramsitionData)
                )
            {
                e.Effect = e.AllowedEffect;
            }
        }

        private void panItems_DragLeave(object sender, EventArgs e)
        {
            // Leaving the panel hides the preview frame and cancels the drag, so a later drop
            // requires a new DragOver.
            SetDragTempBoxHidden();
            _isDragDropping = false;
        }

        private void panItems_DragDrop(object sender, DragEventArgs e)
        {
            // The flag is cleared before the drop work, so a second DragDrop for the same drag
            // does nothing.
            if (!this.CanDragDrop || !_isDragDropping) return;//不允许拖入
            this._isDragDropping = false;
            SetDragTempBoxHidden();
            var obj = e.Data.GetData(typeof(TimeAxisViewItem)) as TimeAxisViewItem;
            if (obj != null)
            {
                // Screen coordinates are converted to panel coordinates before testing the track
                // bands.
                var p = panItems.PointToClient(new Point(e.X, e.Y));
                //视频区域
                if (this.VideoRectangle.Contains(p))
                {
                    bool isAdd = false;
                    // obj.Left was set by DragOver; the clip is inserted before the first clip
                    // starting at or after it, and that clip and all later ones move right by the
                    // full width of the new clip.
                    for (int i = 0; i < this.VideoItems.Count; i++)
                    {
                        if (this.VideoItems[i].Left >= obj.Left)
                        {
                            this.VideoItems.Insert(i, obj);
                            isAdd = true;
                            for (int j = i + 1; j < this.VideoItems.Count; j++)
                            {
                                this.VideoItems[j].Left += obj.Width;
                            }
                            break;
                        }
                    }

                    // When no clip starts at or after the new Left, the clip is appended without
                    // moving anything.
                    if (!isAdd)
                    {
                        this.VideoItems.Add(obj);
                    }
                    obj.Group = Timelines.Video;
                }
                //图片区域
                else if (this.ImageRectangle.Contains(p))
                {
                    // The width comes from _previewWidth, the value DragOver fitted to the gap. The
                    // item is appended, and AddItemInfo re-sorts the track.
                    obj.Width = this._previewWidth;
                    this._imageItems.Add(obj);
                    obj.Group = Timelines.Image;
                }
                //文字区域
                else if (this.TextRectangle.Contains(p))
                {
                    obj.Width = this._previewWidth;
                    this._textItems.Add(obj);
                    obj.Group = Timelines.Text;
                }
                //声音
                else if (this.MusicRectangle.Contains(p))
                {
                    obj.Width = this._previewWidth;
                    this._audioItems.Add(obj);
                    obj.Group = Timelines.Audio;
                }
                // AddItemInfo raises DataDrapDrop, records history, sorts the track and selects
                // the new item.
                AddItemInfo(obj, obj.Group, true);
                return;
            }
            else
            {
                //处理转场效果
                var td = e.Data.GetData(typeof(TramsitionData)) as TramsitionData;
                // Transition drops only change an existing clip; no item is added. Unlike
                // DragOver, the x coordinate alone picks the clip, without testing VideoRectangle.
                if (td != null)
                {
                    var p = panItems.PointToClient(new Point(e.X, e.Y));
                    TimeAxisViewItem vItem = null;
                    foreach (var item in this.VideoItems)
                    {
                        if (item.Left <= p.X && p.X <= item.Width + item.Left)
                        {
                            vItem = item;
                            break;
                        }
                    }
                    // A pointer past all clips targets the last clip.
                    if (vItem == null)
                    {
                        if (VideoItems.Count > 0)
                        {
                            vItem = this.VideoItems[VideoItems.Count - 1];
                        }
                    }
                    if (vItem != null)
                    {
                        var argv = new DataDrapDropEventArgs();
                        argv.Tramsition = td;
                        var indexTemp = this.VideoItems.IndexOf(vItem);
                        // In the left half of a clip after the first, the transition goes on the
                        // previous clip, between it and this one; in the right half, or on the
                        // first clip, it goes on the clip under the pointer.
                        if ((p.X <= vItem.Width / 2 + vItem.Left) && (indexTemp > 0))
                        {
                            if (indexTemp > 0)
                            {
                                if (VideoItems[indexTemp - 1].Tramsition != null)
                                {
                                    // OldTramsition carries any transition being replaced so
                                    // handlers can act on it.
                                    argv.OldTramsition = VideoItems[indexTemp - 1].Tramsition;
                                }
                                VideoItems[indexTemp - 1].Tramsition = td;
                                argv.DragData = VideoItems[indexTemp - 1];
                            }
                            else
                            {
                                if (VideoItems[indexTemp].Tramsition != null)
                                {
                                    argv.OldTramsition = VideoItems[indexTemp].Tramsition;
                                }
                                VideoItems[indexTemp].Tramsition = td;
                                argv.DragData = VideoItems[indexTemp];
                            }
                        }
                        else
                        {
                            if (VideoItems[indexTemp].Tramsition != null)
                            {
                                argv.OldTramsition = VideoItems[indexTemp].Tramsition;
                            }
                            VideoItems[indexTemp].Tramsition = td;
                            argv.DragData = VideoItems[indexTemp];
                        }
                        if (DataDrapDrop != null)
                        {
                            DataDrapDrop(this, argv);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 是否正在拖入数据
        /// </summary>
        private bool _isDragDropping;
        /// <summary>
        /// 拖入时中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void panItems_DragOver(object sender, DragEventArgs e)
        {
            // The flag is set on every pass, even when the effect is refused, so DragDrop runs
            // only after at least one DragOver.
            if (!this.CanDragDrop) return;//不允许拖入
            this._isDragDropping = true;
            var obj = e.Data.GetData(typeof(TimeAxisViewItem)) as TimeAxisViewItem;
            if (obj != null)
            {
                var p = panItems.PointToClient(new Point(e.X, e.Y));
                // -2 is the sentinel; a height other than -2 means a track accepted the item.
                int x = -2;
                int top = -2;
                int height = -2;
                int width = obj.Width;
                //视频区域
                if (this.VideoRectangle.Contains(p))
                {
                    // Group is tested bitwise, so an item is offered only to the tracks whose flag
                    // it carries, and its Group may hold several flags before it is dropped.
                    if ((obj.Group & Timelines.Video) == Timelines.Video)
                    {
                        // Video placement keeps the item's width; GetLocationByMouseForVideo gives
                        // only the start position.
                        x = GetLocationByMouseForVideo(p);
                        top = 1;
                        height = this.ViewVideoHeight - 1;
                    }
                }
                //图片区域
                else if (this.ImageRectangle.Contains(p))
                {
                    if ((obj.Group & Timelines.Image) == Timelines.Image)
                    {
                        // Non-video placement may shrink width to fit a gap; the shrunk value is
                        // what the frame shows and what DragDrop applies.
                        x = this.GetLocationByMouseByList(p, ref width, this._imageItems);
                        top = 1 + this.ViewVideoHeight + 1;
                        height = this.ViewImageHeight - 1;
                    }
                }
                //文字区域
                else if (this.TextRectangle.Contains(p))
                {
                    if ((obj.Group & Timelines.Text) == Timelines.Text)
                    {
                        x = this.GetLocationByMouseByList(p, ref width, this._textItems);
                        top = 1 + this.ViewVideoHeight + this.ViewImageHeight + 2;
                        height = this.ViewTextHeight - 1;
                    }
                }
                //声音
                else if (this.MusicRectangle.Contains(p))
                {
                    if ((obj.Group & Timelines.Audio) == Timelines.Audio)
                    {
                        x = this.GetLocationByMouseByList(p, ref width, this._audioItems);
                        top = 1 + this.ViewVideoHeight + this.ViewImageHeight + this.ViewTextHeight + 3;
                        height = this.ViewAudioHeight - 1;
                    }
                }
                if (height != -2)
                {
                    e.Effect = e.AllowedEffect;
                    this._previewWidth = width;
                    obj.Left = x;
                    obj.Top = top;
                    obj.Height = height;
                    SetDragTempBoxShow(x, top, width, height);
                    // The item with its updated Left, Top and Height is stored back in the data
                    // object, and _previewWidth keeps the width fitted to the gap; DragDrop uses
                    // both.
                    e.Data.SetData(obj);
                    return;
                }
            }
            else
            {
                //处理转场效果
                var td = e.Data.GetData(typeof(TramsitionData)) as TramsitionData;
                if (td != null)
                {
                    var p = panItems.PointToClient(new Point(e.X, e.Y));
                    if (this.VideoRectangle.Contains(p))
                    {
                        TimeAxisViewItem vItem = null;
                        foreach (var item in this.VideoItems)
                        {
                            if (item.Left <= p.X && p.X <= item.Width + item.Left)
                            {
                                vItem = item;
                                break;
                            }
                        }
                        if (vItem == null)
                        {
                            if (VideoItems.Count > 0)
                            {
                                vItem = this.VideoItems[VideoItems.Count - 1];
                            }
                        }
                        if (vItem != null)
                        {
                            var indexTemp = this.VideoItems.IndexOf(vItem);
                            // One less than the scroll offset serves as the sentinel meaning no
                            // marker position was found.
                            int x = this.panItems.DisplayRectangle.Left - 1;
                            const int y = 1;
                            int height = this.ViewVideoHeight - 1;
                            const int width = 6;
                            // A 6 pixel marker ends at the clip's start in the left half of a clip
                            // after the first, and at the clip's end otherwise. A clip at 100 with
                            // width 200 gives x 94 for the pointer at 150 and x 294 for the
                            // pointer at 250.
                            if (p.X <= vItem.Width / 2 + vItem.Left)
                            {
                                if (indexTemp > 0)
                                {
                                    x = this.VideoItems[indexTemp].Left - width;
                                }
                                else
                                {
                                    x = this.VideoItems[indexTemp].Left + this.VideoItems[indexTemp].Width - width;
                                }
                            }
                            else if (p.X > vItem.Width / 2 + vItem.Left)
                            {
                                x = this.VideoItems[indexTemp].Left + this.VideoItems[indexTemp].Width - width;
                            }
                            if (x != (this.panItems.DisplayRectangle.Left - 1))
                            {
                                e.Effect = e.AllowedEffect;
                                SetDragTempBoxShow(x, y, width, height);
                                return;
                            }
                        }
                    }
                }
            }
            // Any case that did not return shows no frame and refuses the drop.
            SetDragTempBoxHidden();
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// 根据当前鼠标点，得到新项左边距
        /// </summary>
        /// <param name="pMouse"></param>
        /// <returns></returns>
        int GetLocationByMouseForVideo(Point pMouse)
        {
            // This returns the Left a dropped clip should take. In the left half of a clip it is
            // that clip's start; in the right half it is after the clip; past all clips it is
            // after the last one, or the scroll origin when the track is empty. After a clip with
            // a transition, it is that clip's end less the transition's length.
            int left = 0;

            TimeAxisViewItem tCur = null;
            foreach (var item in this.VideoItems)
            {
                if (item.Left <= pMouse.X && pMouse.X <= item.Width + item.Left)
                {
                    tCur = item;
                    break;
                }
            }
            if (tCur != null)
            {
                if (pMouse.X <= tCur.Width / 2 + tCur.Left)
                {
                    left = tCur.Left;
                }
                else
                {
                    left = this.GetNextLeft(tCur);
                }
            }
            //大于集合中的所有对象
            else
            {
                left = this.panItems.DisplayRectangle.Left;
                if (this.VideoItems != null && this.VideoItems.Count > 0)
                {
                    left = this.GetNextLeft(this.VideoItems[this.VideoItems.Count - 1]);
                }
            }
            return left;
        }
        /// <summary>
        /// Finds where a dropped non-video item fits without overlap and may shrink width, passed
        /// by reference, to the gap.
        /// </summary>
        int GetLocationByMouseByList(Point pMouse, ref int width, List<TimeAxisViewItem> lst)
        {
            int left = 0;

            #region 将数据添加进去
            //得到当前想要插入的数据
            TimeAxisViewItem tavCurrent = null;
            foreach (var item in lst)
            {
                if (item.Left <= pMouse.X && pMouse.X <= item.Width + item.Left)
                {
                    tavCurrent = item;
                    break;
                }
            }
            if (tavCurrent != null)
            {
                //增加数据时没有重复
                bool isFound = false;
                int indexTemp = lst.IndexOf(tavCurrent);
                // In the left half of an item, the gap just before it is tried first: after the
                // previous item's end, or from 0 when the item is first and starts beyond 1.
                if (pMouse.X <= tavCurrent.Width / 2 + tavCurrent.Left)
                {
                    //从覆盖新Item左侧查找区域
                    if (indexTemp > 0 && lst[indexTemp - 1].Left + lst[indexTemp - 1].Width < tavCurrent.Left)
                    {
                        left = lst[indexTemp - 1].Left + lst[indexTemp - 1].Width;
                        isFound = true;
                    }
                    else if (indexTemp == 0 && tavCurrent.Left > 1)
                    {
                        left = 0;
                        isFound = true;
                    }
                }
                if (isFound)
                {
                    //在前面空白区域找到了一个符号区域，这时候比较两者大小
                    if (left + width < tavCurrent.Left)
                    {
                        left += tavCurrent.Left - (left + width);
                    }
                    else if (left + width > tavCurrent.Left)
                    {
                        width = width - (left + width - tavCurrent.Left);
                    }
                }
                else
                {
                    //如果没有找到，后面查找符合区域
                    //查找的起始点为覆盖新Item左侧开始
                    if (indexTemp != lst.Count - 1)
                    {
                        //如果最后一个不等于原数据
                        for (int i = indexTemp + 1; i < lst.Count; i++)
                        {
                            if (lst[i].Left > lst[i - 1].Left + lst[i - 1].Width)
                            {
                                left = lst[i - 1].Left + lst[i - 1].Width;
                                isFound = true;
                                indexTemp = i - 1;
                                break;
                            }
                        }
                    }
                    if (isFound)
                    {
                        int offset = lst[indexTemp + 1].Left - (lst[indexTemp].Left + lst[indexTemp].Width);
                        if (offset < width) width = offset;
                    }
                    else
                    {
                        //没找到空白区域直接放在末尾
                        left = lst[lst.Count - 1].Left + lst[lst.Count - 1].Width;
                    }
                }

            }
            else
            {
                // Pointer not on any item: the pointer's x is the start, unless the item would
                // overlap the next item to its right.
                left = pMouse.X;
                if (lst != null && lst.Count > 0)
                {
                    for (int i = 0; i < lst.Count; i++)
                    {
                        if (i == 0)
                        {
                            if (lst[i].Left > pMouse.X)
                            {
                                // Before the first item, an overlapping item is moved to end at
                                // the first item's start. First item at 100, pointer 80, width 50
                                // gives left 50; width 150 gives left -50, clamped to 0 with width
                                // 100.
                                if (pMouse.X <= lst[i].Left - width)
                                {
                                    break;
                                }
                                else
                                {
                                    left = lst[i].Left - width;
                                    if (left < 0)
                                    {
                                        width = width + left;
                                        left = 0;
                                        break;
                                    }
                                    break;
                                }
                            }
                        }
                        else if (lst[i].Left > pMouse.X && lst[i - 1].Left + lst[i - 1].Width < pMouse.X)
                        {
                            if (pMouse.X <= lst[i].Left - width)
                            {
                                break;
                            }
                            else
                            {
                                left = lst[i].Left - width;
                                if (left < lst[i - 1].Left + lst[i - 1].Width)
                                {
                                    width = width - (lst[i - 1].Left + lst[i - 1].Width - left);
                                    left = lst[i - 1].Left + lst[i - 1].Width;
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }


            }
            #endregion
            return left;
        }
        /// <summary>
        /// 根据当前鼠标点，得到新项左边距
        /// </summary>
        /// <param name="pMouse"></param>
        /// <returns></returns>
        int GetLocationByMouseForVideo(Point pMouse, TimeAxisViewItem tavi)
        {
            // pMouse is in the moved clip's coordinates, so pMouse.X + tavi.Left is the panel x;
            // the clip's own Left is returned when the position would not change the order.
            int left = tavi.Left;

            TimeAxisViewItem tCur = null;
            foreach (var item in this.VideoItems)
            {
                if (item.Left <= pMouse.X + tavi.Left && pMouse.X + tavi.Left <= item.Width + item.Left)
                {
                    tCur = item;
                    break;
                }
            }
            if (tCur != null)
            {
                // Over itself, or over the left half of the clip right after it, or the right half
                // of the clip right before it, the result stays tavi.Left, which data_MouseUp
                // treats as no move.
                if (tCur == tavi) return tavi.Left;
                int index = this.VideoItems.IndexOf(tCur);
                if (pMouse.X + tavi.Left <= tCur.Width / 2 + tCur.Left)
                {
                    if (index - 1 < 0 || this.VideoItems[index - 1] != tavi)
                    {
                        left = tCur.Left;
                    }
                }
                else
                {
                    if (index + 1 >= this.VideoItems.Count || this.VideoItems[index + 1] != tavi)
                    {
                        //不是自己前面的一个对象区域
                        if (tCur.Tramsition == null)
                        {
                            // In the right half of another clip the result is that clip's end less
                            // its transition, the same value GetNextLeft returns.
                            left = tCur.Left + tCur.Width;
                        }
                        else
                        {
                            left = tCur.Left + tCur.Width - (int)(tCur.Tramsition.VideoTimeLength / this.TimeProportion);
                        }
                    }
                }
            }
            //大于集合中的所有对象
            else
            {
                // The track cannot be empty here because the moved clip is in it; past all clips
                // the result is after the last clip unless that clip is the one being moved.
                if (this.VideoItems[this.VideoItems.Count - 1] != tavi)
                {
                    //最后并不是自己
                    if (this.VideoItems[this.VideoItems.Count - 1].Tramsition == null)
                    {
                        left = this.VideoItems[this.VideoItems.Count - 1].Left + this.VideoItems[this.VideoItems.Count - 1].Width;
                    }
                    else
                    {
                        left = this.VideoItems[this.VideoItems.Count - 1].Left + this.VideoItems[this.VideoItems.Count - 1].Width - (int)(this.VideoItems[this.VideoItems.Count - 1].Tramsition.VideoTimeLength / this.TimeProportion);
                    }
                }
            }
            return left;
        }
        int GetLocationByMouseByList(Point pMouse, List<TimeAxisViewItem> lst, TimeAxisViewItem tavi)
        {
            // The search starts from _previewLeft, so when no branch below changes it, the previous
            // preview position stays.
            int left = this._previewLeft;

            #region 将数据添加进去
            //得到当前想要插入的数据
            TimeAxisViewItem tavCurrent = null;
            foreach (var item in lst)
            {
                if (item.Left <= pMouse.X + tavi.Left && pMouse.X + tavi.Left <= item.Width + item.Left)
                {
                    tavCurrent = item;
                    break;
                }
            }
            // Over another item the moved item snaps into a gap at least its own width; the width
            // is never changed.
            if (tavCurrent != null && tavi != tavCurrent)
            {
                //增加数据时没有重复
                bool isFound = false;
                //试图将新Item覆盖的对象移动到新Item左侧
                int indexTemp = lst.IndexOf(tavCurrent);
                if (pMouse.X + tavi.Left <= tavCurrent.Width / 2 + tavCurrent.Left)
                {
                    //从覆盖新Item左侧查找区域
                    if (indexTemp > 0 && (tavCurrent.Left - (lst[indexTemp - 1].Left + lst[indexTemp - 1].Width)) >= tavi.Width)
                    {
                        // In the left half, a wide enough gap before the covered item puts the
                        // moved item so it ends at that item's start.
                        left = tavCurrent.Left - tavi.Width;
                        isFound = true;
                    }
                    else if (indexTemp == 0 && tavCurrent.Left >= tavi.Width)
                    {
                        left = tavCurrent.Left - tavi.Width;
                        isFound = true;
                    }
                }
                //在覆盖新Item左侧没有找到适合区域，在覆盖项右侧寻找
                if (!isFound)
                {
                    //如果没有找到，后面查找符合区域
                    //查找的起始点为覆盖新Item左侧开始
                    if (indexTemp != lst.Count - 1)
                    {
                        //如果最后一个不等于原数据
                        for (int i = indexTemp + 1; i < lst.Count; i++)
                        {
                            // Scanning right, the first item whose predecessor leaves a big enough
                            // gap wins, and reaching the moved item itself counts because its own
                            // slot is free.
                            if (lst[i] == tavi || (lst[i].Left - (lst[i - 1].Left + lst[i - 1].Width)) >= tavi.Width)
                            {
                                left = lst[i - 1].Left + lst[i - 1].Width;
                                isFound = true;
                                break;
                            }
                        }
                    }
                    if (!isFound)
                    {
                        //没找到空白区域直接放在末尾
                        left = lst[lst.Count - 1].Left + lst[lst.Count - 1].Width;
                    }
                }
            }
            else
            {

                // Free drag: the item's Left plus the mouse travel since the press. Item at 200
                // pressed at x 10 and now at x 40 gives 230. The loop below clamps this between
                // neighbours.
                left = pMouse.X - this._mouseDownMouseX + tavi.Left;
                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i] == tavi)
                    {
                        // When the moved item is last, it may not start before the previous item's
                        // end, or before 0 when it is alone.
                        if (i != lst.Count - 1) continue;
                        int ovLeft = i == 0 ? 0 : lst[i - 1].Left + lst[i - 1].Width;
                        if (left >= ovLeft) break;
                        left = ovLeft;
                        break;
                    }
                    else if (i == 0)
                    {
                        // The first item is skipped when it starts left of the pointer or has less
                        // room before it than the moved item's width; otherwise the position is
                        // clamped to at least 0 and to end at that item's start.
                        if (lst[i].Left <= pMouse.X + tavi.Left) continue;
                        if (lst[i].Left < tavi.Width) continue;
                        if (left < 0)
                        {
                            left = 0;
                            break;
                        }
                        if (left + tavi.Width < lst[i].Left) break;
                        left = lst[i].Left - tavi.Width;
                        break;
                    }
                    else if (i == lst.Count - 1 && lst[i].Left + lst[i].Width <= pMouse.X + tavi.Left)
                    {
                        //移动最后一项

                        if (left < lst[i].Left + lst[i].Width)
                            left = lst[i].Left + lst[i].Width;
                    }
                    else
                    {
                        // The left bound is the previous item's end, or the one before it when the
                        // previous item is the moved one, so its own slot counts as free.
                        int ovLeft = lst[i - 1] != tavi ? lst[i - 1].Left + lst[i - 1].Width : i - 2 >= 0 ? lst[i - 2].Left + lst[i - 2].Width : 0;

                        // Only the gap just right of the pointer and wide enough is used; the
                        // position is clamped to start at the bound and end at the next item's
                        // start.
                        if (lst[i].Left > pMouse.X + tavi.Left && lst[i].Left - ovLeft >= tavi.Width)
                        {
                            if (left < ovLeft)
                            {
                                left = ovLeft;
                                break;
                            }
                            else
                            {
                                if (lst[i] == tavi || left + tavi.Width < lst[i].Left) break;
                                left = lst[i].Left - tavi.Width;
                                break;
                            }
                        }
                    }
                }
            }
            #endregion
            return left;
        }
        #endregion

        #region Item
        private void data_MouseDown(object sender, MouseEventArgs e)
        {
            TimeAxisViewItem tavi = sender as TimeAxisViewItem;
            if (tavi != null)
            {
                // e.X is in the item's own coordinates; the preview starts as the item's current
                // Left and Width, so a release without movement passes them unchanged.
                this._mouseDownMouseX = e.X;
                this._mouseMoveMouseLastX = e.X;
                this._previewLeft = tavi.Left;
                this._previewWidth = tavi.Width;
            }
        }
        /// <summary>
        /// Shared press x: the time-button drag stores a control x here and item presses store an
        /// item x; each reader uses the value from its own kind of press.
        /// </summary>
        private int _mouseDownMouseX;
        /// <summary>
        /// 鼠标上次移动的位置
        /// </summary>
        private int _mouseMoveMouseLastX;
        void data_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves with no horizontal change are ignored entirely, including the frame hiding
            // below.
            if (e.X == _mouseMoveMouseLastX) return;
            _mouseMoveMouseLastX = e.X;
            var tavi = sender as TimeAxisViewItem;
            // Nothing is previewed unless the item itself reports the button held.
            if (tavi != null && tavi.IsMouseDown)
            {
                this._previewLeft = tavi.Left;
                if (tavi.IsTensileLeft)
                {
                    // A left-edge stretch moves the start by the mouse travel and shrinks the
                    // width by it. At least 1 pixel is kept with the right edge fixed: Left 100,
                    // Width 50 dragged by 60 gives left 149, width 1.
                    this._previewLeft = tavi.Left + e.X - this._mouseDownMouseX;
                    this._previewWidth = tavi.Width - (e.X - this._mouseDownMouseX);
                    if (this._previewWidth < 1)
                    {
                        this._previewLeft -= (1 - this._previewWidth);
                        this._previewWidth = 1;
                    }

                }
                else if (tavi.IsTensileRight)
                {
                    int endX = e.X;
                    // The stretch's end x is capped at the panel width less the scroll offset
                    // before the width is derived from it.
                    if (e.X + this.panItems.DisplayRectangle.Left > this.panItems.Width)
                    {
                        endX = this.panItems.Width - this.panItems.DisplayRectangle.Left;
                    }
                    this._previewWidth = tavi.Width + (endX - this._mouseDownMouseX);
                    if (this._previewWidth < 1)
                    {
                        this._previewWidth = 1;
                    }
                }
                else
                {
                    // A move is only previewed here: _previewLeft is computed and the frame is
                    // drawn. The item itself moves in data_MouseUp.
                    if (!this.CanMoveItem)
                    {
                        return;
                    }
                    // The moved item's own group picks the placement rule; the preview never
                    // changes the width.
                    this._previewLeft = tavi.Left;
                    switch (tavi.Group)
                    {
                        case Timelines.Video:
                            this._previewLeft = GetLocationByMouseForVideo(e.Location, tavi);
                            break;
                        case Timelines.Image:
                            this._previewLeft = GetLocationByMouseByList(e.Location, this._imageItems, tavi);
                            break;
                        case Timelines.Text:
                            this._previewLeft = GetLocationByMouseByList(e.Location, this._textItems, tavi);
                            break;
                        case Timelines.Audio:
                            this._previewLeft = GetLocationByMouseByList(e.Location, this._audioItems, tavi);
                            break;
                    }
                    SetDragTempBoxShow(this._previewLeft, tavi.Top, tavi.Width, tavi.Height);
                    return;
                }
                // Stretches on the other tracks stop at neighbours: the left edge not before the
                // previous item's end (or 0), the right edge not past the next item's start.
                if (tavi.Group != Timelines.Video)
                {
                    //视频文件不做拉伸限制
                    List<TimeAxisViewItem> tavisTemp = tavi.Group == Timelines.Image ? this._imageItems : tavi.Group == Timelines.Text ? this._textItems : this._audioItems;
                    int indexTemp = tavisTemp.IndexOf(tavi);
                    if (tavi.IsTensileLeft)
                    {
                        int iLeftTemp;
                        if (indexTemp == 0)
                        {
                            iLeftTemp = 0;
                        }
                        else
                        {
                            iLeftTemp = tavisTemp[indexTemp - 1].Left + tavisTemp[indexTemp - 1].Width;
                        }
                        if (this._previewLeft < iLeftTemp)
                        {
                            // Pulling the start back to the bound also shortens the width, so the
                            // right edge stays where the stretch put it.
                            this._previewWidth -= iLeftTemp - this._previewLeft;
                            this._previewLeft = iLeftTemp;
                        }
                    }
                    else if (tavi.IsTensileRight)
                    {
                        if (indexTemp != tavisTemp.Count - 1 && this._previewLeft + this._previewWidth >= tavisTemp[indexTemp + 1].Left)
                        {
                            this._previewWidth = tavisTemp[indexTemp + 1].Left - this._previewLeft;
                        }
                    }

                }
                TensileEventArgs argv = new TensileEventArgs();
                // Unlike Tensiled, Tensiling carries the proposed absolute Left and Width, with
                // the item as sender; handlers may change them and the changed values are used.
                argv.ChangeLeft = this._previewLeft;
                argv.ChangeWidth = this._previewWidth;
                argv.Item = tavi;
                if (this.Tensiling != null)
                {
                    this.Tensiling(tavi, argv);
                }
                this._previewLeft = argv.ChangeLeft;
                this._previewWidth = argv.ChangeWidth;
                SetDragTempBoxShow(this._previewLeft, tavi.Top, this._previewWidth, tavi.Height);

            }
            else
            {
                SetDragTempBoxHidden();
            }
        }

        void data_MouseUp(object sender, MouseEventArgs e)
        {
            // The frame is hidden on every release, before any commit.
            SetDragTempBoxHidden();
            var tavi = sender as TimeAxisViewItem;
            if (tavi != null)
            {
                if (tavi.IsTensileLeft || tavi.IsTensileRight)
                {
                    // Stretches commit through the public ItemTensile, which repacks video clips
                    // and records history.
                    ItemTensile(tavi, this._previewLeft, this._previewWidth);
                }
                else
                {
                    if (!this.CanMoveItem)
                    {
                        return;
                    }
                    // A move commits only when the preview left differs from the current one.
                    if (tavi.Left != this._previewLeft)
                    {
                        MoveItem(tavi, this._previewLeft);
                    }
                }
            }
        }
        /// <summary>
        /// 转场效果改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void data_TramsitionChanged(object sender, TramsitionChangeEventArgs e)
        {
            // Repacks the video track when a clip's transition changes, so the next clip starts at
            // the clip's new advance end.
            var tavi = sender as TimeAxisViewItem;
            if (tavi != null)
            {
                int index = this.VideoItems.IndexOf(tavi);
                if (index > -1 && index < this.VideoItems.Count)
                {
                    List<TimeAxisViewItem> lst = new List<TimeAxisViewItem>();
                    if (index != this.VideoItems.Count - 1)
                    {
                        int offset;
                        if (tavi.Tramsition == null)
                        {
                            // offset is how far the next clip sits past where it belongs. A at 0
                            // with width 100 and B at 100: a 20 pixel transition on A gives offset
                            // 20 and B moves to 80; removing it later gives -20.
                            offset = this.VideoItems[index + 1].Left - (tavi.Left + tavi.Width);
                        }
                        else
                        {
                            offset = this.VideoItems[index + 1].Left - (tavi.Left + tavi.Width - (int)(tavi.Tramsition.VideoTimeLength / this.TimeProportion));
                        }
                        for (int i = index + 1; i < this.VideoItems.Count; i++)
                        {
                            this.VideoItems[i].Left -= offset;
                            lst.Add(this.VideoItems[i]);
                        }
                    }
                    lst.Add(tavi);
                    // Every shifted clip and the changed clip are refreshed, then
                    // TramsitionChanged is raised with the clip as sender.
                    foreach (var item in lst)
                    {
                        item.Refresh();
                    }
                    if (this.TramsitionChanged != null)
                    {
                        this.TramsitionChanged(this.VideoItems[index], e);
                    }
                }
            }
        }

        #endregion


        /// <summary>
        /// 增加项
        /// </summary>
        /// <param name="tavi">项</param>
        /// <param name="timeline">时间轴属</param>
        /// <param name="index">数据在集合的位置</param>
        public bool AddItem(TimeAxisViewItem tavi, Timelines timeline, int index)
        {
            // Returns false on any exception, including from event handlers run inside
            // AddItemInfo; steps completed before the throw stay applied.
            try
            {
                SetInfoForAdd(tavi, timeline, index);
                AddItemInfo(tavi, timeline);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 删除项
        /// </summary>
        /// <param name="tavi">项，空为当前选中项</param>
        /// <returns>删除项</returns>
        public TimeAxisViewItem DeleteItem(TimeAxisViewItem tavi = null)
        {
            // Defaults to the selected item; with neither, nothing is deleted and null is
            // returned.
            var result = tavi;
            if (result == null)
            {
                if (this.SelectedItem == null) return null;
                result = this.SelectedItem;//删除的对象
            }
            TimeAxisViewItem selAfter = null;//删除后选中的对象
            // The follow-up selection is chosen before removal, and only when the deleted item is
            // selected.
            if (result.Selected) selAfter = GetSelectedAfterDel(result);//得到删除项之后应选中的对象		
            List<TimeAxisViewItem> lstArray = this.GetArrayByTimeLine(result.Group);
            var oldIndex = lstArray.IndexOf(result);//在集合中的索引
            // An item not in its track list is not removed and null is returned.
            if (oldIndex < 0) return null;

            //调用删除集合方法
            this.DeleteItemForArray(result);
            //受影响的集合
            if (result.Group == Timelines.Video)
            {
                int left;
                // Video clips from the gap onward are chained again. A(0,100), B(100,100),
                // C(200,100) with B deleted moves C to 100.
                for (int i = oldIndex; i < this.VideoItems.Count; i++)
                {
                    if (i == 0)
                    {
                        left = 0;
                    }
                    else
                    {
                        left = this.GetNextLeft(this.VideoItems[i - 1]);
                    }
                    this.VideoItems[i].Left = left;
                }
            }
            // Only a video deletion raises ItemMoved; its OldIndex is the former position.
            // DeleteItem records no history; AddDeleteRecord does that separately.
            if (result.Group == Timelines.Video)
            {
                var argv = new ItemMovedEventArgs();
                argv.OldIndex = oldIndex;
                argv.Tavi = result;
                OnItemMoved(argv);
            }
            if (selAfter != null)
            {
                this.SelectedItem = selAfter;
            }
            else if (result.Selected)
            {
                this.SelectedItem = null;
            }
            return result;
        }
        /// <summary>
        /// 删除数据项
        /// </summary>
        /// <param name="result"></param>
        internal void DeleteItemForArray(TimeAxisViewItem result)
        {

            // Removes the item from its track, Items and the panel, then raises ItemDeleted,
            // without repacking or selection changes.
            List<TimeAxisViewItem> lstArray = this.GetArrayByTimeLine(result.Group);
            if (lstArray != null)
            {
                lstArray.Remove(result);
            }
            this.Items.Remove(result);
            this.panItems.Controls.Remove(result);
            this.OnItemDeleted(new EventArgs());
        }
        /// <summary>
        /// 移动视频项到二一项之前
        /// </summary>
        /// <param name="sourceItem">移动项</param>
        /// <param name="targetItem">目标项</param>
        public void MoveVideoItem(TimeAxisViewItem sourceItem, TimeAxisViewItem targetItem)
        {
            // Both items must be video clips. A later source moves to the target's Left and lands
            // before it; an earlier source moves to the start of the clip after the target, or the
            // target's end when it is last, and lands after it.
            if (sourceItem.Group != Timelines.Video || targetItem.Group != Timelines.Video) return;
            int nowSourceItemIndex = this.VideoItems.IndexOf(sourceItem);
            int nowTargetItemIndex = this.VideoItems.IndexOf(targetItem);
            int left = sourceItem.Left;
            if (nowSourceItemIndex < nowTargetItemIndex)
            {
                left = nowTargetItemIndex == this.VideoItems.Count - 1 ? targetItem.Left + targetItem.Width : this.VideoItems[nowTargetItemIndex + 1].Left;
            }
            else if (nowSourceItemIndex > nowTargetItemIndex)
            {
                left = targetItem.Left;
            }
            this.MoveItem(sourceItem, left);
        }
        /// <summary>
        /// 增加时间比例改变记录
        /// </summary>
        /// <param name="oldTime"></param>
        public void AddTimeProportionChangeRecord(Int64 oldTime)
        {
            // The caller supplies the old proportion; the TimeProportion setter records nothing
            // itself.
            if (!this.ControlHistory.IsUndoing)
            {
                OperationInfo historyInfo = new OperationInfo();
                historyInfo.OperationTimeProportion = oldTime;
                historyInfo.OperationMode = OperationMode.TimeProportionChange;
                this.ControlHistory.AddRecord(historyInfo);
            }
        }
        /// <summary>
        /// 增加分割历史记录
        /// </summary>
        /// <param name="sourceItem">原始项</param>
        /// <param name="newItem">新项</param>
        public void AddSplitRecord(TimeAxisViewItem sourceItem, TimeAxisViewItem newItem)
        {
            if (!this.ControlHistory.IsUndoing)
            {
                OperationInfo historyInfo = new OperationInfo();
                historyInfo.OperationMode = OperationMode.Split;
                historyInfo.OperationItem = sourceItem;
                historyInfo.SplitItemNew = newItem;
                this.ControlHistory.AddRecord(historyInfo);
            }
        }
        /// <summary>
        /// 增加项删除记录
        /// </summary>
        /// <param name="item">删除项</param>
        /// <param name="oldIndex">删除前数据在集合中的索引</param>
        /// <param name="tagInfo">删除前信息</param>
        public void AddDeleteRecord(TimeAxisViewItem item, int oldIndex, object tagInfo)
        {
            if (!this.ControlHistory.IsUndoing)
            {
                OperationInfo historyInfo = new OperationInfo();
                historyInfo.OperationMode = OperationMode.Delete;
                historyInfo.OperationItem = item;
                historyInfo.ItemSetInfo = tagInfo;
                // Called after the item has left its list, an old index equal to the count means
                // it was last, stored as -1 like the append marker in AddItemInfo.
                var lst = this.GetArrayByTimeLine(item.Group);
                if (oldIndex == lst.Count)
                {
                    historyInfo.OperationIndex = -1;
                }
                else
                {
                    historyInfo.OperationIndex = oldIndex;
                }
                this.ControlHistory.AddRecord(historyInfo);
            }
        }
        /// <summary>
        /// 移除所有数据
        /// </summary>
        public void RemoveAll()
        {
            // Only item controls are removed, so the frame panels stay; stepping the index back
            // compensates for the shift after each RemoveAt. No events, no history, and
            // _selectedItem is left as it was.
            for (int i = 0; i < this.panItems.Controls.Count; i++)
            {
                var tavi = this.panItems.Controls[i] as TimeAxisViewItem;
                if (tavi != null)
                {
                    this.panItems.Controls.RemoveAt(i);
                    i--;
                }
            }
            this.Items.Clear();
            this.VideoItems.Clear();
            this.ImageItems.Clear();
            this.TextItems.Clear();
            this.AudioItems.Clear();
        }
        /// <summary>
        /// 增加项，视频文字等项如果同时增加，请以此方式增加，不然会导致界面排序出错
        /// </summary>
        /// <param name="tavis">项集合</param>
        public void AddRange(TimeAxisViewItem[] tavis, Action Action = null)
        {
            // Bulk add: sets each item's Top and Height, appends it to its track, attaches
            // handlers and adds it to the panel, then sorts once. Left is kept as given, video
            // clips are not repacked, and no history, events or selection follow.
            for (int i = 0; i < tavis.Length; i++)
            {
                switch (tavis[i].Group)
                {
                    case Timelines.Video:
                        tavis[i].Top = 1;
                        tavis[i].Height = this.ViewVideoHeight - 1;
                        this.VideoItems.Add(tavis[i]);
                        break;
                    case Timelines.Image:
                        tavis[i].Top = 1 + this.ViewVideoHeight + 1;
                        tavis[i].Height = this.ViewImageHeight - 1;
                        this.ImageItems.Add(tavis[i]);
                        break;
                    case Timelines.Text:
                        tavis[i].Top = 1 + this.ViewVideoHeight + this.ViewImageHeight + 2;
                        tavis[i].Height = this.ViewTextHeight - 1;
                        this.TextItems.Add(tavis[i]);
                        break;
                    case Timelines.Audio:
                        tavis[i].Top = 1 + this.ViewVideoHeight + this.ViewImageHeight + this.ViewTextHeight + 3;
                        tavis[i].Height = this.ViewAudioHeight - 1;
                        this.AudioItems.Add(tavis[i]);
                        break;
                }
                // Handlers are attached without detaching first, unlike AddItemInfo.
                tavis[i].Enter += new EventHandler(data_Enter);
                tavis[i].MouseDown += new MouseEventHandler(data_MouseDown);
                tavis[i].MouseMove += new MouseEventHandler(data_MouseMove);
                tavis[i].MouseUp += new MouseEventHandler(data_MouseUp);
                tavis[i].TramsitionChanged += new TramsitionChangeEvent(data_TramsitionChanged);
                tavis[i].TimeAxisView = this;
                this.panItems.Controls.Add(tavis[i]);
                this.Items.Add(tavis[i]);

                // The callback runs after each item is added, before the final sort.
                if (Action != null)
                {
                    Action.Invoke();
                }
            }
            this.SortArray();
        }
        /// <summary>
        /// 标记为喇叭显示
        /// </summary>
        public void SetAudioVolumn()
        {
            // Per OnMouseClick a ButtonState of true means not muted; AudioButtonClick is not
            // raised here.
            this._btnAudio.ButtonState = true;
            this.Refresh();
        }
        #endregion

        #region 本地变量
        /// <summary>
        /// Shared preview state: item gestures set both in data_MouseDown and data_MouseMove for
        /// data_MouseUp, and DragOver sets _previewWidth for DragDrop.
        /// </summary>
        int _previewLeft, _previewWidth;
        /// <summary>
        /// 声音按钮
        /// </summary>
        private Button _btnAudio;
        /// <summary>
        /// 时间刻度按钮
        /// </summary>
        private Button _btnTimeScale;
        /// <summary>
        /// 控件上鼠标是否按下
        /// </summary>
        private bool _isMouseDown;
        /// <summary>
        /// 按下时间刻度按钮时的时间刻度
        /// </summary>
        private long _mouseDownTimeScale;

        #endregion

    }
}
