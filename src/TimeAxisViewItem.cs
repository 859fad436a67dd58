using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TimeAxisControl.Properties;
using System;

namespace TimeAxisControl
{
    /// <summary>
    /// 视图轴上的子控件
    /// </summary>
    public class TimeAxisViewItem : UserControl
    {
        #region Dispose方法
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TimeAxisViewItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TimeAxisViewItem";
            this.Size = new System.Drawing.Size(792, 57);
            this.Load += new System.EventHandler(this.TimeAxisViewItem_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region 字段

        private const int WM_LBUTTONDOWN = 0x201;       //消息常量

        /// <summary>
        /// 用于包含组件的容器。
        /// </summary>
        private IContainer components = null;

        private Rectangle _rImage;                      //指定要绘制的图像在文件中的边界

        private TimeAxisViewItemButton _btnTensileLeft;  //左拉伸按钮
        private TimeAxisViewItemButton _btnTensileRight; //右拉伸按钮

        /// <summary>
        /// Records which stretch edge was released last. OnMouseDown tests that edge first, so when
        /// a clip is narrower than 8 pixels and the two 4-pixel edges overlap, the same edge is
        /// taken again.
        /// </summary>
        private bool _lastTensileWasLeft;
	    private ArrayList SubControls;                  //存储子控件

        private bool _selected;
        private bool _isDisplayImage = true;
        private bool _isDisplayText = true;
        private bool _canTensile = true;//是否允许拉伸  
        private bool _isMouseDown;

        //渐变背景色
        private Color _gradientTopColor;
        private Color _gradientBottomColor;
        private Color _gradientTopColorSelected;
        private Color _gradientBottomColorSelected;

        private Bitmap _image;

        /// <summary>
        /// The left and right caps are static and are loaded once for all items. The middle strip
        /// stays per item because it is scaled to the item's height.
        /// </summary>
        private static Bitmap _borderImageSelected_L;
        private Bitmap _borderImageSelected_M;
        private static Bitmap _borderImageSelected_R;

        private TextImageRelation _textImageRelation = TextImageRelation.ImageBeforeText;
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;

        private TimeAxisView _timeAxisView;

        #endregion

        #region 属性

        [Category("数据")]
        [Description("父级时间轴视图控件")]
        [Browsable(true)]
        public TimeAxisView TimeAxisView
        {
            get { return _timeAxisView; }
            set { _timeAxisView = value; }
        }

        [Category("数据")]
        [Description("时间轴分组")]
        [Browsable(true)]
        public Timelines Group
        {
            get;
            set;
        }

        private TramsitionData _tramsition;

        public TramsitionData Tramsition
        {
            get { return _tramsition; }
            set
            {
                // Setting the same transition again does nothing: it adds no history record and
                // raises no event.
                if (_tramsition == value) return;
                var eventArgs = new TramsitionChangeEventArgs();
                eventArgs.OldTramsition = _tramsition;
                // The old transition is unhooked first, so changes to a transition this clip no
                // longer holds stop raising this clip's event.
                if (_tramsition != null)
                {
                    _tramsition.ValeuChanged -= this.Tramsition_ValeuChanged;
                }
                _tramsition = value;

                // No record is made while the history is undoing, so an undo that puts the old
                // transition back adds no new step. The record keeps the old transition, which may
                // be null.
                if (TimeAxisView != null && !TimeAxisView.ControlHistory.IsUndoing)
                {
                    OperationHistory.OperationInfo info = new OperationHistory.OperationInfo();
                    info.OperationItem = this;
                    info.OperationMode = OperationHistory.OperationMode.TramsitionChange;
                    info.OperationTramsition = eventArgs.OldTramsition;
                    TimeAxisView.ControlHistory.AddRecord(info);
                }

                if (value != null)
                {
                    value.ValeuChanged += this.Tramsition_ValeuChanged;
                }

                // The event args carry only the old transition; the new one is read from the
                // property.
                if (TramsitionChanged != null)
                {
                    TramsitionChanged(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// Passes a change of the transition's data on as this item's TramsitionChanged.
        /// </summary>
        private void Tramsition_ValeuChanged(object obj, TramsitionChangeEventArgs e)
        {
            // The transition's own args are passed on, with this clip as the sender.
            if (TramsitionChanged != null)
            {
                TramsitionChanged(this, e);
            }
        }

        [Category("功能")]
        [Description("是否按下向右拉伸的按钮")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool IsTensileRight
        {
            // A stretch counts only while the edge button is enabled and held down.
            get { return _btnTensileRight.Enabled && _btnTensileRight.IsMouseDown; }
        }

        [Category("功能")]
        [Description("是否按下向左拉伸的按钮")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool IsTensileLeft
        {
            get { return _btnTensileLeft.Enabled && _btnTensileLeft.IsMouseDown; }
        }

        [Category("功能")]
        [Description("是否按下向左拉伸的按钮")]
        [DefaultValue(false)]
        [Browsable(true)]
        public bool IsMouseDown
        {
            get { return _isMouseDown; }
            set { _isMouseDown = value; }
        }     

        [Category("功能")]
        [Description("是否允许拉伸操作")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool CanTensile
        {
            get { return _canTensile; }
            set
            {
                if (value != _canTensile)
                {
                    _canTensile = value;
                }
            }
        }

        [Category("功能")]
        [Description("是否为选中状态")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool Selected
        {
            get { return _selected; }
            set
            {
                // While the view has selection turned off, setting true is ignored, but setting
                // false still clears the flag.
                if (this.TimeAxisView != null && !this.TimeAxisView.CanSelectSubItem)
                {
                    if (value == true)
                    {
                        return;
                    }
                }

                _selected = value;
                if (value == true)
                {
                    // A clip with no view still marks itself selected; only the view's
                    // SelectedItem is skipped.
                    if (this.TimeAxisView != null)
                        this.TimeAxisView.SelectedItem = this;
                }
                Invalidate();
            }
        }

        public new int Left
        {
            get
            {
                return base.Left;
            }
            set
            {
                base.Left = value;
            }

        }

        [Category("外观")]
        [Description("要在控件上显示的文本")]
        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        [Category("外观")]
        [Description("渐变背景顶部颜色")]
        [Browsable(true)]
        public Color GradientTopColor
        {
            get { return _gradientTopColor; }
            set
            {
                _gradientTopColor = value;
                Invalidate();
            }
        }

        [Category("外观")]
        [Description("渐变背景底部颜色")]
        [Browsable(true)]
        public Color GradientBottomColor
        {
            get { return _gradientBottomColor; }
            set
            {
                _gradientBottomColor = value;
                Invalidate();
            }
        }

        [Category("外观")]
        [Description("渐变背景顶部颜色(选中状态下)")]
        [Browsable(true)]
        public Color GradientTopColorSelected
        {
            get { return _gradientTopColorSelected; }
            set
            {
                _gradientTopColorSelected = value;
                Invalidate();
            }
        }

        [Category("外观")]
        [Description("渐变背景底部颜色(选中状态下)")]
        [Browsable(true)]
        public Color GradientBottomColorSelected
        {
            get { return _gradientBottomColorSelected; }
            set
            {
                _gradientBottomColorSelected = value;
                Invalidate();
            }
        }

        [Category("外观")]
        [Description("要在控件上显示的图片")]
        [Browsable(true)]
        public Bitmap Image
        {
            get { return _image; }
            set
            {
                if (_image != value)
                {
                    _image = value;
                    Invalidate();
                }
            }
        }

        [Category("外观")]
        [Description("是否显示图片")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool IsDisplayImage
        {
            get { return _isDisplayImage; }
            set
            {
                if (value != _isDisplayImage)
                {
                    _isDisplayImage = value;
                    Invalidate();
                }
            }
        }

        [Category("外观")]
        [Description("是否显示文本")]
        [DefaultValue(true)]
        [Browsable(true)]
        public bool IsDisplayText
        {
            get { return _isDisplayText; }
            set
            {
                if (value != _isDisplayText)
                {
                    _isDisplayText = value;
                    Invalidate();
                }
            }
        }

        [Category("外观")]
        [Description("图像与文本的相对位置")]
        [DefaultValue(TextImageRelation.ImageBeforeText)]
        [Browsable(false)]
        public TextImageRelation TextImageRelation
        {
            get { return _textImageRelation; }
            set
            {
                _textImageRelation = value;
            }
        }

        /// <summary>
        /// 设置文本的显示位置
        /// </summary>
        [Category("外观")]
        [Description("文本对齐方式")]
        [DefaultValue(ContentAlignment.MiddleCenter)]
        [Browsable(false)]
        public System.Drawing.ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set
            {
                _textAlign = value;
            }
        }

        #endregion

        public int SmartMovieTag
        {
            get;
            set;
        }


        public event TramsitionChangeEvent TramsitionChanged;

        /// <summary>
        /// Removes, through reflection on Control's non-public Events list, every handler whose
        /// method name is funcName from the event keyed by the static field eventKeyName. Any
        /// target the handler has does not matter. When no such field exists, nothing happens.
        /// </summary>
        public void RemoveEvent(string eventKeyName, string funcName)
        {
            System.Type type = typeof(Control);
            System.Reflection.PropertyInfo propInfo = type.GetProperty("Events", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            EventHandlerList list = (EventHandlerList)propInfo.GetValue(this, null);
            System.Reflection.FieldInfo fieldInfo = type.GetField(eventKeyName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (fieldInfo != null)
            {
                object keyObj = fieldInfo.GetValue(this);

                if (list[keyObj] != null)
                {
                    // The invocation list is copied into an array first, so removing handlers does
                    // not change the list being looped over.
                    Delegate[] ds = list[keyObj].GetInvocationList();

                    foreach (Delegate d in ds)
                    {
                        if (d.Method.Name == funcName)
                        {
                            list.RemoveHandler(fieldInfo.GetValue(this), d);
                        }
                    }
                }
            }
        }


        #region 构造函数

        public TimeAxisViewItem()
        {
            SubControls = new ArrayList();
            
            _btnTensileLeft = new TimeAxisViewItemButton();
            _btnTensileLeft.ParentControl = this;
            _btnTensileRight = new TimeAxisViewItemButton();
            _btnTensileRight.ParentControl = this;
            
            SubControls.Add(_btnTensileLeft);
            SubControls.Add(_btnTensileRight);

            _rImage = new Rectangle();
            _canTensile = true;
            _isDisplayImage = true;
            _isDisplayText = true;
            _textImageRelation = TextImageRelation.ImageBeforeText;
            _textAlign = ContentAlignment.MiddleCenter;

            _gradientTopColor = ColorTranslator.FromHtml("#a6cce4");
            _gradientBottomColor = ColorTranslator.FromHtml("#7cbbec");
            _gradientTopColorSelected = ColorTranslator.FromHtml("#99cef6");
            _gradientBottomColorSelected = ColorTranslator.FromHtml("#2282c2");

            // A width of at least 1 keeps PaintBackground from making a zero-width bitmap, which
            // would throw. The existing minimum height is kept as it is.
            this.MinimumSize = new Size(1, this.MinimumSize.Height);

            InitializeComponent();

            // The first constructed item loads the shared caps; later items reuse them.
            if (_borderImageSelected_L == null)
            {
                _borderImageSelected_L = Resources.ViewItemSelected_L;
            }
            if (_borderImageSelected_R == null)
            {
                _borderImageSelected_R = Resources.ViewItemSelected_R;
            }
        }



        private void TimeAxisViewItem_Load(object sender, EventArgs e)
        {
            // The middle strip is made once at Load, at the height the item has then. PaintBorder
            // tiles it with a texture brush.
            _borderImageSelected_M = new Bitmap(1, Height);
            using (Graphics g = Graphics.FromImage(_borderImageSelected_M))
            using (Bitmap middle = Resources.ViewItemSelected_M)
            {
                g.DrawImage(middle, 0, 0, _borderImageSelected_M.Width, _borderImageSelected_M.Height);
            }
        }
        #endregion

        #region 重写方法

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Selecting comes first, so grabbing an edge to stretch also selects the clip.
            Selected = true;

            IsMouseDown = true;

            // Edge press state is taken only when stretching is allowed. IsTensileLeft and
            // IsTensileRight read that state.
            if (CanTensile)//根据子控件是否允许拉伸，完成拉伸动作
            {
                if (_lastTensileWasLeft)
                {
                    if (_btnTensileLeft.Rectangle.Contains(e.Location))
                    {
                        _btnTensileLeft.IsMouseDown = true;
                    }
                    else if (_btnTensileRight.Rectangle.Contains(e.Location))
                    {
                        _btnTensileRight.IsMouseDown = true;
                    }
                }
                else
                {
                    if (_btnTensileRight.Rectangle.Contains(e.Location))
                    {
                        _btnTensileRight.IsMouseDown = true;
                    }
                    else if (_btnTensileLeft.Rectangle.Contains(e.Location))
                    {
                        _btnTensileLeft.IsMouseDown = true;
                    }
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Hover state and cursor change only while no button is held, so the cursor stays the
            // same during a drag.
            if (!IsMouseDown)
            {
                    if (_btnTensileLeft.Enabled && CanTensile)
                    {
                        _btnTensileLeft.IsMouseEnter = _btnTensileLeft.Rectangle.Contains(e.Location);
                    }
                    if (_btnTensileRight.Enabled && CanTensile)
                    {
                        _btnTensileRight.IsMouseEnter = _btnTensileRight.Rectangle.Contains(e.Location);
                    }

                    if (_btnTensileLeft.IsMouseEnter || _btnTensileRight.IsMouseEnter)
                    {
                        Cursor = Cursors.VSplit;
                    }
                    else
                    {
                        Cursor = Cursors.Default;
                    }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving clears the hover flags but leaves the cursor as it was.
            _btnTensileLeft.IsMouseEnter = false;
            _btnTensileRight.IsMouseEnter = false;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            IsMouseDown = false;

            // Only the edge that was pressed is released, and it becomes the one tested first next
            // time.
            if (_btnTensileLeft.IsMouseDown)//左拉伸按钮按下时
            {
                _btnTensileLeft.IsMouseDown = false;
                _lastTensileWasLeft = true;
            }
            if (_btnTensileRight.IsMouseDown)
            {
                _btnTensileRight.IsMouseDown = false;
                _lastTensileWasLeft = false;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The background is rebuilt at the new size and the edges are moved. The image box
            // keeps a 3-pixel margin above and below, e.g. a height of 57 gives an image 51 high.
            PaintBackground();
            SetTensileRectangle();

            _rImage.Height = Height - 6;
            _rImage.Y = 3;

            Refresh();
        }
        #endregion

        #region 自定义方法

        /// <summary>
        /// 设置图片位置
        /// </summary>
        public void SetImageRectangle()
        {
            // The image is 4:3 to its height, e.g. 51 high gives 68 wide. It starts 2 pixels after
            // the left edge button.
            _rImage.Width = _rImage.Height * 4 / 3;
            _rImage.X = _btnTensileLeft.Rectangle.Width+2;

            if (this.TimeAxisView != null)
            {
                var idx = this.TimeAxisView.VideoItems.IndexOf(this);
                // The previous clip's transition overlaps this clip's start, so the image is moved
                // past it. Example: the previous clip spans 0 to 100 and this one starts at 80, so
                // the image moves 20 more pixels.
                if (idx > 0 && this.TimeAxisView.VideoItems[idx - 1].Tramsition != null)
                {
                    _rImage.X += this.TimeAxisView.VideoItems[idx - 1].Left + this.TimeAxisView.VideoItems[idx - 1].Width - this.Left;
                }
            }



            int itemWidth;

            // When this clip has a transition and is not the last video clip, the part under its
            // own transition is kept free. The image must end before that part; otherwise it must
            // end before the right edge.
            if (this.TimeAxisView != null && this.TimeAxisView.VideoItems.IndexOf(this) != this.TimeAxisView.VideoItems.Count - 1 && Tramsition != null)
            {
                itemWidth = this.Width - 2 - (int)(Tramsition.VideoTimeLength / this.TimeAxisView.TimeProportion);
            }
            else
            {
                itemWidth = this.Width - _btnTensileLeft.Size.Width - 2;
            }

            if (itemWidth < _rImage.X + _rImage.Width)
            {
                _rImage.Width = itemWidth - _rImage.X;
            }
        }

        /// <summary>
        /// 设置拉伸按钮
        /// </summary>
        private void SetTensileRectangle()
        {
            if (CanTensile)
            {
                // Both edges are 4 pixels wide and as tall as the clip, and the right one sits
                // flush with the right side.
                _btnTensileLeft.Size = new Size(4, Height);

                _btnTensileRight.Location = new Point(Width - 4, 0);
                _btnTensileRight.Size = new Size(4, Height);
            }
        }

        protected override void InitLayout()
        {
            // Double buffering is set before the first layout and paint.
            DoubleBuffered = true;
            PaintBackground();
            base.InitLayout();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Parts are painted in this order: image, border, edges, text, then transitions. Each
            // part covers the ones before it, so transition thumbnails lie on top.
            base.OnPaint(e);            

            if (IsDisplayImage) PaintImage(e);

            PaintBorder(e);

            if (CanTensile) PaintTensile(e);

            if (IsDisplayText) PaintText(e);

            PaintTramsition(e);

            // Invalidates the clip's grandparent without its children. The surface behind the
            // clips repaints, but this clip is not invalidated again by that call.
            Parent?.Parent?.Invalidate(false);
        }

        /// <summary>
        /// Draws two thumbnails: the previous clip's transition at this clip's left, where the two
        /// overlap, and this clip's own transition at its right. The space is the transition's
        /// pixels minus both edges and 2. Example: 20 − 8 − 2 = 10, so a 16-pixel thumbnail is
        /// squeezed to 10 pixels at x 5.
        /// </summary>
        private void PaintTramsition(PaintEventArgs e)
        {
            int top = 5;
            int height = this.Height - 10;
            int showWidth;
            int startLeft;
            if (this.TimeAxisView != null)
            {
                var idx = this.TimeAxisView.VideoItems.IndexOf(this);
                if (idx > 0 && this.TimeAxisView.VideoItems[idx - 1].Tramsition != null && this.TimeAxisView.VideoItems[idx - 1].Tramsition.ThumbnailImage != null)
                {
                    showWidth = (int)(this.TimeAxisView.VideoItems[idx - 1].Tramsition.VideoTimeLength / this.TimeAxisView.TimeProportion) - _btnTensileLeft.Size.Width * 2 - 2;
                    startLeft = _btnTensileLeft.Size.Width + 1;
                    // When the space is wider than the thumbnail, it is drawn at its own width and
                    // centred. Example: a space of 30 with a 16-pixel thumbnail starts 7 pixels
                    // further in.
                    if (showWidth > this.TimeAxisView.VideoItems[idx - 1].Tramsition.ThumbnailImage.Width)
                    {
                        startLeft += (showWidth - this.TimeAxisView.VideoItems[idx - 1].Tramsition.ThumbnailImage.Width) / 2;
                        showWidth = this.TimeAxisView.VideoItems[idx - 1].Tramsition.ThumbnailImage.Width;
                    }

                    // A transition no wider than the edges leaves no space, e.g. 10 − 8 − 2 = 0,
                    // and then nothing is drawn.
                    if (showWidth > 0)
                    {
                        e.Graphics.DrawImage(this.TimeAxisView.VideoItems[idx - 1].Tramsition.ThumbnailImage, startLeft, top, showWidth, height);
                    }
                }
            }

            if (this.TimeAxisView != null && this.TimeAxisView.VideoItems.IndexOf(this) != this.TimeAxisView.VideoItems.Count - 1 && Tramsition != null && Tramsition.ThumbnailImage != null)
            {
                showWidth = (int)(Tramsition.VideoTimeLength / this.TimeAxisView.TimeProportion) - _btnTensileLeft.Size.Width * 2 - 2;
                // The right thumbnail ends 5 pixels before the clip's right side: 4 for the edge
                // and 1 for a gap.
                startLeft = this.Width - _btnTensileLeft.Size.Width - 1 - showWidth;
                if (showWidth > Tramsition.ThumbnailImage.Width)
                {
                    startLeft += (showWidth - Tramsition.ThumbnailImage.Width) / 2;
                    showWidth = Tramsition.ThumbnailImage.Width;
                }
                if (showWidth > 0)
                {
                    e.Graphics.DrawImage(Tramsition.ThumbnailImage, startLeft, top, showWidth, height);
                }
            }
        }

        private void PaintBackground()
        {
            // A new bitmap is made at each size. The old background is disposed only after it has
            // been replaced, so the control never holds a disposed image.
            Bitmap b = new Bitmap(Width, Height);
            Graphics g = Graphics.FromImage(b);
            Brush backBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, Height), GradientTopColor, GradientBottomColor);
            g.FillRectangle(backBrush, 0, 0, b.Width, b.Height);
            backBrush.Dispose();
            g.Dispose();
            Image oldBackground = BackgroundImage;
            BackgroundImage = b;
            oldBackground?.Dispose();
        }

        private void PaintTensile(PaintEventArgs e)
        {
            _btnTensileLeft.PaintControl(e.Graphics);
            _btnTensileRight.PaintControl(e.Graphics);
        }

        private void PaintImage(PaintEventArgs e)
        {
            if (Image != null)
            {
                SetImageRectangle();
                e.Graphics.DrawImage(Image, _rImage);
            }
        }

        private void PaintBorder(PaintEventArgs e)
        {
            // The selected border is drawn from the three images only when all of them are loaded.
            // The caps are stretched to the height and the middle is tiled between them. Otherwise
            // a 1-pixel outline is drawn.
            if (Selected && _borderImageSelected_L != null && _borderImageSelected_M != null && _borderImageSelected_R != null)
            {
                Brush brush = new TextureBrush(_borderImageSelected_M);
                e.Graphics.DrawImage(_borderImageSelected_L, 0, 0, _borderImageSelected_L.Width, Height);
                e.Graphics.FillRectangle(brush, _borderImageSelected_L.Width, 0, Width - _borderImageSelected_L.Width - _borderImageSelected_R.Width, Height);
                brush.Dispose();
                e.Graphics.DrawImage(_borderImageSelected_R, Width - _borderImageSelected_R.Width, 0, _borderImageSelected_R.Width, Height);
            }
            else
            {
                Pen pen = new Pen(ColorTranslator.FromHtml("#004e91"));
                e.Graphics.DrawLines(pen, new Point[]{
                    new Point(0, 0),
                    new Point(Width - 1, 0),
                    new Point(Width - 1, Height - 1),
                    new Point(0, Height - 1),
                    new Point(0, 0)
                });
                pen.Dispose();
            }
        }

        private void PaintText(PaintEventArgs e)
        {
            // When no image has been laid out, _rImage X and Width are 0, so the text starts at x
            // 2.
            int pointStartX = _rImage.X + _rImage.Width + 2;
            string outputStr = Text;
            string tempOut = outputStr;
            bool isOutOfRange = (pointStartX + e.Graphics.MeasureString(outputStr, this.Font).Width >= this.Width);
            // Drops one character at a time and appends "..." until the text fits, e.g. "Subtitle"
            // becomes "Subtit..." and then "Subti...". When even "..." does not fit, the dots go
            // one by one, and the loop stops once nothing is left.
            while (isOutOfRange)
            {
                if (outputStr.Length > 0)
                {
                    outputStr = outputStr.Substring(0, outputStr.Length - 1);
                    tempOut = outputStr + "...";
                }
                else
                {
                    if (tempOut.Length > 0)
                        tempOut = tempOut.Substring(0, tempOut.Length - 1);
                    else
                        break;
                }
                isOutOfRange = (e.Graphics.MeasureString(tempOut, this.Font).Width + pointStartX >= this.Width);
            }
            // The vertical centre is measured on the full text, not on the shortened one.
            int pointStartY = (this.Height - (int)e.Graphics.MeasureString(Text, this.Font).Height) / 2;
            e.Graphics.DrawString(tempOut, this.Font, Brushes.Black, new PointF(pointStartX, pointStartY));
	    }
        #endregion
    }
}
