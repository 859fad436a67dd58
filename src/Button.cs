/*
 * An image button that is not a control itself but draws onto ParentControl. Its flags (Enabled,
 * IsMouseEnter, IsMouseDown, ButtonState) and two sets of four bitmaps, A and B, feed
 * SetPaintImage, which chooses PrintImage. A newly chosen bitmap invalidates the button's
 * rectangle on the parent. PaintControl(g) draws that bitmap into a given Graphics, while
 * PaintControl() draws straight onto the parent. Without a ParentControl, state changes still pick
 * an image, but nothing reaches the screen until PaintControl(g) is called.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TimeAxisControl
{
    class Button
    {
        // 鼠标进入
        private bool _isMouseEnter = false;
        // 鼠标按下
        private bool _isMouseDown = false;
        /// <summary>
        /// _enabled and _visible are set true by the constructor, while the two mouse flags start
        /// false.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// 按钮是否可用
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Only a real change recomputes the image, so setting the same value again does
                // nothing.
                if (value != _enabled)
                {
                    _enabled = value;
                    SetPaintImage();
                }
            }
        }
        private bool _visible;
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Showing draws at once onto the parent. Hiding only invalidates the rectangle so
                // the parent repaints that area, and PaintControl(g) then skips this button
                // because Visible is false.
                _visible = value;
                if (value)
                {
                    PaintControl();
                }
                else if (ParentControl != null)
                {
                    ParentControl.Invalidate(Rectangle);
                }
            }
        }

        private Rectangle _rectangle;
        /// <summary>
        /// Rectangle is a struct, so Location and Size write into the _rectangle field in place.
        /// None of these setters invalidates or repaints, so nothing here redraws after a move or
        /// resize.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }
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

        private Control _parentControl;

        public Control ParentControl
        {
            get { return _parentControl; }
            set { _parentControl = value; }
        }
        /// <summary>
        /// Only SetPaintImage assigns this. The != compares Bitmap references, so reassigning the
        /// same bitmap causes no invalidation. A different bitmap invalidates the button's
        /// rectangle, and nothing happens on screen while ParentControl is null.
        /// </summary>
        private Bitmap PrintImage
        {
            get { return _printImage; }
            set
            {
                if (_printImage != value)
                {
                    _printImage = value;
                    if (ParentControl != null)
                    {
                        ParentControl.Invalidate(Rectangle);
                    }
                }

            }
        }

        /// <summary>
        /// True (the default) selects the A images and false selects the B images, for every state.
        /// </summary>
        private bool _buttonState = true;
        /// <summary>
        /// 按钮状态
        /// </summary>
        public bool ButtonState
        {
            get { return _buttonState; }
            set
            {
                // Unlike the other state setters, this one recomputes even when the value is
                // unchanged; the reference check in PrintImage keeps an unchanged image from
                // invalidating again.
                _buttonState = value;
                SetPaintImage();

            }
        }

        private Bitmap _defaultStateImageA;
        /// <summary>
        /// A默认图片
        /// </summary>
        public Bitmap DefaultStateImageA
        {
            get { return _defaultStateImageA; }
            set
            {
                // Every image setter recomputes the shown image, so replacing the image for the
                // current state appears without any other call.
                _defaultStateImageA = value;
                SetPaintImage();
            }
        }

        private Bitmap _mouseOnStateImageA;
        /// <summary>
        /// A鼠标浮动状态图片
        /// </summary>
        public Bitmap MouseOnStateImageA
        {
            get { return _mouseOnStateImageA; }
            set
            {
                _mouseOnStateImageA = value;
                SetPaintImage();
            }
        }

        private Bitmap _mouseDownStateImageA;
        /// <summary>
        /// A按钮按下时的状态图片
        /// </summary>
        public Bitmap MouseDownStateImageA
        {
            get { return _mouseDownStateImageA; }
            set
            {
                _mouseDownStateImageA = value;
                SetPaintImage();
            }
        }

        private Bitmap _disableStateImageA;
        /// <summary>
        /// A不可用状态图片
        /// </summary>
        public Bitmap DisableStateImageA
        {
            get { return _disableStateImageA; }
            set
            {
                _disableStateImageA = value;
                SetPaintImage();
            }
        }

        private Bitmap _defaultStateImageB;
        /// <summary>
        /// B默认图片
        /// </summary>
        public Bitmap DefaultStateImageB
        {
            get { return _defaultStateImageB; }
            set
            {
                _defaultStateImageB = value;
                SetPaintImage();
            }
        }

        private Bitmap _mouseOnStateImageB;
        /// <summary>
        /// B鼠标浮动状态图片
        /// </summary>
        public Bitmap MouseOnStateImageB
        {
            get { return _mouseOnStateImageB; }
            set
            {
                _mouseOnStateImageB = value;
                SetPaintImage();
            }
        }

        private Bitmap _mouseDownStateImageB;
        /// <summary>
        /// B按钮按下时的状态图片
        /// </summary>
        public Bitmap MouseDownStateImageB
        {
            get { return _mouseDownStateImageB; }
            set
            {
                _mouseDownStateImageB = value;
                SetPaintImage();
            }
        }

        private Bitmap _disableStateImageB;
        /// <summary>
        /// B不可用状态图片
        /// </summary>
        public Bitmap DisableStateImageB
        {
            get { return _disableStateImageB; }
            set
            {
                _disableStateImageB = value;
                SetPaintImage();
            }
        }
        private Bitmap _printImage;

        /// <summary>
        /// The button starts enabled, visible and on set A, but PrintImage stays null until an
        /// image or state setter runs SetPaintImage, so nothing is drawn before then.
        /// </summary>
        public Button()
        {
            _enabled = true;
            _visible = true;
        }

        /// <summary>
        /// Draws the chosen image stretched to Size at Location. Nothing is drawn while hidden or
        /// before an image has been chosen.
        /// </summary>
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
        /// Draws immediately, outside the parent's paint cycle. The parent does not keep this
        /// drawing, so a later repaint of that area removes it unless PaintControl(g) runs then
        /// too.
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
        /// Priority is disabled, then pressed, then hovered, then default, and a pressed button
        /// without MouseDownStateImageA does not fall back to the hover image. Only the A image of
        /// a state is null-checked; ButtonState then picks A or B. Example: enabled, pressed,
        /// MouseDownStateImageA set, ButtonState false gives MouseDownStateImageB even if that is
        /// null, and then nothing is drawn. When the chosen A image is null, the method ends
        /// without touching PrintImage, so the previous image stays.
        /// </summary>
        private void SetPaintImage()
        {

            if (Enabled)
            {
                if (IsMouseDown)
                {
                    if (MouseDownStateImageA != null)
                    {
                        PrintImage = ButtonState ? MouseDownStateImageA : MouseDownStateImageB;
                        return;
                    }
                }
                else if (IsMouseEnter)
                {
                    if (MouseOnStateImageA != null)
                    {
                        PrintImage = ButtonState ? MouseOnStateImageA : MouseOnStateImageB;
                        return;
                    }
                }
                else
                {
                    if (DefaultStateImageA != null)
                    {
                        PrintImage = ButtonState ? DefaultStateImageA : DefaultStateImageB;
                        return;
                    }
                }
            }
            else
            {
                if (DisableStateImageA != null)
                    PrintImage = ButtonState ? DisableStateImageA : DisableStateImageB;
            }

        }

    }
}
