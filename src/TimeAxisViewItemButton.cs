/*
 * An image button drawn onto a parent control, with one image per state: default, hovered, pressed
 * and disabled. State setters call SetPaintImage, which picks the image. A newly chosen image is
 * drawn at once onto the parent through PaintControl rather than by invalidating. It starts
 * hidden, so nothing is drawn until Visible is set true, and hiding it does not erase what was
 * already drawn.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TimeAxisControl
{
    class TimeAxisViewItemButton
    {
        // 鼠标进入
        private bool _isMouseEnter = false;
        // 鼠标按下
        private bool _isMouseDown = false;
        private bool _enabled;
        /// <summary>
        /// 按钮是否可用
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (value != _enabled)
                {
                    _enabled = value;
                    SetPaintImage();
                }
            }
        }
        /// <summary>
        /// Starts hidden, unlike Button, so state and image changes only update PrintImage until
        /// Visible becomes true.
        /// </summary>
        private bool _visible = false;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Setting false only clears the flag; the old drawing stays on the parent until
                // the parent repaints that area.
                _visible = value;
                if (value)
                {
                    PaintControl();
                }
            }
        }

        private Rectangle _rectangle;
        public Rectangle Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }
        /// <summary>
        /// Moving or resizing does not redraw; the new place is used on the next PaintControl call.
        /// </summary>
        public Point Location
        {
            get { return _rectangle.Location; }
            set
            {
                _rectangle.Location = value;
            }
        }
        public Size Size
        {
            get { return _rectangle.Size; }
            set
            {
                _rectangle.Size = value;
            }
        }
        /// <summary>
        /// 鼠标是否进入该按钮区域
        /// </summary>
        public bool IsMouseEnter
        {
            get { return _isMouseEnter; }
            set
            {
                if (value != _isMouseEnter)
                {
                    _isMouseEnter = value;
                    SetPaintImage();
                }
            }
        }

        /// <summary>
        /// 鼠标是否按下
        /// </summary>
        public bool IsMouseDown
        {
            get { return _isMouseDown; }
            set
            {
                if (value != _isMouseDown)
                {
                    _isMouseDown = value;
                    SetPaintImage();
                }
            }
        }

        private Control _parentControl = null;

        public Control ParentControl
        {
            get { return _parentControl; }
            set { _parentControl = value; }
        }
        /// <summary>
        /// A different bitmap is drawn right away over what the parent shows at that spot, without
        /// clearing it first, so transparent parts of the new image leave the old one visible.
        /// </summary>
        private Bitmap PrintImage
        {
            get { return _printImage; }
            set
            {
                if (!object.ReferenceEquals(_printImage, value))
                {
                    _printImage = value;
                    PaintControl();
                }
            }
        }

        private Bitmap _defaultStateImage = null;
        /// <summary>
        /// 默认图片
        /// </summary>
        public Bitmap DefaultStateImage
        {
            get { return _defaultStateImage; }
            set
            {
                _defaultStateImage = value;
                SetPaintImage();
            }
        }

        private Bitmap _mouseOnStateImage = null;
        /// <summary>
        /// 鼠标浮动状态图片
        /// </summary>
        public Bitmap MouseOnStateImage
        {
            get { return _mouseOnStateImage; }
            set
            {
                _mouseOnStateImage = value;
                SetPaintImage();
            }
        }

        private Bitmap _mouseDownStateImage = null;
        /// <summary>
        /// 按钮按下时的状态图片
        /// </summary>
        public Bitmap MouseDownStateImage
        {
            get { return _mouseDownStateImage; }
            set
            {
                _mouseDownStateImage = value;
                SetPaintImage();
            }
        }

        private Bitmap _disableStateImage = null;
        /// <summary>
        /// 不可用状态图片
        /// </summary>
        public Bitmap DisableStateImage
        {
            get { return _disableStateImage; }
            set
            {
                _disableStateImage = value;
                SetPaintImage();
            }
        }
        private Bitmap _printImage;

        /// <summary>
        /// Only enablement is set here; PrintImage stays null until an image or state setter runs
        /// SetPaintImage.
        /// </summary>
        public TimeAxisViewItemButton()
        {
            _enabled = true;

        }

        public void PaintControl(Graphics g)
        {

            if (Visible && PrintImage != null)
            {
                g.DrawImage(PrintImage,
                           Location.X,
                           Location.Y,
                           Size.Width,
                           Size.Height);
            }
        }
        /// <summary>
        /// Immediate drawing that the parent does not keep; a later repaint of the area removes it
        /// unless PaintControl(g) runs then.
        /// </summary>
        public void PaintControl()
        {
            if (Visible && ParentControl != null)
            {
                // A Graphics is made from the parent for each drawing and released after it.
                using (Graphics g = ParentControl.CreateGraphics())
                {
                    PaintControl(g);
                }
            }
        }


        /// <summary>
        /// Same priority as Button: disabled, pressed, hovered, then default. When the image for
        /// the chosen state is null, the method returns without changing PrintImage. For example,
        /// pressing with no MouseDownStateImage keeps showing the hover image chosen earlier.
        /// </summary>
        private void SetPaintImage()
        {

            if (Enabled)
            {
                if (IsMouseDown)
                {
                    if (MouseDownStateImage != null)
                    {
                        PrintImage = MouseDownStateImage;
                        return;
                    }
                }
                else if (IsMouseEnter)
                {
                    if (MouseOnStateImage != null)
                    {
                        PrintImage = MouseOnStateImage;
                        return;
                    }
                }
                else
                {
                    if (DefaultStateImage != null)
                    {
                        PrintImage = DefaultStateImage;
                        return;
                    }
                }
            }
            else
            {
                if (DisableStateImage != null)
                    PrintImage = DisableStateImage;
            }

        }

    }
}
